// Stand-in for the game's web servers (update information, crash-log upload, the skin's web
// pages): a small HTTP server on 127.0.0.1 only. Programs reach it through http_proxy or an
// address given to them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer
{
    /// <summary>
    /// Answers GET / and GET /update.txt with the update information text, any other GET (the
    /// skin's cashier, help and account addresses) with a plain page that names the path, and
    /// keeps the body of every POST.
    /// </summary>
    public class HttpStandIn : IDisposable
    {
        private readonly TcpListener m_Listener;
        private readonly List<string> m_Posts = new List<string>();

        /// <summary>
        /// Starts listening on 127.0.0.1 at <paramref name="port"/> (0 picks a free port).
        /// </summary>
        /// <param name="port">The port.</param>
        /// <param name="updateText">The key=value text that GET answers with.</param>
        public HttpStandIn(int port, string updateText)
        {
            this.UpdateText = updateText;
            this.m_Listener = new TcpListener(IPAddress.Loopback, port);
            this.m_Listener.Start();
            new Thread(this.Accept) { IsBackground = true }.Start();
        }

        /// <summary>Gets the port it listens on.</summary>
        public int Port => ((IPEndPoint)this.m_Listener.LocalEndpoint).Port;

        /// <summary>Gets or sets the text that GET / and GET /update.txt answer with.</summary>
        public string UpdateText { get; set; }

        /// <summary>Raised with each POST's body.</summary>
        public event Action<string> Posted;

        /// <summary>Gets the bodies of the POSTs received so far.</summary>
        public string[] Posts
        {
            get
            {
                lock (this.m_Posts)
                {
                    return this.m_Posts.ToArray();
                }
            }
        }

        /// <summary>Stops listening.</summary>
        public void Dispose()
        {
            this.m_Listener.Stop();
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient client = this.m_Listener.AcceptTcpClient();
                    ThreadPool.QueueUserWorkItem(_ => this.Serve(client));
                }
            }
            catch (SocketException)
            {
                // stopped
            }
            catch (ObjectDisposedException)
            {
                // stopped
            }
        }

        private void Serve(TcpClient client)
        {
            try
            {
                Answer(client);
            }
            catch (IOException)
            {
                // the client went away mid-request
            }
            catch (SocketException)
            {
                // the client went away mid-request
            }
        }

        private void Answer(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                string requestLine = ReadLine(stream);
                int length = 0;
                string header;
                while (!string.IsNullOrEmpty(header = ReadLine(stream)))
                {
                    if (header.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                    {
                        length = int.Parse(header.Substring(15).Trim());
                    }
                }

                byte[] body = new byte[length];
                for (int read = 0; read < length;)
                {
                    int n = stream.Read(body, read, length - read);
                    if (n <= 0)
                    {
                        break;
                    }

                    read += n;
                }

                string answer = "OK";
                string type = "text/plain";
                if (requestLine.StartsWith("POST ", StringComparison.Ordinal))
                {
                    string text = Encoding.UTF8.GetString(body);
                    lock (this.m_Posts)
                    {
                        this.m_Posts.Add(text);
                    }

                    this.Posted?.Invoke(text);
                }
                else
                {
                    // The target is a path, or a whole address when the request came through http_proxy.
                    string[] parts = requestLine.Split(' ');
                    string path = parts.Length > 1 ? parts[1] : "/";
                    path = new Uri(new Uri("http://127.0.0.1/"), path).AbsolutePath;
                    if (path == "/" || path == "/update.txt")
                    {
                        answer = this.UpdateText ?? string.Empty;
                    }
                    else
                    {
                        string name = WebUtility.HtmlEncode(path);
                        answer = string.Format("<html><head><title>{0}</title></head><body><h1>{0}</h1><p>The stand-in's page for {0}.</p></body></html>", name);
                        type = "text/html";
                    }
                }

                byte[] content = Encoding.UTF8.GetBytes(answer);
                byte[] head = Encoding.ASCII.GetBytes(string.Format("HTTP/1.1 200 OK\r\nContent-Type: {1}\r\nContent-Length: {0}\r\nConnection: close\r\n\r\n", content.Length, type));
                stream.Write(head, 0, head.Length);
                stream.Write(content, 0, content.Length);
            }
        }

        private static string ReadLine(Stream stream)
        {
            var line = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) >= 0 && b != '\n')
            {
                if (b != '\r')
                {
                    line.Append((char)b);
                }
            }

            return line.ToString();
        }
    }
}
