/*
 * Checks for and fetches a newer release. IsNeedUpdateAsync reads a version string from the
 * configured update URL and compares it with the running assembly's file version. When the remote
 * version is newer, it downloads the matching zip into the working directory. GetDownloadFiles
 * separately parses a local AutoUpdater.xml manifest into an UpdateInfo.
 */
namespace melvonia.record
{
	using System;
	using System.Collections.Generic;
	using System.Configuration;
	using System.Diagnostics;
	using System.Xml;
	using System.IO;
	using System.Net;
	using System.Reflection;
	using System.Threading.Tasks;

	internal class UpdateCheck
	{
		/// <summary>
		/// Rebuilt from the UpdateUrl app setting on each access; relative names resolve against
		/// it, so without a trailing slash its last segment is replaced.
		/// </summary>
		private static Uri UpdateUrl => new Uri(ConfigurationManager.AppSettings["UpdateUrl"]);

        private class UpdateInfo
		{
			public string Url { get; internal set; }

			public int TotalSize { get; internal set; }

			public int MainSize { get; internal set; }

			public string Info { get; internal set; }

			public IList<string> Files { get; } = new List<string>();
        }

		public static async Task<bool> IsNeedUpdateAsync()
		{
			using (var client = new WebClient())
			{
				try
				{
					// 检测版本
					string version = (await client.DownloadStringTaskAsync(new Uri(UpdateUrl, "verno.txt"))).Trim();

					// 本机程序版本
					if (new Version(GetCurrentVersion()).CompareTo(new Version(version)) >= 0)
                    {
                        return false;
                    }

					Trace.TraceInformation("有新版本，下载更新中");
                    string updateFileName = string.Format("update_{0}.zip", version);
                    string zipFile = "UpdateFile.zip";

                    // 如果更新文件存在，则先删除
                    if (File.Exists(zipFile))
					{
						// A leftover archive from an earlier run is removed before downloading.
						File.Delete(zipFile);
					}

					// 下载更新文件
					await client.DownloadFileTaskAsync(new Uri(UpdateUrl, updateFileName), zipFile);

                    // True only once the archive has been fully written to UpdateFile.zip.
                    return true;
				}
				catch (Exception)
				{
					// Any failure, such as an unparsable version string or a network error, is
					// reported as no update.
					return false;
				}
			}
        }

		private UpdateInfo GetDownloadFiles(string dir)
		{
			// 读取Xml文件
			var file = Path.Combine(dir, "AutoUpdater.xml");
			if (!File.Exists(file))
			{
				// If the folder has no manifest, the result is null rather than an empty
				// UpdateInfo.
				return null;
			}

			using (var reader = new XmlTextReader(new FileStream(file, FileMode.Open, FileAccess.Read)))
			{
				// With no resolver, external entities and DTDs are not fetched while parsing.
				reader.XmlResolver = null;
				UpdateInfo updateInfo = new UpdateInfo();
                // 读取各个字段
                while (reader.Read())
				{
					if (reader.Name.Equals("URLAddress"))
                    {
                        updateInfo.Url = reader.GetAttribute("URL");
                    }
                    else if (reader.Name.Equals("FileSize"))
                    {
                        // int.Parse throws if the Size attribute is absent or not an integer.
                        updateInfo.TotalSize = int.Parse(reader.GetAttribute("Size"));
                    }
                    else if (reader.Name.Equals("MainFileSize"))
                    {
                        updateInfo.MainSize = int.Parse(reader.GetAttribute("Size"));
                    }
                    else if (reader.Name.Equals("Info"))
                    {
                        // ReadInnerXml returns raw markup, so CDATA delimiters are removed by text
                        // replacement.
                        updateInfo.Info = reader.ReadInnerXml().Replace("<![CDATA[", "").Replace("]]>", "");
                    }
                    else if (reader.Name.Equals("UpdateFile"))
                    {
                        updateInfo.Files.Add(reader.GetAttribute("FileName"));
                    }
                }

                return updateInfo;
			}
		}

		private static string GetCurrentVersion()
		{
			var info = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
			return info.FileVersion;
		}
	}
}
