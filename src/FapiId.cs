/*
 * Immutable key of service number, identifier and request mode. It supports value equality,
 * hashing, text and XML output.
 */
using System.Xml.Linq;

namespace DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts
{
    public class FapiId
    {
        public FapiId(uint? service, uint? identifier, FapiRequestMode mode)
        {
            // Null service or identifier becomes 0, so a null and an explicit 0 produce equal ids.
            Service = service ?? 0;
            Identifier = identifier ?? 0;
            Mode = mode;
        }

        public uint Service { get; }
        public uint Identifier { get; }
        public FapiRequestMode Mode { get; }

        public override bool Equals(object obj)
        {
            return Equals(obj as FapiId);
        }

        /// <summary>
        /// This method is virtual, so derived ids can widen the comparison. Equals(object) routes
        /// through it.
        /// </summary>
        public virtual bool Equals(FapiId other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            return Service == other.Service
                   && Identifier == other.Identifier
                   && Mode == other.Mode;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The hash mixes Service, Identifier and Mode in that order. The unchecked block
                // lets the cast and the multiplications wrap.
                int hashCode = (int) Service;
                hashCode = (hashCode*397) ^ (int) Identifier;
                hashCode = (hashCode*397) ^ (int) Mode;
                return hashCode;
            }
        }

        public override string ToString()
        {
            return $"Fapi ServiceId: {Service}, Mode: {Mode}, Identifier: {Identifier}";
        }

        /// <summary>
        /// The caller supplies the element name and all three attribute names. These names must
        /// differ, because XElement rejects duplicate attribute names. Attributes are written in
        /// the order identifier, service, mode.
        /// </summary>
        public XElement ToXElement(string fapiIdKey, string identifierKey, string serviceKey, string fapiRequestMode)
        {
            return new XElement(fapiIdKey,
                new XAttribute(identifierKey, Identifier),
                new XAttribute(serviceKey, Service),
                new XAttribute(fapiRequestMode, Mode));
        }
    }
}
