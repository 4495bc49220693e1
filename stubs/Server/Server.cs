// Stand-in for the game's servers (song CDN, remote config, promo images, screenshot upload/remove, asset bundle), serving its own folder on 127.0.0.1.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

/// <summary>
/// Usage: mono Server.exe [port] [folder]. GET maps the URL path into the folder whatever the host
/// (a request through a proxy, with the full URL, works too). POST .../imagesave.php keeps the
/// posted file in .../uploads/; GET .../imageremove.php?idd=X deletes uploads/X.png.
/// </summary>
public static class ServerMain
{
    static readonly Encoding Latin1 = Encoding.GetEncoding("ISO-8859-1");

    static int Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8089;
        string folder = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "www");
        TcpListener listener = Start(port, folder);
        Console.WriteLine("Serving " + Path.GetFullPath(folder) + " on http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/");
        var stop = new ManualResetEvent(false);
        Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
        stop.WaitOne();
        listener.Stop();
        Console.WriteLine("Stopped.");
        return 0;
    }

    /// <summary>Listens on 127.0.0.1:port (0 = any free port, read it from LocalEndpoint) and
    /// serves folder on a background thread until the listener is stopped.</summary>
    public static TcpListener Start(int port, string folder)
    {
        string root = Path.GetFullPath(folder);
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        var loop = new Thread(() =>
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                // A thread of its own: a song sent at a slow pace holds no pool thread that the client needs.
                new Thread(() => Handle(client, root)) { IsBackground = true }.Start();
            }
        });
        loop.IsBackground = true;
        loop.Start();
        return listener;
    }

    static void Handle(TcpClient client, string root)
    {
        using (client)
        {
            try
            {
                NetworkStream stream = client.GetStream();
                string[] head = ReadHead(stream).Split(new[] { "\r\n" }, StringSplitOptions.None);
                string[] line = head[0].Split(' ');
                if (line.Length < 2)
                    return; // a bare connect, e.g. a reachability check
                string method = line[0], target = line[1];
                string contentType = Header(head, "Content-Type");
                int length = int.Parse(Header(head, "Content-Length") ?? "0");
                if ((Header(head, "Expect") ?? "").ToLowerInvariant() == "100-continue")
                    Write(stream, Latin1.GetBytes("HTTP/1.1 100 Continue\r\n\r\n"));
                byte[] body = new byte[length];
                for (int read = 0; read < length; )
                {
                    int n = stream.Read(body, read, length - read);
                    if (n <= 0) break;
                    read += n;
                }

                // A proxy request carries the full URL; only its path counts.
                if (target.StartsWith("http://") || target.StartsWith("https://"))
                    target = new Uri(target).PathAndQuery;
                string query = target.Contains("?") ? target.Substring(target.IndexOf('?') + 1) : "";
                string path = Uri.UnescapeDataString(target.Split('?')[0]);
                string file = Path.GetFullPath(Path.Combine(root, path.TrimStart('/')));
                int status = 404;
                byte[] answer = Encoding.UTF8.GetBytes("not found");
                if (file == root || file.StartsWith(root + Path.DirectorySeparatorChar))
                {
                    string uploads = Path.Combine(Path.GetDirectoryName(file), "uploads");
                    if (path.EndsWith("/imagesave.php") && method == "POST")
                    {
                        string name = SaveUpload(body, contentType, uploads);
                        if (name != null)
                        {
                            status = 200;
                            answer = Encoding.UTF8.GetBytes(Path.GetFileNameWithoutExtension(name));
                        }
                    }
                    else if (path.EndsWith("/imageremove.php"))
                    {
                        string id = Path.GetFileName(Uri.UnescapeDataString(query.StartsWith("idd=") ? query.Substring(4).Split('&')[0] : ""));
                        string shot = Path.Combine(uploads, id + ".png");
                        if (id.Length > 0 && File.Exists(shot))
                        {
                            File.Delete(shot);
                            status = 200;
                            answer = Encoding.UTF8.GetBytes("deleted " + id);
                        }
                    }
                    else if (File.Exists(file))
                    {
                        status = 200;
                        answer = File.ReadAllBytes(file);
                    }
                }
                Console.WriteLine(method + " " + line[1] + " " + status + " " + answer.Length);
                // A client that came through a proxy reads Proxy-Connection, not Connection: without
                // it, it would keep the closed connection for its next request.
                string reply = "HTTP/1.1 " + status + (status == 200 ? " OK" : " Not Found") + "\r\n"
                    + "Content-Type: " + TypeOf(status == 200 ? file : "") + "\r\n"
                    + "Content-Length: " + answer.Length + "\r\nConnection: close\r\nProxy-Connection: close\r\n\r\n";
                Write(stream, Latin1.GetBytes(reply));
                // A song goes out in 16 KiB pieces, ten a second, as over a mobile network, so
                // that its download is seen under way.
                bool song = status == 200 && file.EndsWith(".mp3");
                for (int at = 0; method != "HEAD" && at < answer.Length; at += 16384)
                {
                    stream.Write(answer, at, Math.Min(16384, answer.Length - at));
                    if (song)
                        Thread.Sleep(100);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("request failed: " + e.Message);
            }
        }
    }

    static string ReadHead(NetworkStream stream)
    {
        var head = new StringBuilder();
        while (!head.ToString().EndsWith("\r\n\r\n"))
        {
            int b = stream.ReadByte();
            if (b < 0) break;
            head.Append((char)b);
        }
        return head.ToString();
    }

    static string Header(string[] head, string name)
    {
        foreach (string h in head)
            if (h.StartsWith(name + ":", StringComparison.OrdinalIgnoreCase))
                return h.Substring(name.Length + 1).Trim();
        return null;
    }

    static void Write(NetworkStream stream, byte[] data)
    {
        stream.Write(data, 0, data.Length);
    }

    /// <summary>Keeps the multipart part named "file" under its own file name; returns that name.</summary>
    static string SaveUpload(byte[] body, string contentType, string uploads)
    {
        if (contentType == null || !contentType.Contains("boundary="))
            return null;
        string boundary = "--" + contentType.Substring(contentType.IndexOf("boundary=") + 9).Split(';')[0].Trim('"');
        string text = Latin1.GetString(body);
        foreach (string part in text.Split(new[] { boundary }, StringSplitOptions.None))
        {
            int split = part.IndexOf("\r\n\r\n");
            if (split < 0 || !part.Substring(0, split).Contains("name=\"file\""))
                continue;
            string partHead = part.Substring(0, split);
            int at = partHead.IndexOf("filename=\"");
            string name = at < 0 ? "upload" : Path.GetFileName(partHead.Substring(at + 10).Split('"')[0]);
            string data = part.Substring(split + 4);
            if (data.EndsWith("\r\n"))
                data = data.Substring(0, data.Length - 2);
            Directory.CreateDirectory(uploads);
            File.WriteAllBytes(Path.Combine(uploads, name), Latin1.GetBytes(data));
            return name;
        }
        return null;
    }

    static string TypeOf(string file)
    {
        switch (Path.GetExtension(file).ToLowerInvariant())
        {
            case ".xml": return "text/xml";
            case ".json": return "application/json";
            case ".mp3": return "audio/mpeg";
            case ".png": return "image/png";
            default: return "text/plain";
        }
    }
}
