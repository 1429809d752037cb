/*
 * Base for requests that carry per-slot data sets, with a text form that lists one line per slot.
 */
using System.Collections.Generic;
using System.Text;

namespace DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts
{
    public abstract class FapiRequest
    {
        protected FapiRequest(Dictionary<ProgramSlot, FapiDataSet> data)
        {
            Data = data;
        }

        public Dictionary<ProgramSlot, FapiDataSet> Data { get; }

        public override string ToString()
        {
            // A null map gives this fixed message, while an empty map gives an empty string.
            if (Data == null)
                return "FapiRequest has no data";

            StringBuilder sb = new StringBuilder();

            foreach (var item in Data)
            {
                sb.AppendLine($"Slot {item.Key}: {item.Value}");
            }

            return sb.ToString();
        }
    }
}
