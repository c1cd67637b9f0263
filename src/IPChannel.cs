namespace melvonia.record
{
	using System;
	using System.Text.RegularExpressions;

	public class IPChannel
	{
        private const string IPPattern = @"(\d{1,3}\.){3}\d{1,3}";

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
