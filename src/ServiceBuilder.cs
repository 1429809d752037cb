/*
 * Collects the elements of one service and builds them into FapiData. Each With method creates an
 * element builder for one request mode and checks the comparer for an element already added with
 * the same identity, throwing if one exists. Otherwise it stores the builder and returns it so the
 * caller can set its value. That builder's methods return this service, and Done returns to the
 * slot builder. Build emits data in the order the elements were added.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts
{
    public class ServiceBuilder
    {
        private readonly FapiSlotBuilder _slotBuilder;
        private readonly IEqualityComparer<ElementBuilderBase> _elementBuilderComparer;
        private readonly List<ElementBuilderBase> _elementBuilders = new List<ElementBuilderBase>();
        
        public ServiceBuilder(FapiSlotBuilder slotBuilder, uint serviceId, IEqualityComparer<ElementBuilderBase> elementBuilderComparer)
        {
            _slotBuilder = slotBuilder;
            ServiceId = serviceId;
            _elementBuilderComparer = elementBuilderComparer;
        }

        /// <summary>
        /// Every element's identity includes this id, so elements of different services never
        /// compare equal under the identity comparer.
        /// </summary>
        public uint ServiceId { get; private set; }

    public ElementBuilder WithSetClientInput(uint id, uint? vectorIndex = null)
        {
            var elem = new ElementBuilder(this, id, FapiRequestMode.SetClientInput, vectorIndex);
            // The shared comparer decides what counts as a duplicate; the identity comparer
            // compares ids built from service id, element id, mode and vector index.
            if (_elementBuilders.Contains(elem, _elementBuilderComparer))
            {
                throw new ArgumentException(string.Format("Input with id {0} has already been added", id));
            }
            _elementBuilders.Add(elem);
            return elem;
        }

        public GetElementBuilder WithGetClientInput(uint id, uint? vectorIndex = null)
        {
            var elem = new GetElementBuilder(this, id, FapiRequestMode.GetClientInput, vectorIndex);
            if (_elementBuilders.Contains(elem, _elementBuilderComparer))
            {
                throw new ArgumentException(string.Format("Input with id {0} has already been added", id));
            }
            _elementBuilders.Add(elem);
            return elem;
        }

        public GetElementBuilder WithGetOutput(uint id, uint? vectorIndex = null)
        {
            var elem = new GetElementBuilder(this, id, FapiRequestMode.GetClientOutput, vectorIndex);
            if (_elementBuilders.Contains(elem, _elementBuilderComparer))
            {
                throw new ArgumentException(string.Format("Output with id {0} has already been added", id));
            }
            _elementBuilders.Add(elem);
            return elem;
        }

        public CommandBuilder WithCommand(uint id)
        {
            // Commands never have a vector index, so their identity is a plain FapiId.
            var elem = new CommandBuilder(this, id);
            if (_elementBuilders.Contains(elem, _elementBuilderComparer))
            {
                throw new ArgumentException(string.Format("Command with id {0} has already been added", id));
            }
            _elementBuilders.Add(elem);
            return elem;
        }

        public FapiSlotBuilder Done()
        {
            return _slotBuilder;
        }

        public IEnumerable<FapiData> Build()
        {
            // Distinct uses FapiData's default equality, so equal data items are emitted once.
            // Element builders that were never configured are still built here, and a set input
            // without a value throws.
            return _elementBuilders.Select(elem => elem.Build()).Distinct();
        }
    }
}
