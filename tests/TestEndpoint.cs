/*
 * Serves a test's web application endpoints with HttpListener on a background task. The
 * constructor picks the port, fixes the parameters JSON and starts answering; tests then read
 * Posts or PostsTo, and Dispose stops the listener. The assembly attribute turns off parallel test
 * runs.
 */
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Newtonsoft.Json;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Lorberen.DeviceManager.Tests;

/// <summary>
/// The web application's endpoints on a free localhost port: answers the action's parameters at /action, records every POST, fails the posts to FailingPath
/// </summary>
internal sealed class TestEndpoint : IDisposable
{
    private readonly HttpListener listener = new HttpListener();
    public string Url { get; }
    public ConcurrentQueue<(string Path, string Body)> Posts { get; } = new ConcurrentQueue<(string Path, string Body)>();
    public string? FailingPath { get; set; }

    public TestEndpoint(string deviceActionType, string patientID, string minimumVersion = "1.0")
    {
        // Binding port 0 lets the operating system pick a free port, which is released before
        // HttpListener takes it.
        var tcpListener = new TcpListener(IPAddress.Loopback, 0);
        tcpListener.Start();
        this.Url = "http://localhost:" + ((IPEndPoint)tcpListener.LocalEndpoint).Port + "/";
        tcpListener.Stop();
        string parameters = JsonConvert.SerializeObject(new
        {
            ActionParameters = new { DeviceActionType = deviceActionType, PatientID = patientID },
            ActivityEndpoint = this.Url + "activity",
            ActivityTimeoutSecond = 1,
            MinimumVersion = minimumVersion,
            ResultEndpoint = this.Url + "result",
            ErrorEndpoint = this.Url + "error"
        });
        this.listener.Prefixes.Add(this.Url);
        this.listener.Start();
        Task.Run(() =>
        {
            // GetContext blocks until a request arrives; once Dispose closes the listener the loop
            // ends.
            while (this.listener.IsListening)
            {
                var context = this.listener.GetContext();
                // Trimming slashes turns /action into action, the form FailingPath and PostsTo
                // compare against.
                string path = context.Request.Url.AbsolutePath.Trim('/');
                this.Posts.Enqueue((path, new StreamReader(context.Request.InputStream).ReadToEnd()));
                // The request is already recorded, so a post answered with HTTP 500 still shows in
                // Posts.
                context.Response.StatusCode = (int)(path == this.FailingPath ? HttpStatusCode.InternalServerError : HttpStatusCode.OK);
                byte[] answer = Encoding.UTF8.GetBytes(path == "action" ? parameters : "");
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();
            }
        });
    }

    /// <summary>
    /// Bodies come back in arrival order.
    /// </summary>
    public string[] PostsTo(string path) => this.Posts.Where(p => p.Path == path).Select(p => p.Body).ToArray();

    public void Dispose() => this.listener.Close();
}
