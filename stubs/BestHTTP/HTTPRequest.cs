// Stand-in for BestHTTP (not on any package registry): a real HTTP GET over System.Net.Http with the
// request's connect and processing timeouts; the callback runs on the main thread, on a later frame.
// Setting: the environment variable BESTHTTP_SERVER (a base URL on this machine, e.g. http://127.0.0.1:8080)
// sends every request there with the original host as the first path segment, so
// https://www.adserver.example/ads/?p=1 goes to http://127.0.0.1:8080/www.adserver.example/ads/?p=1.
// Unset, requests go where the code says.
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace BestHTTP
{
    public enum HTTPRequestStates { Initial, Queued, Processing, Finished, Error, Aborted, ConnectionTimedOut, TimedOut }

    public class HTTPResponse
    {
        public int StatusCode { get; internal set; }
        public byte[] Data { get; internal set; }
        public string DataAsText => Data == null ? null : System.Text.Encoding.UTF8.GetString(Data);
        public bool IsSuccess => StatusCode >= 200 && StatusCode < 300;
    }

    public class HTTPRequest
    {
        readonly Action<HTTPRequest, HTTPResponse> callback;
        public Uri Uri { get; }
        public HTTPRequestStates State { get; private set; } = HTTPRequestStates.Initial;
        public Exception Exception { get; private set; }
        public bool DisableCache;
        public bool EnableTimoutForStreaming;
        public TimeSpan Timeout = TimeSpan.FromSeconds(60);
        public TimeSpan ConnectTimeout = TimeSpan.FromSeconds(20);

        public HTTPRequest(Uri uri, Action<HTTPRequest, HTTPResponse> callback)
        {
            Uri = uri;
            this.callback = callback;
        }

        public HTTPRequest Send()
        {
            State = HTTPRequestStates.Queued;
            string server = Environment.GetEnvironmentVariable("BESTHTTP_SERVER");
            var target = string.IsNullOrEmpty(server) ? Uri : new Uri(server.TrimEnd('/') + "/" + Uri.Host + Uri.PathAndQuery);
            Task.Run(() => Fetch(target));
            return this;
        }

        async Task Fetch(Uri target)
        {
            HTTPResponse response = null;
            HTTPRequestStates state;
            using (var handler = new SocketsHttpHandler { ConnectTimeout = ConnectTimeout, UseProxy = false })
            using (var client = new HttpClient(handler) { Timeout = System.Threading.Timeout.InfiniteTimeSpan })
            using (var cts = new CancellationTokenSource(Timeout))
            {
                try
                {
                    State = HTTPRequestStates.Processing;
                    var reply = await client.GetAsync(target, cts.Token);
                    response = new HTTPResponse { StatusCode = (int)reply.StatusCode, Data = await reply.Content.ReadAsByteArrayAsync(cts.Token) };
                    state = HTTPRequestStates.Finished;
                }
                catch (OperationCanceledException) when (cts.IsCancellationRequested) { state = HTTPRequestStates.TimedOut; }
                catch (OperationCanceledException ex) { Exception = ex; state = HTTPRequestStates.ConnectionTimedOut; }
                catch (Exception ex) { Exception = ex; state = HTTPRequestStates.Error; }
            }
            Engine.Later(() =>
            {
                State = state;
                callback?.Invoke(this, response);
            });
        }
    }
}
