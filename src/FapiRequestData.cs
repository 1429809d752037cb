/*
 * Data item that carries raw request and answer byte streams along with its identity and value.
 */
namespace DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts
{
    public class FapiRequestData : FapiData
    {
        /// <summary>
        /// Shared identity with no service or element id, for protocol-function calls described by
        /// their byte streams rather than by an element.
        /// </summary>
        protected static readonly FapiId ProtocolFunctionCall =new FapiId(null,null, FapiRequestMode.ProtocolFunction);
        
        public FapiRequestData(FapiId identity, FapiValue value, byte[] requestStream, byte[] answerStream) 
            : base(identity, value)
        {
            RequestStream = requestStream;
            AnswerStream = answerStream;
        }

        /// <summary>
        /// Shortcut for protocol-function data, which has no value.
        /// </summary>
        public FapiRequestData(byte[] requestStream, byte[] answerStream) 
            : this(ProtocolFunctionCall, null, requestStream, answerStream)
        {
        }

        public byte[] RequestStream { get; }
        public byte[] AnswerStream { get; }
    }
}
