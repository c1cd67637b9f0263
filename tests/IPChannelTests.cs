/*
 * Checks that IsValidate throws ArgumentException with a set message for an empty or incomplete IP
 * and returns normally for a well-formed one.
 */
namespace melvonia.record.tests
{
    using System;
    using Xunit;

    public class IPChannelTests
    {
        [Theory]
        [InlineData("", "IP地址不可为空")]
        [InlineData("192.168.1", "IP地址格式不正确")]
        public void InvalidIPIsRefused(string ip, string message)
        {
            var channel = new IPChannel { Channel = 1, IP = ip };
            Assert.Equal(message, Assert.Throws<ArgumentException>(() => channel.IsValidate()).Message);
        }

        [Fact]
        public void WellFormedIPPasses()
        {
            // The test passes as long as no exception is thrown.
            new IPChannel { Channel = 1, IP = "127.0.0.1" }.IsValidate();
        }
    }
}
