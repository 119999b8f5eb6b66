using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Tests
{
    /// <summary>An HTTP server on this machine's loopback that serves files from a dictionary; other paths answer 404.</summary>
    sealed class LocalHttpServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();
        public readonly ConcurrentQueue<string> Requests = new ConcurrentQueue<string>();
        /// <summary>Called before a file is sent; it may hold the answer back.</summary>
        public Action<string> BeforeAnswer = path => { };
        public string Url { get; private set; }

        public LocalHttpServer()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://localhost:" + port + "/";
            listener.Prefixes.Add(Url);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        void Answer(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath.TrimStart('/');
            Requests.Enqueue(path);
            byte[] body;
            try
            {
                if (!Files.TryGetValue(path, out body))
                {
                    context.Response.StatusCode = 404;
                    return;
                }
                BeforeAnswer(path);
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
            }
            catch (Exception) { }
            finally
            {
                try { context.Response.Close(); } catch (Exception) { }
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
