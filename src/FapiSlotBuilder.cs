/*
 * Builds the data for one slot. Each WithService call creates a service builder, and Build
 * flattens their data in call order. All service builders share one element comparer; the public
 * constructor uses the identity comparer.
 */
using System.Collections.Generic;
using System.Linq;

namespace DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts
{
    public class FapiSlotBuilder
    {
        private readonly List<ServiceBuilder> _serviceBuilders;
        private readonly IEqualityComparer<ElementBuilderBase> _elementBuilderComparer;

        public FapiSlotBuilder() : this(new ElementBuilderIdentityEqualityComparer())
        {
            
        }

        internal FapiSlotBuilder(IEqualityComparer<ElementBuilderBase> elementBuilderComparer)
        {
            _serviceBuilders = new List<ServiceBuilder>();
            _elementBuilderComparer = elementBuilderComparer;
        }

        public ServiceBuilder WithService(uint id)
        {
            // Service ids are not checked here, so calling WithService twice with the same id adds
            // two separate builders.
            var serviceBuilder = new ServiceBuilder(this, id, _elementBuilderComparer);
            _serviceBuilders.Add(serviceBuilder);
            return serviceBuilder;
        }

        public IList<FapiData> Build()
        {
            return _serviceBuilders.SelectMany(service => service.Build()).ToList();
        }
    }
}
