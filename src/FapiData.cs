/*
 * Binds a FapiId to a FapiValue and carries an optional error code. Equality and hashing use only
 * the identity and the value. The error code appears in ToString but never affects comparison.
 */
namespace DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts
{
    public class FapiData
    {
        public FapiData(FapiId identity, FapiValue value)
        {
            Identity = identity;
            Value = value;
        }

        public FapiId Identity { get; }
        /// <summary>
        /// Value is settable, and it feeds GetHashCode. Changing it while the instance sits in a
        /// hash-based collection changes its hash.
        /// </summary>
        public FapiValue Value { get; set; }

        public int? ErrorCode { get; set; }

        public override string ToString()
        {
            return $"Identity: {Identity} Value: {Value} FapiErrorCode: {ErrorCode}";
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as FapiData);
        }

        public bool Equals(FapiData other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            return Identity.Equals(other.Identity)
                   && object.Equals(Value, other.Value);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // ErrorCode is left out here, matching Equals, so records differing only in error
                // code hash alike.
                var hashCode = Identity?.GetHashCode() ?? 0;
                hashCode = (hashCode*397) ^ (Value?.GetHashCode() ?? 0);
                return hashCode;
            }
        }
    }
}
