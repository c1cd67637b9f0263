/*
 * Runs the update check against a local HttpListener on the configured UpdateUrl and checks three
 * things: the result, the paths requested, and what lands in UpdateFile.zip. For a newer version,
 * verno.txt is read and then update_<version>.zip is fetched. The assembly's own version stops
 * after verno.txt, and no server at all gives false.
 */
namespace melvonia.record.tests
{
    using System.Collections.Generic;
    using System.Configuration;
    using System.Diagnostics;
    using System.IO;
    using System.Net;
    using System.Text;
    using System.Threading.Tasks;
    using Xunit;

    public class UpdateCheckTests
    {
        /// <summary>
        /// This is read from the tested assembly, so the same-version case matches whatever version
        /// the build stamps.
        /// </summary>
        private static readonly string CurrentVersion =
            FileVersionInfo.GetVersionInfo(typeof(UpdateCheck).Assembly.Location).FileVersion;

        // Serves the given files on the tests' UpdateUrl while the check runs, and records what was asked.
        private static async Task<bool> CheckAgainst(IDictionary<string, byte[]> files, IList<string> asked)
        {
            // Deletes any archive left by an earlier run, so the existence and content checks only
            // see this run's download.
            File.Delete("UpdateFile.zip");
            var listener = new HttpListener();
            listener.Prefixes.Add(ConfigurationManager.AppSettings["UpdateUrl"]);
            listener.Start();
            // Serves requests on its own task while the check is awaited below, and keeps going
            // until Stop makes IsListening false.
            _ = Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    var context = await listener.GetContextAsync();
                    // The request path without its leading slash is the key in files, so
                    // /verno.txt looks up verno.txt.
                    string name = context.Request.Url.AbsolutePath.TrimStart('/');
                    asked.Add(name);
                    if (files.TryGetValue(name, out byte[] body))
                    {
                        context.Response.OutputStream.Write(body, 0, body.Length);
                    }
                    else
                    {
                        // Names that are not served get a 404 instead of an empty 200 body.
                        context.Response.StatusCode = 404;
                    }

                    context.Response.Close();
                }
            });
            try
            {
                return await UpdateCheck.IsNeedUpdateAsync();
            }
            finally
            {
                // Stopping in finally frees the prefix for the next test even if the check throws.
                listener.Stop();
            }
        }

        // Versions compare by number: 01.00.00.01 is newer than 1.0.0.0, though it sorts lower as text.
        [Theory]
        [InlineData("9.9.9.9")]
        [InlineData("01.00.00.01")]
        public async Task NewerVersionIsDownloaded(string version)
        {
            var zip = new byte[] { 0x50, 0x4b, 5, 6, 0, 0, 1, 2 };
            var asked = new List<string>();
            var files = new Dictionary<string, byte[]>
            {
                ["verno.txt"] = Encoding.ASCII.GetBytes(version + "\r\n"),
                ["update_" + version + ".zip"] = zip
            };

            Assert.True(await CheckAgainst(files, asked));
            Assert.Equal(new[] { "verno.txt", "update_" + version + ".zip" }, asked);
            // The saved file must hold exactly the served bytes.
            Assert.Equal(zip, File.ReadAllBytes("UpdateFile.zip"));
        }

        [Fact]
        public async Task SameVersionDownloadsNothing()
        {
            var asked = new List<string>();
            var files = new Dictionary<string, byte[]> { ["verno.txt"] = Encoding.ASCII.GetBytes(CurrentVersion) };

            Assert.False(await CheckAgainst(files, asked));
            Assert.Equal(new[] { "verno.txt" }, asked);
            Assert.False(File.Exists("UpdateFile.zip"));
        }

        [Fact]
        public async Task NoServerMeansNoUpdate()
        {
            // Nothing is listening on UpdateUrl here, so the check must return false rather than
            // throw.
            Assert.False(await UpdateCheck.IsNeedUpdateAsync());
        }
    }
}
