/*
 * Pairs an error code with an ordered collection of service descriptors. Two instances compare
 * equal when the codes match and the descriptors match in order.
 */
using System.Collections.Generic;
using System.Linq;

namespace DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts
{
    public class FapiServiceDto
    {
        public FapiServiceDto(int errorCode, IReadOnlyCollection<FapiServiceDescriptor> services)
        {
            ErrorCode = errorCode;
            Services = services;
        }

        public int ErrorCode { get; }
        public IReadOnlyCollection<FapiServiceDescriptor> Services { get; }

        public override bool Equals(object obj)
        {
            return Equals(obj as FapiServiceDto);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The fold starts at 0 and depends on order. A null collection or a null
                // descriptor adds 0 instead of throwing.
                return ErrorCode*397 ^ (Services?.Aggregate(0, (a, s) => a*397 ^ (s?.GetHashCode() ?? 0)) ?? 0);
            }
        }

        public bool Equals(FapiServiceDto other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            return ErrorCode == other.ErrorCode
                   && Services.SequenceEqual(other.Services);
        }
    }
}
