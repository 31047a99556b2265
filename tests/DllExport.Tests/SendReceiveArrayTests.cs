/*
 * Checks that SendStructArray throws ArgumentOutOfRangeException for a first count of -1, with
 * empty arrays and a zero second count.
 */
using System;
using DllExport.Test;
using Xunit;

namespace DllExport.Tests
{
    public class SendReceiveArrayTests
    {
        [Fact]
        public void NegativeFirstCountThrows()
        {
            Assert.Throws<ArgumentOutOfRangeException>(() =>
                SendReceiveArray.SendStructArray(new SendReceiveArray.InternalStruct[0], -1, new SendReceiveArray.InternalStruct[0], 0));
        }
    }
}
