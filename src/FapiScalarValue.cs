/*
 * Single unsigned value with a bit count held by the FapiValue base. Equality and hashing combine
 * the base state with the value.
 */
namespace DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts
{
    public class FapiScalarValue : FapiValue
    {
        public FapiScalarValue(uint value, uint bitCount) : base(bitCount)
        {
            Value = value;
        }

        public uint Value { get; }

        public override string ToString()
        {
            return $"Value: {Value}, BitCount: {BitCount}";
        }

        public override bool Equals(object obj)
        {
            var valueObj = obj as FapiScalarValue;
            // The type test keeps scalars from comparing equal to other FapiValue kinds.
            return valueObj != null && Equals(valueObj);
        }

        protected bool Equals(FapiScalarValue other)
        {
            return base.Equals(other) && other.Value == Value;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The base hash is multiplied by 397 before Value is XORed in. Casting Value wraps
                // numbers above int.MaxValue.
                return base.GetHashCode()*397 ^ (int) Value;
            }
        }
    }
}
