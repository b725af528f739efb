// Stand-in for BestHTTP's core request types (HTTPRequest, HTTPResponse, HTTPRequestStates): a GET
// over .NET's HttpClient, with the connect and processing timeouts honoured and every failure
// reported through the request's State. As in BestHTTP, the callback runs on the main thread, from
// a coroutine of the "HTTP Update Delegator" object, which paces the frames to real time while a
// request is in flight.
using System;
using System.Collections;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace BestHTTP
{
    public enum HTTPRequestStates
    {
        Initial,
        Queued,
        Processing,
        Finished,
        Error,
        Aborted,
        ConnectionTimedOut,
        TimedOut
    }

    public sealed class HTTPResponse
    {
        public int StatusCode { get; private set; }
        public byte[] Data { get; private set; }
        public bool IsSuccess { get { return (StatusCode >= 200 && StatusCode < 300) || StatusCode == 304; } }
        public string DataAsText { get { return Data == null ? string.Empty : System.Text.Encoding.UTF8.GetString(Data); } }

        internal HTTPResponse(int statusCode, byte[] data)
        {
            StatusCode = statusCode;
            Data = data;
        }
    }

    public sealed class HTTPRequest
    {
        /// <summary>
        /// Not part of BestHTTP: when set (from EVLERA_HTTP_HOST, or by a test), the scheme, host and
        /// port of every request are replaced by this address, e.g. "http://127.0.0.1:8080".
        /// </summary>
        public static string HostOverride = Environment.GetEnvironmentVariable("EVLERA_HTTP_HOST");

        readonly OnRequestFinishedDelegate callback;

        public Uri Uri { get; private set; }
        public HTTPRequestStates State { get; private set; }
        public Exception Exception { get; private set; }
        public HTTPResponse Response { get; private set; }
        public bool DisableCache { get; set; }
        public bool EnableTimoutForStreaming { get; set; }
        public TimeSpan ConnectTimeout { get; set; }
        public TimeSpan Timeout { get; set; }

        public HTTPRequest(Uri uri, OnRequestFinishedDelegate callback)
        {
            Uri = uri;
            this.callback = callback;
            ConnectTimeout = TimeSpan.FromSeconds(20);
            Timeout = TimeSpan.FromSeconds(60);
        }

        public HTTPRequest Send()
        {
            State = HTTPRequestStates.Queued;
            var target = Uri;
            if (!string.IsNullOrEmpty(HostOverride))
                target = new Uri(new Uri(HostOverride), Uri.PathAndQuery);
            var task = Fetch(target);
            UpdateDelegator.Instance.StartCoroutine(Deliver(task));
            return this;
        }

        async Task Fetch(Uri target)
        {
            State = HTTPRequestStates.Processing;
            var handler = new SocketsHttpHandler { ConnectTimeout = ConnectTimeout, UseProxy = false };
            using (var client = new HttpClient(handler) { Timeout = System.Threading.Timeout.InfiniteTimeSpan })
            using (var cts = new CancellationTokenSource(Timeout))
            {
                try
                {
                    using (var resp = await client.GetAsync(target, cts.Token))
                    {
                        var data = await resp.Content.ReadAsByteArrayAsync(cts.Token);
                        Response = new HTTPResponse((int)resp.StatusCode, data);
                        State = HTTPRequestStates.Finished;
                    }
                }
                catch (OperationCanceledException e)
                {
                    // SocketsHttpHandler reports a connect timeout as a cancellation wrapping a TimeoutException.
                    State = cts.IsCancellationRequested ? HTTPRequestStates.TimedOut : HTTPRequestStates.ConnectionTimedOut;
                    Exception = e;
                }
                catch (Exception e)
                {
                    State = HTTPRequestStates.Error;
                    Exception = e;
                }
            }
        }

        IEnumerator Deliver(Task task)
        {
            // One frame of game time per frame of real time at most, so game time never outruns the request.
            while (!task.Wait(TimeSpan.FromSeconds(Time.deltaTime > 0 ? Time.deltaTime : 0.02f)))
                yield return null;
            if (callback != null)
                callback(this, Response);
        }

        /// <summary>The object whose coroutines hand finished requests to the main thread.</summary>
        sealed class UpdateDelegator : MonoBehaviour
        {
            static UpdateDelegator instance;

            internal static UpdateDelegator Instance
            {
                get
                {
                    if (instance == null)
                    {
                        var go = new GameObject("HTTP Update Delegator");
                        DontDestroyOnLoad(go);
                        instance = go.AddComponent<UpdateDelegator>();
                    }
                    return instance;
                }
            }
        }
    }
}
