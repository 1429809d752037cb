namespace DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts
{
    using System;

    /// <summary>
    /// A set of predefined program slots.
    /// </summary>
    public enum ProgramSlot
    {
        /// <summary>
        /// The 1st program slot.
        /// </summary>
        Slot1 = 0x00,

        /// <summary>
        /// The 2nd program slot.
        /// </summary>
        Slot2 = 0x01,

        /// <summary>
        /// The 3rd program slot.
        /// </summary>
        Slot3 = 0x02,

        /// <summary>
        /// The 4th program slot.
        /// </summary>
        Slot4 = 0x03,

        /// <summary>
        /// The 5th program slot.
        /// </summary>
        Slot5 = 0x04,

        /// <summary>
        /// The 6th program slot.
        /// </summary>
        Slot6 = 0x05,

        /// <summary>
        /// Uses the Work_Mode parameter to select a slot or uses a protocol specific method. (for functions read modifed data and read all data and internals).
        /// </summary>
        Independent = 0x0F
    }

    /// <summary>
    /// Maps each slot to the code sent to the device. The codes match the enum values, but the
    /// mapping is kept explicit.
    /// </summary>
    public static class ProgramSlotExtension
    {
        /// <summary>
        /// Slots 1 to 6 map to codes 0 to 5. Independent maps to 0x0F, outside that run.
        /// </summary>
        public static uint ToBinaryRepresentation(this ProgramSlot enumValue)
        {
            switch (enumValue)
            {
                case ProgramSlot.Slot1:
                    return 0x00;
                case ProgramSlot.Slot2:
                    return 0x01;
                case ProgramSlot.Slot3:
                    return 0x02;
                case ProgramSlot.Slot4:
                    return 0x03;
                case ProgramSlot.Slot5:
                    return 0x04;
                case ProgramSlot.Slot6:
                    return 0x05;
                case ProgramSlot.Independent:
                    return 0x0F;
                default:
                    // Any undefined cast value, such as (ProgramSlot)6, throws here instead of
                    // being sent as a raw number.
                    throw new ArgumentOutOfRangeException(nameof(enumValue), enumValue, null);
            }
        }
    }
}
