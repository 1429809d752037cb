/*
 * Request data for an authentication exchange: it always uses the protocol-function identity with
 * no value and adds the mode plus a settable ephemeral key.
 */
namespace DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts
{
    public class FapiAuthenticationRequestData : FapiRequestData
    {
        public FapiAuthenticationRequestData(AuthenticationMode mode, byte[] requestStream, byte[] answerStream)
            :base(ProtocolFunctionCall, null, requestStream, answerStream)
        {
            Mode = mode;
        }

        public AuthenticationMode Mode { get; }
        public byte[] EphemeralKey { get; set; }
    }
}
