using Xunit;

namespace LanraDex.Tests
{
    public class FlowRecordTests
    {
        [Fact]
        public void RecordGoesToHexAndBack()
        {
            var record = new TestFlowNode.Sample { On = true, Count = 0x12345678, Name = "abc" };

            // bool "0100", uint little-endian, string padded with spaces to 5 chars and one pad byte.
            string hex = record.ToHex();
            Assert.Equal("0100" + "78563412" + "6162632020" + "00", hex);

            var back = new TestFlowNode.Sample();
            Assert.True(back.FromHex(hex));
            Assert.True(back.On);
            Assert.Equal(0x12345678u, back.Count);
            Assert.Equal("abc", back.Name);
        }
    }
}
