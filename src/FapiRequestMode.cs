namespace DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts
{
    /// <summary>
    ///     Inner codes of the FAPI header. See fapi spec section <h2> Access type (D).</h2>
    /// </summary>
    public enum FapiRequestMode 
    {
        /// <summary>
        ///     For write access to configuration and parametrisation data.
        /// </summary>
        SetClientInput,

        /// <summary>
        ///     For read access to configuration and parametrisation data.
        /// </summary>
        GetClientInput,

        /// <summary>
        ///     For read access to internals and measurements.
        /// </summary>
        GetClientOutput,

        /// <summary>
        ///     For sending commands to the FIT.
        /// </summary>
        Command,

        /// <summary>
        ///     For switching FIT-internal logic (programs) to another program.
        /// </summary>
        OpenCloseSequenceOpen,

        /// <summary>
        ///     For switching FIT-internal logic back to program used before.
        /// </summary>
        OpenCloseSequenceClose,

        /// <summary>
        ///     For protecting programs from accidential correction.
        /// </summary>
        Lock,

        /// <summary>
        ///     For accepting new data for corresponding program.
        /// </summary>
        Unlock,

        /// <summary>
        ///     For using FIT internal protocol functions for providing data transport within a structured protocol.
        /// </summary>
        ProtocolFunction
    }
}
