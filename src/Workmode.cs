namespace DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts
{
    using System;

    /// <summary>
    /// Member signature for the work mode field.
    /// </summary>
    /// <remarks>
    /// The original signature would have been much shorter:
    /// <code>
    /// <![CDATA[
    /// [Flags]
    /// public enum Workmode
    /// {
    ///     Store = 0x01, // store to on chip eeprom
    ///     Activate = 0x02, // tell fit to use slot content
    ///     ReadOperate = 0x04, // read vals in the program slot
    ///     Evaluate = 0x08, // read into static register file
    ///     Lock = 0x40, // lock programm slot
    ///     Unlock = 0x80, // unlock program slot
    /// }
    /// ]]>
    /// </code>
    /// The longer version with descriptions is for documentational reason while not being or producing a valid workmode field value.
    /// Just use the one bit values seperately.
    /// </remarks>
    [Flags]
    public enum Workmode
    {
        /// <summary>
        ///     No work to do
        /// </summary>
        None = 0,

        /// <summary>
        ///     Store to on chip eeprom [bit0]
        /// </summary>
        StoreToNonVolatileMemory = 0x01,

        /// <summary>
        ///     Tell fit to use slot content as currently active configuration. [bit1]
        /// </summary>
        ActivateContent = 0x02,

        /// <summary>
        ///     Read values in the program slot (read only permission) [bit2]
        ///     or combined set:
        ///     1.) Read into slot content
        ///     2.) <see cref="ActivateContent"/> ("switch configurations")
        /// </summary>
        ReadOutOrDoNothing = 0x04,

        /// <summary>
        ///     Evaluate a measurement mode or protocol to static register file [bit3]
        /// </summary>
        EvaluateStaticConfiguration = 0x08,

        /// <summary>
        ///     Lock program slot [bit6]
        /// </summary>
        Lock = 0x40,

        /// <summary>
        ///     Unlock program slot [bit7]
        /// </summary>
        UnLock = 0x80,
    }
}
