/*
 * Tests for bit-field packing in a 32-bit stream element. They cover single bits, unsigned and
 * signed fixed-point fields given as bit count then start position, the mask helpers, and
 * rejection of values or positions that do not fit.
 */
using System;
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;
using Xunit;

namespace FapiFramework.Contracts.Tests
{
    public class RequestStreamElementTests
    {
        [Fact]
        public void StreamElement_PacksBitFields()
        {
            var element = new RequestStreamElement32(0);
            element.SetBit(31);
            element.SetBit(0);
            element.ClearBit(0);
            Assert.True(element.IsBitSet(31));
            Assert.False(element.IsBitSet(0));

            element.SetValue(4, 4, 0xAul);
            element.SetValue(8, 8, 4, true, -1.5);
            element.SetValue(4, 16, 2, false, 2.75);
            // Bit 31 gives 0x80000000, and 0xA at bit 4 gives 0xA0. With 4 fraction bits, -1.5 is
            // -24, or 0xE8 at bit 8. With 2 fraction bits, 2.75 is 11, or 0xB at bit 16. Together
            // they make 0x800BE8A0.
            Assert.Equal(0x800BE8A0u, element.Value);
            Assert.Equal(0xAul, element.GetValue(4, 4));
            Assert.Equal(-1.5, element.GetValue(8, 8, 4, true));
            Assert.Equal(2.75, element.GetValue(4, 16, 2, false));
            // The stream lists bytes lowest first.
            Assert.Equal(new byte[] {0xA0, 0xE8, 0x0B, 0x80}, element.ToStream());

            Assert.Equal(0xFFul, RequestStreamElementBase.BitCountToMask(8));
            Assert.Equal(ulong.MaxValue, RequestStreamElementBase.BitCountToMask(64));
            Assert.Equal(4u, RequestStreamElementBase.SetBitCount(0xF0));
            Assert.Equal(3u, RequestStreamElementBase.StartingBitPosition(0x08));
            // Four bits starting at bit 2 cover binary 111100, which is 0x3C.
            Assert.Equal(0x3Cul, element.MakeMask(4, 2));
        }

        [Fact]
        public void StreamElement_RejectsValuesOutsideTheirField()
        {
            var element = new RequestStreamElement32(0);
            Assert.Throws<ArgumentOutOfRangeException>(() => element.SetBit(32));
            Assert.Throws<ArgumentOutOfRangeException>(() => element.IsBitSet(-1));
            // Four bits starting at bit 29 would reach bit 32, past the end of the element.
            Assert.Throws<ArgumentException>(() => element.MakeMask(4, 29));
            Assert.Throws<ArgumentException>(() => element.SetValue(4, 0, 16ul));
            Assert.Throws<ArgumentException>(() => element.SetValue(4, 30, 1ul));
            // Unsigned 8 bits hold 0 to 255, so 256 and -1 are rejected.
            Assert.Throws<ArgumentException>(() => element.SetValue(8, 0, 0, false, 256.0));
            Assert.Throws<ArgumentException>(() => element.SetValue(8, 0, 0, false, -1.0));
            // A signed 4-bit field holds -8 to 7 and a signed 8-bit field holds -128 to 127, so
            // -16, -200 and 200 are rejected.
            Assert.Throws<ArgumentException>(() => element.SetValue(4, 0, 0, true, -16.0));
            Assert.Throws<ArgumentException>(() => element.SetValue(8, 0, 0, true, -200.0));
            Assert.Throws<ArgumentException>(() => element.SetValue(8, 0, 0, true, 200.0));
            // Every rejected call left the value at zero, so validation runs before any bits
            // change.
            Assert.Equal(0u, element.Value);
        }
    }
}
