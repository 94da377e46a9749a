/*
 * Serves canned HTTP answers on the loopback address and records each request. The constructor
 * picks a free port, starts the listener and leaves Serve looping on a background task; Dispose
 * closes the listener, which ends that loop.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

/// <summary>A small HTTP server on 127.0.0.1 for the tests: answers each path from Responses (404 otherwise)
/// and keeps every request's path, query and body.</summary>
public sealed class LocalServer : IDisposable
{
    private readonly HttpListener listener = new HttpListener();
    public readonly string Url;
    public readonly ConcurrentDictionary<string, byte[]> Responses = new ConcurrentDictionary<string, byte[]>();
    public readonly ConcurrentQueue<(string path, string query, string body)> Requests = new ConcurrentQueue<(string, string, string)>();

    public LocalServer()
    {
        // Binding to port 0 lets the system choose a free port, released again for the HTTP
        // listener to take.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Url = "http://127.0.0.1:" + port;
        listener.Prefixes.Add(Url + "/");
        listener.Start();
        Task.Run(Serve);
    }

    private async Task Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            // Closing the listener makes this wait throw, which ends the loop.
            try { context = await listener.GetContextAsync(); }
            catch (Exception) { return; }
            string body = new StreamReader(context.Request.InputStream).ReadToEnd();
            // The request is queued before the answer goes out, so a client that got its reply
            // finds it in Requests.
            Requests.Enqueue((context.Request.Url.AbsolutePath, context.Request.Url.Query, body));
            if (Responses.TryGetValue(context.Request.Url.AbsolutePath, out byte[] answer))
                context.Response.OutputStream.Write(answer, 0, answer.Length);
            else
                context.Response.StatusCode = 404;
            context.Response.Close();
        }
    }

    public void Dispose() => listener.Close();
}
