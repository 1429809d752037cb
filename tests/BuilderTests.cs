/*
 * Tests for the fluent builders. Slot builders collect service elements in call order, and the
 * exchange builder merges repeated configuration of one slot into a single data set keyed by slot.
 * The tests check how each element kind maps to an identity mode and a placeholder value, and
 * which repeated or mismatched calls are rejected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;
using Xunit;

namespace FapiFramework.Contracts.Tests
{
    public class BuilderTests
    {
        /// <summary>
        /// Gives a slot builder with one service-1 set element carrying an 8-bit value, so each use
        /// adds exactly one FapiData to the slot.
        /// </summary>
        private static FapiSlotBuilder SlotWithSetInput(uint elementId, uint value)
        {
            return new FapiSlotBuilder().WithService(1).WithSetClientInput(elementId).WithValue(value, 8).Done();
        }

        [Fact]
        public void Exchange_GivesOneDataSetPerSlot()
        {
            var builder = new FapiExchangeBuilder();
            builder.WithSlot(ProgramSlot.Slot1)
                .WithSlotBuilder(SlotWithSetInput(1, 10))
                .WithSlotToStore(ProgramSlot.Slot3)
                .WithLock()
                .WithClosing(Workmode.StoreToNonVolatileMemory);
            builder.WithSlot(ProgramSlot.Slot2).WithUnlock().WithoutClosing();
            // Configuring Slot1 again with an unchanged closing appends its element to the first
            // data set and keeps the earlier working mode, so Slot1 ends with identifiers 1 then
            // 2.
            builder.WithSlot(ProgramSlot.Slot1).WithSlotBuilder(SlotWithSetInput(2, 20)).WithUnchangedClosing();

            var data = builder.Build().Data;

            // Keys are sorted before comparing because the dictionary gives no order; Slot1
            // appears once despite two WithSlot calls.
            Assert.Equal(new[] {ProgramSlot.Slot1, ProgramSlot.Slot2}, data.Keys.OrderBy(k => k));
            var first = data[ProgramSlot.Slot1];
            Assert.Equal(Workmode.StoreToNonVolatileMemory | Workmode.Lock, first.WorkingMode);
            // Storing to Slot3 yields program number 2, the same code Slot3 maps to in
            // ToBinaryRepresentation.
            Assert.Equal(2u, first.ProgramNumber);
            Assert.Equal(new uint[] {1, 2}, first.Data.Select(d => d.Identity.Identifier));
            Assert.Equal(Workmode.UnLock, data[ProgramSlot.Slot2].WorkingMode);
            Assert.Empty(data[ProgramSlot.Slot2].Data);
        }

        [Fact]
        public void Service_BuildsElementsInOrderWithIdsAndValues()
        {
            var command = new[] {new FapiCommandDataDescription(5, 16)};
            var built = new FapiSlotBuilder()
                .WithService(3)
                .WithSetClientInput(1).WithValue(7, 8)
                .WithSetClientInput(2).WithValues(new List<uint> {1, 2, 3}, 4)
                .WithSetClientInput(2, 1).WithValue(9, 4)
                .WithSetClientInput(3).WithErrorCode(-2)
                .WithGetClientInput(4).WithScalar(16)
                .WithGetOutput(5).WithVector(3, 8)
                .Done()
                .WithService(4)
                .WithCommand(6).WithoutParameters()
                .WithCommand(7).WithParameters(command)
                .Done()
                .Build();

            var expected = new[]
            {
                new FapiData(new FapiId(3, 1, FapiRequestMode.SetClientInput), new FapiScalarValue(7, 8)),
                new FapiData(new FapiId(3, 2, FapiRequestMode.SetClientInput), new FapiVectorValue(new uint[] {1, 2, 3}, 4)),
                new FapiData(new VectorElementFapiId(3, 2, FapiRequestMode.SetClientInput, 1), new FapiScalarValue(9, 4)),
                new FapiData(new FapiId(3, 3, FapiRequestMode.SetClientInput), new FapiScalarValue(0, 0)),
                new FapiData(new FapiId(3, 4, FapiRequestMode.GetClientInput), new FapiScalarValue(0, 16)),
                new FapiData(new FapiId(3, 5, FapiRequestMode.GetClientOutput), new FapiVectorValue(new uint[] {0, 0, 0}, 8)),
                new FapiData(new FapiId(4, 6, FapiRequestMode.Command), new FapiCommandParameters(new FapiCommandDataDescription[0])),
                new FapiData(new FapiId(4, 7, FapiRequestMode.Command), new FapiCommandParameters(command)),
            };
            // Getter elements get zero placeholders at the requested width, and the vector getter
            // gets three zeros. An error-code element gets a zero-width zero scalar, and an index
            // turns the identity into a VectorElementFapiId.
            Assert.Equal(expected, built);
            Assert.IsType<VectorElementFapiId>(built[2].Identity);
            // ErrorCode is checked on its own because FapiData equality ignores it.
            Assert.Equal(-2, built[3].ErrorCode);
        }

        [Fact]
        public void Service_RejectsInvalidElements()
        {
            // The same identifier is accepted once per mode, so id 1 may be set, read, output and
            // commanded, but a second use in the same mode throws.
            var service = new FapiSlotBuilder().WithService(1);
            service.WithSetClientInput(1);
            service.WithGetClientInput(1);
            service.WithGetOutput(1, 0);
            service.WithCommand(1);
            Assert.Throws<ArgumentException>(() => service.WithSetClientInput(1));
            Assert.Throws<ArgumentException>(() => service.WithGetClientInput(1));
            Assert.Throws<ArgumentException>(() => service.WithGetOutput(1, 0));
            Assert.Throws<ArgumentException>(() => service.WithCommand(1));

            // The four elements above were opened without values or parameters, and building the
            // service then throws.
            Assert.Throws<ArgumentException>(() => service.Done().Build());

            // An indexed set element takes a single value, so passing a list throws
            // InvalidOperationException, while asking for a vector on an indexed getter throws
            // ArgumentException instead.
            Assert.Throws<InvalidOperationException>(() => service.WithSetClientInput(2, 0).WithValues(new List<uint> {1, 2}, 8));
            Assert.Throws<ArgumentException>(() => service.WithGetClientInput(2, 0).WithVector(2, 8));
        }
    }
}
