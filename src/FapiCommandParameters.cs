/*
 * Command value that carries an ordered collection of data descriptions. It compares and hashes by
 * the base FapiValue state plus that sequence. The base receives 0, the same constructor argument
 * that FapiScalarValue and FapiVectorValue pass as their bit count.
 */
using System.Collections.Generic;
using System.Linq;

namespace DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts
{
    public class FapiCommandParameters : FapiValue
    {
        public FapiCommandParameters(IReadOnlyCollection<FapiCommandDataDescription> parameters) : base(0)
        {
            Parameters = parameters;
        }

        public IReadOnlyCollection<FapiCommandDataDescription> Parameters { get; }

        public override bool Equals(object obj)
        {
            var paramObj = obj as FapiCommandParameters;
            // Only FapiCommandParameters instances, or types derived from it, can be equal.
            return paramObj != null && Equals(paramObj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The fold starts at 0 and is order-sensitive, so reordered parameters hash
                // differently. A null collection or a null element contributes 0.
                return base.GetHashCode()*397 ^ (Parameters?.Aggregate(0, (a, p) => a*397 ^ (p?.GetHashCode() ?? 0)) ?? 0);
            }
        }

        protected bool Equals(FapiCommandParameters other)
        {
            // SequenceEqual compares element by element in order, using
            // FapiCommandDataDescription.Equals.
            return base.Equals(other) && Parameters.SequenceEqual(other.Parameters);
        }
    }
}
