namespace DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts
{
    using System.Collections.Generic;

    /// <summary>
    /// The workflow request.
    /// </summary>
    public sealed class WorkflowRequest : FapiRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WorkflowRequest"/> class.
        /// </summary>
        /// <param name="data">
        /// The data.
        /// </param>
        public WorkflowRequest(Dictionary<ProgramSlot, FapiDataSet> data) : base(data)
        {
        }
    }
}
