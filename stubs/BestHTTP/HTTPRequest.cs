// Stand-in for BestHTTP (not on any package registry): a real HTTP GET over System.Net.Http with the
// request's connect and processing timeouts; the callback runs on the main thread, on a later frame.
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
            Task.Run(Fetch);
            return this;
        }

        async Task Fetch()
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
                    var reply = await client.GetAsync(Uri, cts.Token);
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
