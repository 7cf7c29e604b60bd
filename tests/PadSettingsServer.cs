/*
 * Runs a small HTTP server on a free loopback port, using a background thread. It answers each
 * request under /pad_settings/ from the Files map and counts every request, found or not, in
 * Requests. The constructor repoints the application's PadSettingsUrl at it, and Dispose restores
 * the earlier value and then stops listening.
 */
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Client.Tests
{
    /// <summary>
    /// Plays the pad-settings server on loopback: serves the files it is given by path, counts the
    /// requests for each, and answers 404 for anything else. Points PadSettingsUrl at itself.
    /// </summary>
    public sealed class PadSettingsServer : IDisposable
    {
        /// <summary>
        /// Keys are paths relative to the prefix, such as "game/a.png"; tests add entries while the
        /// serving thread reads them, which is why both maps are concurrent.
        /// </summary>
        public readonly ConcurrentDictionary<string, byte[]> Files = new ConcurrentDictionary<string, byte[]>();
        public readonly ConcurrentDictionary<string, int> Requests = new ConcurrentDictionary<string, int>();
        private readonly HttpListener listener = new HttpListener();
        /// <summary>
        /// Captured by the field initializer, before the constructor overwrites the setting, so
        /// Dispose can put the old URL back.
        /// </summary>
        private readonly string previousUrl = ClientPresentations.Properties.Settings.Default.PadSettingsUrl;

        public PadSettingsServer()
        {
            // Binding to port 0 lets the OS choose a free port; the probe is stopped so that
            // HttpListener can take that same port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string url = "http://127.0.0.1:" + port + "/pad_settings/";
            listener.Prefixes.Add(url);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
            ClientPresentations.Properties.Settings.Default.PadSettingsUrl = url;
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                // Closing the listener in Dispose makes GetContext throw, and returning then ends
                // this thread.
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                // Strips the prefix, so "/pad_settings/g/a.png" becomes "g/a.png", which is the
                // key form Files uses.
                string path = context.Request.Url.AbsolutePath.Substring("/pad_settings/".Length);
                // Counted before the lookup, so requests that end in 404 are counted as well.
                Requests.AddOrUpdate(path, 1, (key, count) => count + 1);
                byte[] body;
                if (Files.TryGetValue(path, out body))
                {
                    context.Response.OutputStream.Write(body, 0, body.Length);
                }
                else
                {
                    context.Response.StatusCode = 404;
                }
                // Closing completes the response, whether it carries a body or only the 404
                // status.
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            ClientPresentations.Properties.Settings.Default.PadSettingsUrl = previousUrl;
            listener.Close();
        }
    }
}
