/*
 * Checks SystemSettings loading and image caching against the loopback PadSettingsServer. xUnit
 * builds a new instance for each test, so each test gets its own server and a unique gameId.
 * Dispose restores the URL and deletes that game's cache folder. Most tests serve a settings JSON
 * plus three images. The cut-off test instead points the URL briefly at a raw socket that breaks
 * off the response partway through the body.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ClientPresentations;
using Xunit;

namespace Client.Tests
{
    public class PadSettingsTests : IDisposable
    {
        private readonly PadSettingsServer server = new PadSettingsServer();
        /// <summary>
        /// The GUID suffix keeps each test's cache folder and server paths apart from every other
        /// test's.
        /// </summary>
        private readonly string gameId = "padtest" + Guid.NewGuid().ToString("N");

        public void Dispose()
        {
            server.Dispose();
            // GetCacheDir makes the folder when asked for it, so this delete finds it even in
            // tests that never cached anything.
            Directory.Delete(PathManager.GetCacheDir(gameId), true);
        }

        private void ServeSettings(string secondImage)
        {
            // secondImage is spliced into the second parameter object, so passing "" leaves that
            // parameter with no image.
            string json = "{\"version\":\"2.0\",\"type\":\"pad\",\"DtoAValue\":\"100\",\"AtoDBorder\":\"50\",\"image\":\"all.png\","
                + "\"parameters\":[{\"name\":\"攻撃\",\"input\":\"11\",\"image\":\"a.png\"},{\"name\":\"防御\",\"input\":\"12\"" + secondImage + "}]}";
            // The JSON is served Shift_JIS-encoded, so reading the Japanese parameter name back
            // intact shows load decodes it that way.
            server.Files[gameId + "/" + gameId + "_1.0.0.0.json"] = Encoding.GetEncoding("Shift_JIS").GetBytes(json);
            server.Files[gameId + "/all.png"] = new byte[] { 1, 2, 3 };
            server.Files[gameId + "/a.png"] = new byte[] { 4, 5 };
            server.Files[gameId + "/b.png"] = new byte[] { 6 };
        }

        [Fact]
        public void Load_ParsesTheGamesSettings_AndCachesItsImages()
        {
            ServeSettings(",\"image\":\"b.png\"");

            // load both parses the settings and caches all.png and b.png, as the file reads below
            // show.
            SystemSettings settings = new SystemSettings().load(gameId);

            Assert.Equal("2.0", settings.version);
            Assert.Equal("50", settings.AtoDBorder);
            Assert.Equal("防御", settings.parameters[1].name);
            Assert.Equal("12", settings.parameters[1].input);
            string cache = PathManager.GetCacheDir(gameId);
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(cache + "/all.png"));
            Assert.Equal(new byte[] { 6 }, File.ReadAllBytes(cache + "/b.png"));
        }

        [Fact]
        public void Load_GivesNull_WhenAParameterNamesNoImage()
        {
            ServeSettings("");

            // With the second parameter lacking an image, load yields null rather than partial
            // settings.
            Assert.Null(new SystemSettings().load(gameId));
        }

        [Fact]
        public void CacheImage_RefusesANameThatLeavesTheCacheFolder()
        {
            // Requests staying empty shows the name is refused before any download is tried.
            Assert.False(new SystemSettings().cacheImage(gameId, "../escape.png"));
            Assert.Empty(server.Requests);
        }

        [Fact]
        public void CacheImage_FetchesAnImageOnlyOnce()
        {
            ServeSettings(",\"image\":\"b.png\"");

            Assert.True(new SystemSettings().cacheImage(gameId, "a.png"));
            // The second call is answered from the cache, so the server sees only one request.
            Assert.True(new SystemSettings().cacheImage(gameId, "a.png"));

            Assert.Equal(1, server.Requests[gameId + "/a.png"]);
        }

        [Fact]
        public void CacheImage_FetchesAgain_AfterAFailedDownload()
        {
            // Nothing is served yet, so the server's 404 surfaces as a WebException.
            Assert.Throws<System.Net.WebException>(() => new SystemSettings().cacheImage(gameId, "a.png"));
            server.Files[gameId + "/a.png"] = new byte[] { 7, 8, 9, 10 };

            // The failed attempt left nothing cached, so this call downloads again, making two
            // requests and writing the new bytes.
            Assert.True(new SystemSettings().cacheImage(gameId, "a.png"));

            Assert.Equal(2, server.Requests[gameId + "/a.png"]);
            Assert.Equal(new byte[] { 7, 8, 9, 10 }, File.ReadAllBytes(PathManager.GetCacheDir(gameId) + "/a.png"));
        }

        [Fact]
        public void CacheImage_FetchesAgain_AfterADownloadCutOffMidway()
        {
            // A server that promises 10 bytes, sends 4 and resets the connection.
            var cutter = new TcpListener(IPAddress.Loopback, 0);
            cutter.Start();
            var cut = Task.Run(() =>
            {
                using (Socket socket = cutter.AcceptSocket())
                {
                    socket.Receive(new byte[4096]);
                    // A Content-Length of 10 with only 4 body bytes leaves the client waiting for
                    // the rest.
                    socket.Send(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 10\r\n\r\n\u0001\u0002\u0003\u0004"));
                    // The pause gives the client time to read the partial body before the
                    // connection is reset.
                    Thread.Sleep(200);
                    // A zero linger timeout makes disposing the socket at the end of the using
                    // block reset the connection instead of closing it normally.
                    socket.LingerState = new LingerOption(true, 0);
                }
            });
            string url = ClientPresentations.Properties.Settings.Default.PadSettingsUrl;
            // Only the first attempt goes to the cutter, so the real server's count below sees
            // nothing but the retry.
            ClientPresentations.Properties.Settings.Default.PadSettingsUrl = "http://127.0.0.1:" + ((IPEndPoint)cutter.LocalEndpoint).Port + "/pad_settings/";

            Assert.ThrowsAny<Exception>(() => new SystemSettings().cacheImage(gameId, "a.png"));
            cut.Wait();
            cutter.Stop();
            ClientPresentations.Properties.Settings.Default.PadSettingsUrl = url;
            server.Files[gameId + "/a.png"] = new byte[] { 7, 8, 9, 10 };

            Assert.True(new SystemSettings().cacheImage(gameId, "a.png"));

            // One request on the real server, plus the new bytes on disk, show the truncated 4
            // bytes were not kept as a cached copy.
            Assert.Equal(1, server.Requests[gameId + "/a.png"]);
            Assert.Equal(new byte[] { 7, 8, 9, 10 }, File.ReadAllBytes(PathManager.GetCacheDir(gameId) + "/a.png"));
        }
    }
}
