/*
 * Checks that strings convert to bytes and back; with true the result is UTF-8, as the two bytes
 * for é show.
 */
using Xunit;

namespace App.Merge.Tests
{
    public class ExtendersTests
    {
        [Fact]
        public void StringRoundTripsThroughBytes()
        {
            Assert.Equal(new byte[] { 0xC3, 0xA9 }, "é".ToBytes(true));
            Assert.Equal("é", new byte[] { 0xC3, 0xA9 }.ByteToString(true));
            Assert.Equal("abc", "abc".ToBytes().ByteToString());
        }
    }
}
