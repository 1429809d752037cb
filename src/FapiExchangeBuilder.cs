/*
 * Root of the fluent builder chain. It keeps one data set builder per program slot and builds all
 * of them into a FapiExchange.
 */
using System.Collections.Generic;
using System.Linq;

namespace DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts
{
    public class FapiExchangeBuilder
    {
        private readonly Dictionary<ProgramSlot, FapiDataSetBuilder> _exchangeSlotBuilders;

        public FapiExchangeBuilder()
        {
            _exchangeSlotBuilders = new Dictionary<ProgramSlot, FapiDataSetBuilder>();
        }

        public FapiDataSetBuilder WithSlot(ProgramSlot slot)
        {
            // Asking for the same slot again returns the existing builder, so repeated WithSlot
            // calls extend one data set instead of failing on a duplicate key.
            if (_exchangeSlotBuilders.ContainsKey(slot))
            {
                return _exchangeSlotBuilders[slot];
            }

            var slotBuilder = new FapiDataSetBuilder(this);
            _exchangeSlotBuilders.Add(slot, slotBuilder);

            return slotBuilder;
        }

        public FapiExchange Build()
        {
            // Every slot's data set is built here, so an exception from any one slot's Build
            // aborts the whole exchange.
            var programSlotInputDataDictionary = _exchangeSlotBuilders
                .ToDictionary(elem => elem.Key, elem => elem.Value.Build());
            return new FapiExchange(programSlotInputDataDictionary);
        }
    }
}
