/*
 * Pairs a channel number with a dotted IPv4 address under a fresh Guid; IsValidate throws
 * ArgumentException for empty or malformed addresses.
 */
namespace melvonia.record
{
	using System;
	using System.Text.RegularExpressions;

	public class IPChannel
	{
        /// <summary>
        /// Four octets of 0 to 255, leading zeros allowed, e.g. 010.
        /// </summary>
        private const string IPPattern = @"^((25[0-5]|2[0-4]\d|[01]?\d?\d)\.){3}(25[0-5]|2[0-4]\d|[01]?\d?\d)$";

        public Guid ID { get; }

		public short Channel { get; set; }

		public string IP { get; set; }

		public IPChannel() => ID = Guid.NewGuid();

		public void IsValidate()
		{
			if (string.IsNullOrEmpty(IP))
			{
				throw new ArgumentException("IP地址不可为空");
			}

			if (!Regex.IsMatch(IP, IPPattern))
			{
				throw new ArgumentException("IP地址格式不正确");
			}
		}
	}
}
