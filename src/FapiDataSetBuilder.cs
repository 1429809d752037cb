/*
 * Collects slot builders and options for one program slot and builds them into a FapiDataSet. Lock
 * and unlock flags accumulate across calls. The closing option is set by one of three terminal
 * methods, and each of them returns the parent FapiExchangeBuilder to continue the chain. Build
 * flattens every slot builder's data in the order added and merges the closing and locking flags
 * into one Workmode.
 */
using System.Collections.Generic;
using System.Linq;

namespace DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts
{
    public class FapiDataSetBuilder
    {
        private readonly FapiExchangeBuilder _exchangeBuilder;
        private readonly IList<FapiSlotBuilder> _dataBuilders = new List<FapiSlotBuilder>();
        private Workmode _lockingOptions = Workmode.None;
        private Workmode _closeOptions;
        /// <summary>
        /// Build reads its binary representation, so it should be set through WithSlotToStore
        /// first.
        /// </summary>
        private ProgramSlot _programSlot;

        public FapiDataSetBuilder(FapiExchangeBuilder exchangeBuilder)
        {
            _exchangeBuilder = exchangeBuilder;
        }

        public FapiDataSetBuilder WithSlotBuilder(FapiSlotBuilder slotBuilder)
        {
            _dataBuilders.Add(slotBuilder);
            return this;
        }

        public FapiDataSetBuilder WithSlotToStore(ProgramSlot slot)
        {
            _programSlot = slot;
            return this;
        }

        public FapiDataSetBuilder WithLock()
        {
            // Flags are OR-ed, so calling both WithLock and WithUnlock sets both bits.
            _lockingOptions |= Workmode.Lock;
            return this;
        }

        public FapiDataSetBuilder WithUnlock()
        {
            _lockingOptions |= Workmode.UnLock;
            return this;
        }

        public FapiExchangeBuilder WithClosing(Workmode closeOption)
        {
            _closeOptions = closeOption;
            return _exchangeBuilder;
        }

        public FapiExchangeBuilder WithoutClosing()
        {
            _closeOptions = Workmode.None;
            return _exchangeBuilder;
        }

        public FapiExchangeBuilder WithUnchangedClosing()
        {
            // keep whatever value it was before, so just return the exchange builder
            return _exchangeBuilder;
        }

        public FapiDataSet Build()
        {
            IList<FapiData> data = _dataBuilders.SelectMany(s => s.Build()).ToList();
            // Closing and locking share one Workmode. For example, closing None combined with Lock
            // yields just Lock.
            return new FapiDataSet(data, _closeOptions | _lockingOptions, _programSlot.ToBinaryRepresentation());
        }
    }
}
