/*
 * Configures set-input elements of a service. The caller gives a scalar value, a list of values or
 * an error code, and each method returns the owning ServiceBuilder. Build later turns the stored
 * value into a scalar or a vector.
 */
using System.Collections.Generic;

namespace DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts
{
    public class ElementBuilder : ElementBuilderBase
    {
        public ElementBuilder(ServiceBuilder serv, uint elementId, FapiRequestMode mode, uint? vectorIndex)
            : base(serv, elementId, mode, vectorIndex) {}
           

        public ServiceBuilder WithValue(uint value, uint bitSize)
        {
            _bitSize = bitSize;
            _value = new List<uint> {value};
            return Serv;
        }

        /// <summary>
        /// For a set request this yields a scalar 0 of width 0, and Build copies the error code
        /// onto the resulting FapiData.
        /// </summary>
        public ServiceBuilder WithErrorCode(int errorCode)
        {
            _value = new List<uint> {0};
            _bitSize = 0;
            _errorCode = errorCode;
            return Serv;
        }

        public ServiceBuilder WithValues(List<uint> value, uint bitSize)
        {
            // A value list addresses the whole vector, so it is refused for an indexed element
            // before any state is changed.
            if (VectorIndex.HasValue)
                throw new System.InvalidOperationException(
                    "Invoked for vector but vector index is set. That is an invalid configuration.");

            _bitSize = bitSize;
            _value = value;
            return Serv;
        }
    }
}
