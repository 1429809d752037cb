/*
 * Holds a finished exchange: one built data set per program slot, keyed by that slot.
 */
using System.Collections.Generic;

namespace DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts
{
    public class FapiExchange
    {
        public FapiExchange(Dictionary<ProgramSlot, FapiDataSet> data)
        {
            Data = data;
        }

        public Dictionary<ProgramSlot, FapiDataSet> Data { get; }
    }
}
