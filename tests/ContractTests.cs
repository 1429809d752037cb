/*
 * Tests for the contract types. They cover text and XML rendering of requests and identities,
 * classification of data by request mode, value-based equality and hashing, the device code of
 * each program slot, and the shared identity of protocol-function requests. Equality is checked
 * together with hash codes so the types stay usable as keys in hashed collections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;
using Xunit;

namespace FapiFramework.Contracts.Tests
{
    public class ContractTests
    {
        /// <summary>
        /// Shared set identity reused across tests as the baseline for equality and rendering.
        /// </summary>
        private static readonly FapiId SetId = new FapiId(1, 2, FapiRequestMode.SetClientInput);

        [Fact]
        public void Requests_PrintSlotsDataAndValues()
        {
            var exchange = new FapiExchangeBuilder();
            exchange.WithSlot(ProgramSlot.Slot2)
                .WithSlotBuilder(new FapiSlotBuilder().WithService(1).WithSetClientInput(2).WithValue(7, 8).Done())
                .WithSlotToStore(ProgramSlot.Slot2)
                .WithClosing(Workmode.ActivateContent);
            var data = exchange.Build().Data;

            // Program number 1 is Slot2's device code, and an unset error code renders empty. The
            // two trailing empty strings mean the text ends with two line breaks.
            var expected = string.Join(Environment.NewLine,
                "Slot Slot2: Workmode: ActivateContent, ProgramNumber 1",
                "Data:",
                "Identity: Fapi ServiceId: 1, Mode: SetClientInput, Identifier: 2 Value: Value: 7, BitCount: 8 FapiErrorCode: ",
                "",
                "");
            Assert.Equal(expected, new RegularRequest(data).ToString());
            // Regular and workflow requests render the same text for the same data, and both
            // report missing data instead of failing on null.
            Assert.Equal(expected, new WorkflowRequest(data).ToString());
            Assert.Equal("FapiRequest has no data", new RegularRequest(null).ToString());
            Assert.Equal("FapiRequest has no data", new WorkflowRequest(null).ToString());
            Assert.Equal("Vector values for 2 elements: " + Environment.NewLine + "(3);(5); BitCount: 8.",
                new FapiVectorValue(new uint[] {3, 5}, 8).ToString());
            Assert.Equal("Fapi ServiceId: 1, Mode: Lock, Identifier: 2, Index: 4",
                new VectorElementFapiId(1, 2, FapiRequestMode.Lock, 4).ToString());
            // The caller supplies the element name and the attribute names, and the attributes
            // appear as identifier, service and mode in the order the names were passed.
            Assert.Equal("<Id Identifier=\"2\" Service=\"1\" Mode=\"SetClientInput\" />",
                SetId.ToXElement("Id", "Identifier", "Service", "Mode").ToString());
        }

        [Theory]
        [InlineData(FapiRequestMode.SetClientInput, "Setter")]
        [InlineData(FapiRequestMode.GetClientInput, "Getter")]
        [InlineData(FapiRequestMode.GetClientOutput, "Getter")]
        [InlineData(FapiRequestMode.Command, "Command")]
        [InlineData(FapiRequestMode.ProtocolFunction, "ProtocolFunction")]
        [InlineData(FapiRequestMode.OpenCloseSequenceOpen, "SelectProgram")]
        [InlineData(FapiRequestMode.OpenCloseSequenceClose, "Close")]
        [InlineData(FapiRequestMode.Lock, "LockUnlock")]
        [InlineData(FapiRequestMode.Unlock, "LockUnlock")]
        public void Classification_PutsEachModeInOneCategory(FapiRequestMode mode, string category)
        {
            // A null value does not stop classification, which this theory drives through the mode
            // alone.
            var data = new FapiData(new FapiId(1, 1, mode), null);
            var checks = new Dictionary<string, bool>
            {
                {"Setter", data.IsSetter()},
                {"Getter", data.IsGetter()},
                {"Command", data.IsCommand()},
                {"ProtocolFunction", data.IsProtocolFunction()},
                {"SelectProgram", data.IsSelectProgram()},
                {"Close", data.IsClose()},
                {"LockUnlock", data.IsLockUnlock()},
            };
            // Exactly one predicate must be true per mode. Both read modes count as getters, lock
            // and unlock share one category, and the open step of an open-close sequence counts as
            // program selection.
            Assert.Equal(new[] {category}, checks.Where(c => c.Value).Select(c => c.Key));
        }

        /// <summary>
        /// Checks both halves of the equality contract, since equal objects with different hashes
        /// would misbehave in hashed collections.
        /// </summary>
        private static void AssertEqualWithHash(object a, object b)
        {
            Assert.True(a.Equals(b));
            Assert.Equal(a.GetHashCode(), b.GetHashCode());
        }

        [Fact]
        public void Equality_ComparesContentsAndKinds()
        {
            var vectorId = new VectorElementFapiId(1, 2, FapiRequestMode.SetClientInput, 0);
            // A null service and identifier compare and hash the same as zero.
            AssertEqualWithHash(new FapiId(null, null, FapiRequestMode.Command), new FapiId(0, 0, FapiRequestMode.Command));
            AssertEqualWithHash(vectorId, new VectorElementFapiId(1, 2, FapiRequestMode.SetClientInput, 0));
            // An indexed identity does not equal a plain one with the same fields, and the index
            // and the mode each take part in the comparison.
            Assert.False(vectorId.Equals(SetId));
            Assert.False(vectorId.Equals(new VectorElementFapiId(1, 2, FapiRequestMode.SetClientInput, 1)));
            Assert.False(SetId.Equals(new FapiId(1, 2, FapiRequestMode.GetClientInput)));

            var data = new FapiData(SetId, new FapiScalarValue(7, 8));
            AssertEqualWithHash(data, new FapiData(new FapiId(1, 2, FapiRequestMode.SetClientInput), new FapiScalarValue(7, 8)));
            // ErrorCode takes no part in data equality or its hash, whereas the value's bit width
            // does.
            AssertEqualWithHash(data, new FapiData(SetId, new FapiScalarValue(7, 8)) {ErrorCode = 3});
            Assert.False(data.Equals(new FapiData(SetId, new FapiScalarValue(7, 16))));
            // Scalar and vector values stay distinct even with the same contents, and both
            // directions are checked to keep the relation symmetric.
            Assert.False(new FapiScalarValue(0, 8).Equals(new FapiVectorValue(new uint[] {0}, 8)));
            Assert.False(new FapiVectorValue(new uint[] {0}, 8).Equals(new FapiScalarValue(0, 8)));

            var a = new FapiCommandDataDescription(1, 8);
            var b = new FapiCommandDataDescription(2, 8);
            AssertEqualWithHash(new FapiCommandParameters(new[] {a, b}), new FapiCommandParameters(new[] {new FapiCommandDataDescription(1, 8), b}));
            // Command parameters compare as ordered sequences, so swapping two descriptions breaks
            // equality.
            Assert.False(new FapiCommandParameters(new[] {a, b}).Equals(new FapiCommandParameters(new[] {b, a})));

            var other = new FapiData(SetId, new FapiScalarValue(9, 8));
            var dataSet = new FapiDataSet(new List<FapiData> {data, other}, Workmode.Lock, 1);
            AssertEqualWithHash(dataSet, new FapiDataSet(new List<FapiData> {data, other}, Workmode.Lock, 1));
            // Data sets compare their data in order together with the working mode.
            Assert.False(dataSet.Equals(new FapiDataSet(new List<FapiData> {other, data}, Workmode.Lock, 1)));
            Assert.False(dataSet.Equals(new FapiDataSet(new List<FapiData> {data, other}, Workmode.UnLock, 1)));

            var descriptor = new FapiServiceDescriptor(1, 0, 5);
            AssertEqualWithHash(descriptor, new FapiServiceDescriptor(1, 0, 5));
            Assert.False(descriptor.Equals(new FapiServiceDescriptor(1, 1, 5)));
            var second = new FapiServiceDescriptor(2, 0, 6);
            var dto = new FapiServiceDto(0, new[] {descriptor, second});
            // Service lists compare element by element in order, together with the leading number.
            AssertEqualWithHash(dto, new FapiServiceDto(0, new[] {new FapiServiceDescriptor(1, 0, 5), second}));
            Assert.False(dto.Equals(new FapiServiceDto(0, new[] {second, descriptor})));
            Assert.False(dto.Equals(new FapiServiceDto(1, new[] {descriptor, second})));
        }

        [Fact]
        public void ProgramSlots_MapToDeviceCodes()
        {
            var slots = new[]
            {
                ProgramSlot.Slot1, ProgramSlot.Slot2, ProgramSlot.Slot3, ProgramSlot.Slot4,
                ProgramSlot.Slot5, ProgramSlot.Slot6, ProgramSlot.Independent
            };
            // Slot1 to Slot6 map to 0 to 5 and Independent maps to 0x0F. A value of 6 has no
            // mapping and throws.
            Assert.Equal(new uint[] {0, 1, 2, 3, 4, 5, 0x0F}, slots.Select(s => s.ToBinaryRepresentation()));
            Assert.Throws<ArgumentOutOfRangeException>(() => ((ProgramSlot) 6).ToBinaryRepresentation());
        }

        [Fact]
        public void ProtocolFunctionRequests_ShareOneIdentity()
        {
            var request = new FapiRequestData(new byte[] {1}, new byte[] {2});
            var authentication = new FapiAuthenticationRequestData(AuthenticationMode.Invalidate, new byte[] {3}, new byte[] {4})
            {
                EphemeralKey = new byte[] {9}
            };

            // Both request kinds report the same identity with no service or identifier, which
            // classifies them as protocol functions by mode.
            var protocolFunction = new FapiId(null, null, FapiRequestMode.ProtocolFunction);
            Assert.Equal(protocolFunction, request.Identity);
            Assert.Equal(protocolFunction, authentication.Identity);
            Assert.True(authentication.IsProtocolFunction());
            // The first byte array becomes the request stream and the second becomes the answer
            // stream.
            Assert.Equal(new byte[] {1}, request.RequestStream);
            Assert.Equal(new byte[] {4}, authentication.AnswerStream);
            Assert.Equal(AuthenticationMode.Invalidate, authentication.Mode);
        }

        [Fact]
        public void ProtocolFunctionRequests_WithoutValue_CompareEqual()
        {
            var first = new FapiRequestData(new byte[] {1}, new byte[] {2});
            var second = new FapiRequestData(new byte[] {1}, new byte[] {2});

            // Two requests built from equal but separate arrays compare equal, as do two
            // authentication requests with null streams.
            Assert.True(first.Equals(second));
            Assert.True(new FapiAuthenticationRequestData(AuthenticationMode.Generate, null, null)
                .Equals(new FapiAuthenticationRequestData(AuthenticationMode.Generate, null, null)));
            // Sharing an identity is not enough: request data and a plain FapiData with a zero
            // scalar differ in both directions.
            Assert.False(first.Equals(new FapiData(first.Identity, new FapiScalarValue(0, 0))));
            Assert.False(new FapiData(first.Identity, new FapiScalarValue(0, 0)).Equals(first));
            // Swapping first and second keeps the sets equal only because those two items equal
            // each other, so this does not show that order is ignored.
            Assert.Equal(
                new FapiDataSet(new List<FapiRequestData> {first, second}, Workmode.None, 0),
                new FapiDataSet(new List<FapiRequestData> {second, first}, Workmode.None, 0));
        }
    }
}
