/*
 * Base for values carried in FapiData, holding their bit width. The default constructor sets a
 * width of 0, and the equality and hash defined here use only that width.
 */
namespace DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts
{
    public abstract class FapiValue
    {
        protected FapiValue()
            : this(0)
        {
        }

        protected FapiValue(uint bitCount)
        {
            BitCount = bitCount;
        }

        public uint BitCount { get; }

        /// <summary>
        /// Compares only the width, so under this method two values of the same width but different
        /// contents are equal.
        /// </summary>
        protected bool Equals(FapiValue other)
        {
            return BitCount == other.BitCount;
        }

        public override int GetHashCode()
        {
            // ReSharper disable once NonReadonlyMemberInGetHashCode
            return (int)BitCount;
        }
    }
}
