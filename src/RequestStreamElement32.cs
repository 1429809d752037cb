/*
 * A 32-bit request stream element whose value BitConverter turns into four bytes in the machine's
 * byte order.
 */
using System;

namespace DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts
{
    public class RequestStreamElement32 : RequestStreamElementBase
    {
        public RequestStreamElement32(uint value) : base(32)
        {
            InternalValue = value;
        }
        /// <summary>
        /// The mask keeps only the low 32 bits of InternalValue.
        /// </summary>
        public uint Value => (uint)(InternalValue & 0xFFFFFFFF);

        public byte[] ToStream()
        {
            return BitConverter.GetBytes(Value);
        }
    }
}
