/*
 * Concrete request type that only passes its per-slot data sets to FapiRequest.
 */
using System.Collections.Generic;

namespace DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts
{
    public sealed class RegularRequest : FapiRequest
    {
        public RegularRequest(Dictionary<ProgramSlot, FapiDataSet> data) : base(data) { }
    }
}
