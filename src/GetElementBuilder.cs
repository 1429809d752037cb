/*
 * Configures elements for get requests, which only describe the shape of the expected reply: a
 * scalar, or a vector of zero placeholders with a per-entry bit size.
 */
using System.Collections.Generic;

namespace DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts
{
    public class GetElementBuilder : ElementBuilderBase
    {
        public GetElementBuilder(ServiceBuilder serv, uint elementId, FapiRequestMode mode, uint? vectorIndex)
            : base(serv, elementId, mode, vectorIndex) { }

        public ServiceBuilder WithScalar(uint bitSize)
        {
            _value = new List<uint> {0};
            _bitSize = bitSize;
            return Serv;
        }

        public ServiceBuilder WithVector(int elements, uint elementBitSize)
        {
            // An indexed element addresses a single vector entry, so a whole-vector shape is
            // refused.
            if (VectorIndex.HasValue)
                throw new System.ArgumentException("Cannot use WithVector together with element of vector access.");

            // Adds one zero per requested entry so CreateValueForGet sees the length. A count of 0
            // or 1 still becomes a scalar there; for example, WithVector(1, 16) builds a 16-bit
            // zero scalar.
            _value = new List<uint>(elements);
            for (var i = 0; i < elements; i++)
            {
                _value.Add(0);
            }
            _bitSize = elementBitSize;
            return Serv;
        }
    }
}
