/*
 * Holds a user name, password and token as settable strings.
 */
namespace melvonia.record
{
	internal class ConfigItem
	{
		public string user { get; set; }

		public string password { get; set; }

		public string token { get; set; }
	}
}
