/*
 * A FapiId that also names one element of a vector by index; equality, hashing and text all
 * include that index.
 */
using System;

namespace DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts
{
    public sealed class VectorElementFapiId : FapiId
    {
        public VectorElementFapiId(uint? service, uint? identifier, FapiRequestMode mode, uint index)
            : base(service, identifier, mode)
        {
            this.Index = index;
        }
        public uint Index { get; private set; }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as VectorElementFapiId);
        }
        /// <summary>
        /// A plain FapiId never equals this type, because the cast yields null even when service,
        /// identifier and mode match.
        /// </summary>
        public override bool Equals(FapiId other)
        {
            return this.Equals(other as VectorElementFapiId);
        }
        public bool Equals(VectorElementFapiId other)
        {
            if (other == null)
                return false;
            if (Object.ReferenceEquals(this, other))
                return true;
            // The base comparison runs first, then the index, so IDs differing only in index stay
            // distinct.
            return base.Equals(other)
                && this.Index == other.Index;
        }
        public override int GetHashCode()
        {
            // Multiplication binds before XOR: the base hash is scaled by 397, then XORed with the
            // index.
            return base.GetHashCode() * 397 ^ (int)this.Index;
        }
        public override string ToString()
        {
            return string.Format(
                "Fapi ServiceId: {0}, Mode: {1}, Identifier: {2}, Index: {3}", 
                this.Service, this.Mode, this.Identifier, this.Index);
        }
    }
}
