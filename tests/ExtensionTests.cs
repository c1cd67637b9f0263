/*
 * Checks the helper extensions for appending text-box lines, turning bytes into a string,
 * dictionary lookups and timestamps.
 */
namespace melvonia.record.tests
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Xunit;

    public class ExtensionTests
    {
        [Fact]
        public void AppendLineJoinsLinesAndSkipsEmptyOnes()
        {
            using (var box = new TextBox { Multiline = true })
            {
                // Null and empty lines add nothing, and lines are joined by CRLF with no trailing
                // break.
                box.AppendLine(null);
                box.AppendLine("第一行");
                box.AppendLine(string.Empty);
                box.AppendLine("第二行");
                Assert.Equal("第一行\r\n第二行", box.Text);
            }
        }

        [Fact]
        public void ConvertToStringDropsTrailingNuls()
        {
            // The zero bytes padding the end of the buffer are left out of the string.
            Assert.Equal("192.168.0.1", new byte[] { 49, 57, 50, 46, 49, 54, 56, 46, 48, 46, 49, 0, 0 }.ConvertToString());
        }

        [Fact]
        public void DictionaryHelpers()
        {
            var map = new Dictionary<string, int> { ["a"] = 1 };

            // Replace returns the old value and stores the new one.
            Assert.Equal(1, map.Replace("a", 2));
            Assert.Equal(2, map["a"]);
            // Get returns an existing value untouched, but for a missing key it also stores the
            // default, so Exist becomes true afterwards.
            Assert.Equal(2, map.Get("a", 5));
            Assert.False(map.Exist("b"));
            Assert.Equal(5, map.Get("b", 5));
            Assert.True(map.Exist("b"));
            Assert.Equal(5, map["b"]);
        }

        [Fact]
        public void ToTimestampCountsMillisecondsFrom1970()
        {
            // One day is 86,400,000 ms, so one day and one millisecond past the epoch gives
            // 86400001.
            Assert.Equal(86400001d, new DateTime(1970, 1, 2, 0, 0, 0, 1).ToTimestamp());
        }
    }
}
