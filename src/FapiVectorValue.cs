/*
 * Ordered list of unsigned values with a bit count held by the FapiValue base. It adds
 * order-sensitive equality and hashing and a one-line-per-header text form.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts
{
    public class FapiVectorValue : FapiValue
    {
        public FapiVectorValue(IReadOnlyCollection<uint> values, uint bitCount) : base(bitCount)
        {
            Values = values;
        }

        public IReadOnlyCollection<uint> Values { get; }

        public override string ToString()
        {
            var stringBuilder = new StringBuilder(1024);
            // For example, values 3 and 7 with bit count 8 give a header line, then "(3);(7);
            // BitCount: 8.".
            stringBuilder.AppendLine($"Vector values for {Values.Count} elements: ");
            foreach (var value in Values)
            {
                stringBuilder.Append($"({value});");
            }
            stringBuilder.Append($" BitCount: {BitCount}.");
            return stringBuilder.ToString();
        }

        public override bool Equals(object obj)
        {
            var vectorObj = obj as FapiVectorValue;
            return vectorObj != null && Equals(vectorObj);
        }

        /// <summary>
        /// Equality requires equal base state and the same values in the same order.
        /// </summary>
        protected bool Equals(FapiVectorValue other)
        {
            return base.Equals(other) && Values.SequenceEqual(other.Values);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The base hash times 397 is the seed, and each value is multiplied in and XORed.
                // An empty vector hashes to the base hash times 397.
                return Values.Aggregate(base.GetHashCode()*397, (a, v) => a*397 ^ (int) v);
            }
        }
    }
}
