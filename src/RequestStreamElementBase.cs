namespace DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts
{
    using System;

    /// <summary>
    ///     Represents an stream element handled by the fapibus communication.
    /// </summary>
    /// <remarks>fapi version: 3.1</remarks>
    public abstract class RequestStreamElementBase
    {
        #region Fields

        /// <summary>
        /// Combining with a full 64-bit mask leaves the value unchanged. Limits come from BitCount
        /// instead.
        /// </summary>
        private const ulong _maxMask = ulong.MaxValue;

        /// <summary>
        ///     Holds the data.
        /// </summary>
        protected ulong InternalValue;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="RequestStreamElementBase" /> class.
        /// </summary>
        /// <param name="bitCount">
        /// The size.
        /// </param>
        protected RequestStreamElementBase(uint bitCount)
        {
            // BitCount is not checked against 64. A larger value lets the range checks pass
            // positions that the 64-bit storage cannot hold.
            BitCount = bitCount;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        ///     Gets the number of bits available in a stream element.
        /// </summary>
        public uint BitCount { get; }

        #endregion Properties

        #region Public Methods and Operators

        /// <summary>
        ///     Sets the bit at given position.
        /// </summary>
        /// <param name="position">
        ///     The position.
        /// </param>
        public void SetBit(int position)
        {
            CheckArgumentRange(position);
            // Positions are counted from the least significant bit, starting at 0.
            this.InternalValue |= 1ul << position;
        }

        /// <summary>
        ///     Clears the bit at the given position.
        /// </summary>
        /// <param name="position">
        ///     The position.
        /// </param>
        public void ClearBit(int position)
        {
            CheckArgumentRange(position);
            this.InternalValue &= ~(1ul << position);
        }

        /// <summary>
        ///     Determines whether the bit [is set] at the specified position.
        /// </summary>
        /// <param name="position">
        /// The position.
        /// </param>
        /// <returns>
        ///     <c>true</c> if the bit [is set] at the specified position; otherwise, <c>false</c>.
        /// </returns>
        public bool IsBitSet(int position)
        {
            this.CheckArgumentRange(position);
            return (this.InternalValue & (1ul << position)) != 0;
        }

        private void CheckArgumentRange(int position)
        {
            // The upper bound is checked first, so a position at or past BitCount reports the
            // range message before the sign check runs.
            if (!(position < BitCount))
            {
                throw new ArgumentOutOfRangeException(nameof(position), @"Position is greater than available digits.");
            }

            if (position < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(position), @"Position cannot be a negative value.");
            }
        }

        #endregion Public Methods and Operators

        #region Methods

        /// <summary>
        /// Converts count representation into a bit mask. Returns for example FF from 8
        /// </summary>
        /// <param name="count">
        /// The count.
        /// </param>
        /// <returns>
        /// The <see cref="ulong" />.
        /// </returns>
        public static ulong BitCountToMask(int count)
        {
            // A shift by 64 or more is taken modulo 64 in C#, so 1ul << 64 would equal 1 and give
            // a mask of 0 instead of all ones.
            if (count >= 64)
                return ulong.MaxValue;

            // With count 8 this gives 0xFF. A negative count is not rejected here.
            return (1ul << count) - 1;
        }

        /// <summary>
        /// Counts the number of set bits from a given value. 
        /// </summary>
        /// <param name="inVal">
        /// The value.
        /// </param>
        /// <returns>
        /// The <see cref="uint" />.
        /// </returns>
        public static uint SetBitCount(ulong inVal)
        {
            uint count = 0;
            while (inVal != 0)
            {
                if ((inVal & 0x1) == 0x1) count++;
                inVal >>= 0x1;
            }

            return count;
        }

        /// <summary>
        /// Gets the position (first set bit from right)
        /// </summary>
        /// <param name="inVal">
        /// The in VAL.
        /// </param>
        /// <returns>
        /// The <see cref="uint" />.
        /// </returns>
        public static uint StartingBitPosition(ulong inVal)
        {
            uint position = 0;
            while (inVal != 0)
            {                
                position++;
                if ((inVal & 0x1) == 0x1) break;
                inVal >>= 0x1;                
            }

            // For inVal 0 the loop never runs, so the unsigned subtraction wraps to uint.MaxValue.
            // For 0x08 the result is 3.
            return position-1;
        }

        /// <summary>
        ///     Makes a mask with <paramref name="bits" /> set bits from <paramref name="position" />.
        /// </summary>
        /// <param name="bits">
        ///     How many bits is/are to be set
        /// </param>
        /// <param name="position">
        ///     From which position (starting from the right)
        /// </param>
        /// <returns>
        ///     <see cref="ulong" />.
        /// </returns>
        public ulong MakeMask(int bits, int position)
        {
            if (position + bits > BitCount)
                throw new ArgumentException(@"Mask out of possible range.");

            // MakeMask(4, 2) gives 0x3C. Only the upper bound is checked here, not negative
            // arguments.
            return (BitCountToMask(bits) << position) & _maxMask;
        }

        /// <summary>
        ///     Extracts part of the <see cref="RequestStreamElementBase" /> contents
        /// </summary>
        /// <param name="bitcount">
        ///     The number of bits to be extracted
        /// </param>
        /// <param name="shift">
        ///     Where to start (from the right).
        /// </param>
        /// <returns>
        ///     <see cref="ulong" />.
        /// </returns>
        public ulong GetValue(int bitcount, int shift)
        {
            CheckArgumentRange(bitcount, shift);
            return (this.InternalValue & MakeMask(bitcount, shift)) >> shift;
        }

        /// <summary>
        ///     Extracts part of the <see cref="RequestStreamElementBase" /> contents
        /// </summary>
        /// <param name="bitcount">
        ///     The number of bits to be extracted
        /// </param>
        /// <param name="shift">
        ///     Where to start (from the right).
        /// </param>
        /// <param name="radixPosition">
        ///     Where to place the radix/comma point.
        /// </param>
        /// <param name="signed">
        ///     Determines if the bit representation is signed or not. If it is signed, the 2-complements has to be converted
        ///     first.
        /// </param>
        /// <returns>
        ///     <see cref="double" />.
        /// </returns>
        public double GetValue(int bitcount, int shift, int radixPosition, bool signed)
        {
            // The field is read as raw bits first, so a signed value arrives here still in two's
            // complement within bitcount bits.
            var longval = (long)GetValue(bitcount, shift);
            ulong signBitmask = 1ul << (bitcount - 1);

            if (signed && ((longval & (long)signBitmask) > 0))
            {
                // Sign extension: clearing the sign bit and subtracting its weight gives the
                // negative value. With bitcount 8, raw 0xF0 (240) becomes 112 - 128 = -16.
                longval = (longval ^ (long)signBitmask) - (long)signBitmask;
            }

            // The radix position is the number of fraction bits. With radixPosition 4, raw 24
            // reads as 24 / 16 = 1.5.
            ulong div = (1ul << radixPosition);

            return longval / (double)div;
        }

        /// <summary>
        ///     Sets all bits at the specified position with the given <paramref name="valToSet" />. The parameters are checked
        ///     for conformity.
        /// </summary>
        /// <param name="bitcount">
        ///     The bit count.
        /// </param>
        /// <param name="shift">
        ///     The shift.
        /// </param>
        /// <param name="radixPos">
        ///     The radix position.
        /// </param>
        /// <param name="signed">
        ///     The signed.
        /// </param>
        /// <param name="valToSet">
        ///     To value to set.
        /// </param>
        public void SetValue(int bitcount, int shift, int radixPos, bool signed, double valToSet, string parameterName = "unknown")
        {
            SetValue(bitcount, shift, FloatToFix(valToSet, bitcount, radixPos, signed, parameterName), parameterName);
        }

        /// <summary>
        ///     Sets all bits at the specified position with the given <paramref name="valToSet" />. The parameters are checked
        ///     for conformity.
        /// </summary>
        /// <param name="bitCount">
        ///     How many bits to change.
        /// </param>
        /// <param name="shift">
        ///     Where the starting bit position is (from the right).
        /// </param>
        /// <param name="valToSet">
        ///     Which bits to set.
        /// </param>
        public void SetValue(int bitCount, int shift, ulong valToSet, string parameterName = "unknown")
        {
            ulong bitmask = BitCountToMask(bitCount);
            // The check also blocks shifting bits past BitCount, so a field never spills into
            // unused high bits.
            if (bitCount + shift > BitCount || valToSet > bitmask)
                throw new ArgumentException($"Parameter: {parameterName} - Value too large. Tried to set to {valToSet}.");

            // The value is checked against the mask above, so only bits inside the field are
            // written, and bits outside the field are kept.
            ulong fieldBits = (bitmask & valToSet) << shift;
            ulong clearmask = (_maxMask & ~MakeMask(bitCount, shift));
            this.InternalValue = fieldBits | (clearmask & this.InternalValue);
        }

        /// <summary>
        ///     Checks for <see cref="IndexOutOfRangeException" />s.
        /// </summary>
        /// <param name="bits">
        ///     The bits.
        /// </param>
        /// <param name="position">
        ///     The position.
        /// </param>
        private void CheckArgumentRange(int bits, int position)
        {
            if (position + bits > BitCount)
                throw new ArgumentException(@"Sum of bits and position exceeds value range");

            if (bits < 0 || position < 0)
                throw new ArgumentException(@"Negative input values are not allowed");
        }

        private ulong FloatToFix(double valToSet, int bitCount, int radixPos, bool signed, string parameterName)
        {
            ulong result;

            ulong mask = BitCountToMask(bitCount);
            ulong div = (1ul << radixPos);
            // The cast truncates toward zero, so fraction bits beyond radixPos are dropped, not
            // rounded. With radixPos 4, 1.53 * 16 = 24.48 stores 24.
            var fval = (long)((valToSet) * div);

            if (bitCount > BitCount)
            {
                throw new ArgumentOutOfRangeException("ParameterName: " + parameterName + " - Value too large.");
            }

            // is the value signed
            if ((valToSet < 0) && !signed)
            {
                throw new ArgumentException("ParameterName: " + parameterName + " - Value is negative but sign bit not set");
            }

            if(fval <0)
            {
                // A negative value below the field's signed minimum, or whose low bitCount bits are
                // all zero, does not fit. With bitCount 8, -200 is rejected because the minimum is
                // -128; with bitCount 4, -16 is rejected because -16 & 0xF is 0.
                if((fval & (long)mask) == 0 || fval < -(long)(mask >> 1) - 1)
                    throw new ArgumentException("ParameterName: " + parameterName + " - Negative value does not fit into given Mask");

                // Masking keeps only the low bitCount bits of the two's complement. With bitCount
                // 8, -16 stores 0xF0.
                result  = ((ulong)fval) &  mask;
            }
            else
            {
                result = (ulong)fval;
            }

            // Only positive values can exceed the limit here, since negative results were masked
            // above. A signed field keeps its top bit for the sign. With bitCount 8 and radixPos 0,
            // 300 is rejected, and so is 200 when signed.
            if (result > (signed && fval >= 0 ? mask >> 1 : mask))
            {
                throw new ArgumentException("ParameterName: " + parameterName + " - Value too large to store");
            }

            return result;
        }

        #endregion Methods
    }
}
