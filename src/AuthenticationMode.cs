namespace DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts
{
    /// <summary>
    ///     Inner codes of the FAPI header. Translated to binary with <see cref="FapiHeader" />.ToArray()
    /// </summary>
    public enum AuthenticationMode
    {
        /// <summary>
        ///     The generate.
        /// </summary>
        Generate = 0, 

        /// <summary>
        ///     The invalidate.
        /// </summary>
        Invalidate = 1
    }
}
