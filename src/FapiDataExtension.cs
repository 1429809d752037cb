/*
 * Classifies a FapiData request by the request mode stored in its identity, with one boolean
 * extension method per kind of access. Each method compares data.Identity.Mode against one or two
 * FapiRequestMode values, and every defined mode is matched by exactly one of them.
 */
namespace DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts
{
    public static class FapiDataExtension
    {
        public static bool IsSetter(this FapiData data)
        {
            return data.Identity.Mode == FapiRequestMode.SetClientInput;
        }

        /// <summary>
        /// Both read modes count as getters, whether reading configuration input or internal
        /// measurement output.
        /// </summary>
        public static bool IsGetter(this FapiData data)
        {
            return data.Identity.Mode == FapiRequestMode.GetClientOutput
                   || data.Identity.Mode == FapiRequestMode.GetClientInput;
        }

        public static bool IsCommand(this FapiData data)
        {
            return data.Identity.Mode == FapiRequestMode.Command;
        }

        public static bool IsProtocolFunction(this FapiData data)
        {
            return data.Identity.Mode == FapiRequestMode.ProtocolFunction;
        }

        /// <summary>
        /// The open step of an open/close sequence counts as selecting a program.
        /// </summary>
        public static bool IsSelectProgram(this FapiData data)
        {
            return data.Identity.Mode == FapiRequestMode.OpenCloseSequenceOpen;
        }

        public static bool IsClose(this FapiData data)
        {
            return data.Identity.Mode == FapiRequestMode.OpenCloseSequenceClose;
        }

        public static bool IsLockUnlock(this FapiData data)
        {
            return data.Identity.Mode == FapiRequestMode.Lock || data.Identity.Mode == FapiRequestMode.Unlock;
        }
    }
}
