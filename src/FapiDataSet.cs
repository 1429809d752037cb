/*
 * Groups an ordered list of FapiData with a work mode and a program number. It provides value
 * equality, an order-sensitive hash and a multi-line text dump. Entries delegate their own
 * equality, hashing and text to FapiData.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts
{
    public class FapiDataSet
    {
        public FapiDataSet(IList<FapiData> data, Workmode workingMode, uint programNumber)
        {
            // This constructor keeps the caller's list reference. Later changes to that list show
            // through Data.
            Data = data;
            WorkingMode = workingMode;
            ProgramNumber = programNumber;
        }

        public FapiDataSet(IList<FapiRequestData> data, Workmode workingMode, uint programNumber)
            : this(data.Cast<FapiData>().ToList(), workingMode, programNumber)
        {
        }

        public Workmode WorkingMode { get; }
        public uint ProgramNumber { get; }

        public IList<FapiData> Data { get; }

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.AppendLine($"{nameof(Workmode)}: {WorkingMode}, ProgramNumber {ProgramNumber}");
            AppendData(sb, nameof(Data), Data);
            return sb.ToString();
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as FapiDataSet);
        }

        public bool Equals(FapiDataSet other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            return WorkingMode == other.WorkingMode
                   && ProgramNumber == other.ProgramNumber
                   && Data.SequenceEqual(other.Data);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hash = (int) WorkingMode;
                hash = (hash*397) ^ (int) ProgramNumber;
                // Data is seeded with hash*397 and then folded. For example, mode 1, program 2 and
                // empty Data give 397 ^ 2 = 399, then a seed of 399*397 = 158403, which is
                // returned unchanged.
                hash = Data.Aggregate(hash*397, (acc, d) => (acc*397) ^ d.GetHashCode());
                return hash;
            }
        }

        private static void AppendData(StringBuilder sb, string label, IEnumerable<FapiData> fapiDatas)
        {
            // A null list writes neither the label nor any entries.
            if (fapiDatas == null) return;
            sb.AppendLine(label + ":");
            foreach (var d in fapiDatas)
            {
                sb.AppendLine(d.ToString());
            }
        }
    }
}
