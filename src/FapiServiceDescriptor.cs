/*
 * Immutable record of a service id with major and minor version numbers. Equality and hashing use
 * all three integers.
 */
namespace DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts
{
    public class FapiServiceDescriptor
    {
        public FapiServiceDescriptor(int majorVersion, int minorVersion, int serviceId)
        {
            MajorVersion = majorVersion;
            MinorVersion = minorVersion;
            ServiceId = serviceId;
        }

        public int MajorVersion { get; }
        public int MinorVersion { get; }
        public int ServiceId { get; }

        public override bool Equals(object obj)
        {
            return Equals(obj as FapiServiceDescriptor);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The three fields are folded in order. For example, major 1, minor 0 and service
                // 5 give 397, then 397*397 = 157609, then 157609 ^ 5 = 157612.
                int hashCode = MajorVersion;
                hashCode = (hashCode*397) ^ MinorVersion;
                hashCode = (hashCode*397) ^ ServiceId;
                return hashCode;
            }
        }

        public bool Equals(FapiServiceDescriptor other)
        {
            if (other == null) return false;
            // Only a reference-equal or field-equal descriptor matches; a null argument is never
            // equal.
            if (ReferenceEquals(this, other)) return true;
            return MajorVersion == other.MajorVersion
                   && MinorVersion == other.MinorVersion
                   && ServiceId == other.ServiceId;
        }
    }
}
