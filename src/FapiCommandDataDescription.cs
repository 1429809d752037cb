/*
 * Immutable pair of a value and a bit size with value equality. Two instances are equal when both
 * numbers match, and the hash mixes the same two numbers.
 */
using System;

namespace DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts
{
    public class FapiCommandDataDescription
    {
        public FapiCommandDataDescription(UInt32 value, UInt32 bitSize)
        {
            Value = value;
            BitSize = bitSize;
        }

        public UInt32 Value { get; }
        public UInt32 BitSize { get; }

        public override bool Equals(object obj)
        {
            return Equals(obj as FapiCommandDataDescription);
        }

        protected bool Equals(FapiCommandDataDescription other)
        {
            if (other == null) return false;
            // With no == operator overloaded here, this test compares references.
            if (this == other) return true;
            return Value == other.Value
                   && BitSize == other.BitSize;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The unchecked casts wrap values above int.MaxValue to negatives. For example,
                // Value 2 and BitSize 8 give 794 ^ 8 = 786.
                return ((int) Value * 397)
                       ^ (int) BitSize;
            }
        }
    }
}
