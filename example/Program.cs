/*
 * Builds a two-slot exchange in which each slot gets the same service content and is stored to
 * itself with a non-volatile closing. It then prints the resulting request, packs one signed
 * fixed-point field into a 32-bit element and prints that element's bytes.
 */
using System;
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;

namespace Example
{
    public static class Program
    {
        public static void Main()
        {
            var exchange = new FapiExchangeBuilder();
            foreach (var slot in new[] {ProgramSlot.Slot1, ProgramSlot.Slot2})
            {
                var slotBuilder = new FapiSlotBuilder()
                    .WithService(3)
                    .WithSetClientInput(1).WithValue(42, 8)
                    .WithGetOutput(2).WithScalar(16)
                    .WithCommand(7).WithoutParameters()
                    .Done();
                exchange.WithSlot(slot)
                    .WithSlotBuilder(slotBuilder)
                    .WithSlotToStore(slot)
                    .WithClosing(Workmode.StoreToNonVolatileMemory);
            }

            var request = new RegularRequest(exchange.Build().Data);
            Console.WriteLine(request);

            // -1.5 as a signed 8-bit field with 4 fraction bits, placed at bit 8.
            var element = new RequestStreamElement32(0);
            // -1.5 times 2^4 is -24, whose 8-bit two's complement is 0xE8. At bit 8 that gives
            // 0x0000E800, which is printed low byte first as 00-E8-00-00.
            element.SetValue(8, 8, 4, true, -1.5, "gain");
            Console.WriteLine("Packed bytes: " + BitConverter.ToString(element.ToStream()));
        }
    }
}
