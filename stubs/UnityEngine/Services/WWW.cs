// Stand-in for Unity's WWW, WWWForm and Ping: file:// read from disk; http(s) only to hosts mapped by GAME_HOSTS on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    // GAME_HOSTS "host=127.0.0.1:port,..." ("*" = any host) and GAME_NETWORK=none.
    static class HostMap
    {
        // "127.0.0.1:port" for a mapped host, else null (also when the network is off).
        internal static string Lookup(string host)
        {
            if (Application.internetReachability == NetworkReachability.NotReachable) return null;
            string any = null;
            foreach (string entry in (Environment.GetEnvironmentVariable("GAME_HOSTS") ?? "").Split(','))
            {
                int eq = entry.IndexOf('=');
                if (eq < 0) continue;
                string name = entry.Substring(0, eq).Trim(), target = entry.Substring(eq + 1).Trim();
                if (string.Equals(name, host, StringComparison.OrdinalIgnoreCase)) return target;
                if (name == "*") any = target;
            }
            return any;
        }
    }

    public class WWWForm
    {
        internal readonly MultipartFormDataContent content = new MultipartFormDataContent();

        // Names in quotes, as browsers and Unity send them.
        static string Quote(string s) => "\"" + s + "\"";

        public void AddField(string fieldName, string value)
        {
            content.Add(new StringContent(value ?? ""), Quote(fieldName));
        }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
        {
            var part = new ByteArrayContent(contents);
            part.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(mimeType);
            part.Headers.ContentDisposition = new System.Net.Http.Headers.ContentDispositionHeaderValue("form-data") { Name = Quote(fieldName), FileName = Quote(fileName) };
            content.Add(part);
        }
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false });

        readonly Task task;
        byte[] data;
        string failure;
        AudioClip clip;
        Texture2D image;

        public WWW(string url) : this(url, null) { }

        // Starts at once on a background thread; a form makes it a multipart POST.
        public WWW(string url, WWWForm form)
        {
            this.url = url;
            task = Task.Run(() =>
            {
                try { data = Fetch(url, form); }
                catch (Exception e) { failure = e.Message; }
            });
        }

        public string url { get; }
        public bool isDone => task.IsCompleted;
        public override bool keepWaiting => !isDone;

        // null on success, else the failure as Unity words it (e.g. "404 Not Found", "Cannot resolve destination host").
        public string error => isDone ? failure : null;
        public byte[] bytes => isDone && data != null ? data : new byte[0];
        public string text => Encoding.UTF8.GetString(bytes);

        public AudioClip audioClip => clip ?? (clip = AudioClip.FromMp3(bytes, Path.GetFileNameWithoutExtension(url.Split('?')[0])));

        /// <summary>
        /// All three arguments are ignored and the same clip as audioClip comes back, unlike Unity,
        /// where they choose the clip's 3D setting, streaming and audio format.
        /// </summary>
        public AudioClip GetAudioClip(bool threeD, bool stream, AudioType audioType) => audioClip;

        public Texture2D texture
        {
            get
            {
                if (image == null)
                {
                    image = new Texture2D(8, 8, TextureFormat.RGBA32, false);
                    image.LoadImage(bytes);
                }
                return image;
            }
        }

        public AssetBundle assetBundle => new AssetBundle(text);

        /// <summary>
        /// Only the bytes are dropped, so a request still running goes on and sets them again when
        /// it ends, unlike Unity, which aborts a download on Dispose.
        /// </summary>
        public void Dispose() { data = null; }

        static byte[] Fetch(string url, WWWForm form)
        {
            if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                string path = Uri.UnescapeDataString(url.Substring("file://".Length));
                if (!File.Exists(path)) throw new Exception("Couldn't open file " + path);
                return File.ReadAllBytes(path);
            }
            var uri = new Uri(url);
            if (uri.Scheme != "http" && uri.Scheme != "https") throw new Exception("Unsupported URL");
            string target = HostMap.Lookup(uri.Host);
            if (target == null) throw new Exception("Cannot resolve destination host");
            // An https URL goes out as plain http to the mapped address, and the request's host is
            // that address rather than the URL's host, unlike Unity, which connects to the named
            // host over TLS.
            var request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, "http://" + target + uri.PathAndQuery);
            if (form != null) request.Content = form.content;
            HttpResponseMessage response;
            try { response = client.SendAsync(request).Result; }
            catch (AggregateException) { throw new Exception("Cannot connect to destination host"); }
            using (response)
            {
                byte[] body = response.Content.ReadAsByteArrayAsync().Result;
                if (!response.IsSuccessStatusCode) throw new Exception((int)response.StatusCode + " " + response.ReasonPhrase);
                return body;
            }
        }
    }

    public sealed class Ping
    {
        volatile bool done;
        volatile int ms = -1;

        // Done when the port the address is mapped to accepts a TCP connection; never done otherwise.
        public Ping(string address)
        {
            string target = HostMap.Lookup(address);
            if (target == null) return;
            string[] hostPort = target.Split(':');
            Task.Run(() =>
            {
                try
                {
                    var clock = System.Diagnostics.Stopwatch.StartNew();
                    using (var tcp = new TcpClient())
                    {
                        tcp.Connect(hostPort[0], int.Parse(hostPort[1]));
                        ms = (int)clock.ElapsedMilliseconds;
                        done = true;
                    }
                }
                catch (SocketException) { }
            });
        }

        public bool isDone => done;

        // Milliseconds to connect, once done; -1 until then.
        public int time => ms;
    }
}
