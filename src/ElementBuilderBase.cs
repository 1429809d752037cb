/*
 * Holds the state shared by the element builders and turns it into a FapiData. The identity is
 * built from the owning service's id, the element id, the request mode and an optional vector
 * index. The request mode picks how the stored values become the FapiValue. Subclasses fill
 * _value, _bitSize, _errorCode and _commandParameters through their fluent methods before Build
 * runs. The equality comparer compares builders by the same identity, so a service can reject a
 * second element with matching id, mode and index.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts
{
    public abstract class ElementBuilderBase
    {
        protected readonly ServiceBuilder Serv;

        protected ElementBuilderBase(ServiceBuilder serv, uint elementId, FapiRequestMode mode, uint? vectorIndex)
        {
            Serv = serv;
            _elementId = elementId;
            _requestMode = mode;
            VectorIndex = vectorIndex;
            // Starts empty so Build never sees a null list; a set-input element that is never
            // given a value therefore throws in CreateValueForSetInput.
            _value = new List<uint>();
        }

        protected uint _elementId { get; set; }
        protected uint _bitSize { get; set; }
        protected List<uint> _value { get; set; }
        protected int? _errorCode { get; set; }
        protected FapiRequestMode _requestMode { get; set; }
        public uint? VectorIndex { get; protected set; }
        protected FapiCommandParameters _commandParameters { get; set; }

        public FapiData Build()
        {
            // An indexed element gets a VectorElementFapiId, which addresses one vector entry
            // rather than the whole element with the same id.
            var id = VectorIndex.HasValue
                ? CreateVectorElementFapiId(VectorIndex.Value)
                : CreateFapiId();

            FapiValue value;
            switch (_requestMode)
            {
                case FapiRequestMode.SetClientInput:
                    value = CreateValueForSetInput();
                    break;
                case FapiRequestMode.GetClientInput:
                case FapiRequestMode.GetClientOutput:
                    value = CreateValueForGet();
                    break;
                case FapiRequestMode.Command:
                    value = CreateCommand();
                    break;
                default:
                    // Modes without a value rule here, such as ProtocolFunction, cannot be built
                    // by an element builder.
                    throw new ArgumentOutOfRangeException();
            }

            return new FapiData(id, value)
            {
                ErrorCode = _errorCode
            };
        }

        internal FapiId CreateFapiId()
        {
            return new FapiId(Serv.ServiceId, _elementId, _requestMode);
        }

        internal VectorElementFapiId CreateVectorElementFapiId(uint index)
        {
            return new VectorElementFapiId(Serv.ServiceId, _elementId, _requestMode, index);
        }

        private FapiValue CreateValueForSetInput()
        {
            FapiValue value = null;
            if (_value.Count <= 0)
            {
                throw new ArgumentException("Value list cannot be empty.", "_value");
            }
            // One value gives a scalar and more give a vector. For example, {5} with bit size 8
            // becomes a scalar 5, and {1,2,3} becomes a three-entry vector.
            if (_value.Count == 1)
            {
                value = new FapiScalarValue(_value.First(), _bitSize);
            }
            if (_value.Count > 1)
            {
                value = new FapiVectorValue(_value, _bitSize);
            }
            return value;
        }

        private FapiValue CreateValueForGet()
        {
            FapiValue value = null;
            // Get requests send no payload. An empty or single-entry list becomes a zero scalar of
            // the given width, while a longer list is passed on so that the reply's vector length
            // is known.
            if (_value.Count == 0 || _value.Count == 1)
            {
                value = new FapiScalarValue(0, _bitSize);
            }
            if (_value.Count > 1)
            {
                value = new FapiVectorValue(_value, _bitSize);
            }
            return value;
        }

        private FapiValue CreateCommand()
        {
            // Parameters set through CommandBuilder win; without them the value list becomes a
            // vector, which is empty if nothing was set.
            if (_commandParameters != null)
                return _commandParameters;
            return new FapiVectorValue(_value, _bitSize);
        }
    }

    public class ElementBuilderIdentityEqualityComparer : IEqualityComparer<ElementBuilderBase>
    {
        public bool Equals(ElementBuilderBase x, ElementBuilderBase y)
        {
            var firstElementId = x.VectorIndex.HasValue
                ? x.CreateVectorElementFapiId(x.VectorIndex.Value)
                : x.CreateFapiId();

            var secondElementId = y.VectorIndex.HasValue
                ? y.CreateVectorElementFapiId(y.VectorIndex.Value)
                : y.CreateFapiId();

            // The type check keeps a plain id from equalling a vector element id, even if their
            // shared fields match.
            return firstElementId.GetType() == secondElementId.GetType() && object.Equals(firstElementId, secondElementId);
        }

        /// <summary>
        /// Hashes the same identity that Equals compares, so hash-based LINQ calls such as Contains
        /// with this comparer stay consistent.
        /// </summary>
        public int GetHashCode(ElementBuilderBase obj)
        {
            return obj.VectorIndex.HasValue
                ? obj.CreateVectorElementFapiId(obj.VectorIndex.Value).GetHashCode()
                : obj.CreateFapiId().GetHashCode();
        }
    }
}
