/*
 * Callback signatures for request life-cycle events: before headers are sent, before a
 * redirection, download and upload progress, header enumeration and completion. Also declares an
 * internal delegate that takes a recycled ConnectionBase and the internal RetryCauses enum.
 */
using System;
using System.Collections.Generic;

namespace BestHTTP
{
    internal delegate void HTTPConnectionRecycledDelegate(ConnectionBase conn);

    public delegate void OnBeforeHeaderSendDelegate(HTTPRequest req);

    public delegate bool OnBeforeRedirectionDelegate(HTTPRequest originalRequest, HTTPResponse response, Uri redirectUri);

    public delegate void OnDownloadProgressDelegate(HTTPRequest originalRequest, long downloaded, long downloadLength);

    public delegate void OnHeaderEnumerationDelegate(string header, List<string> values);

    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

    public delegate void OnUploadProgressDelegate(HTTPRequest originalRequest, long uploaded, long uploadLength);

    /// <summary>
    ///     Reasons why a request may be retried.
    /// </summary>
    internal enum RetryCauses
    {
        /// <summary>
        /// None has value 0, so it is the default of any RetryCauses field that is left unset.
        /// </summary>
        None,
        Reconnect,
        Authenticate,
        ProxyAuthenticate
    }
}
