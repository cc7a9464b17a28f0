using Torritix.Client.Framework.Common;
using Torritix.Client.Framework.Plugin.Communication.Interfaces;
using Torritix.Client.Framework.Security.Interfaces;
using Torritix.TrustedDevice.Common.Controller;
using System;
using System.Collections.Generic;
using RestSharp;
using System.Text;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    /// <summary>
    /// Both execute helpers require TResponseData to be a class with a public parameterless
    /// constructor. ResponseError and ErrorData hold the server's error details, kept apart from
    /// the typed response. The authorization token defaults to null, and zipPayload and useProxy
    /// default to false. ExecuteGet adds the Accept header unless addAcceptHeader is false. BaseUri
    /// and RemoteCertificateVerifier are settable, so they can change between calls on the same
    /// wrapper.
    /// </summary>
    public interface IRestServiceProviderWrapper
    {
        /// <summary>
        /// Base URL endpoint
        /// </summary>
        Uri BaseUri { get; set; }

        /// <summary>
        /// Expected certificate in the SSL server certificate
        /// </summary>
        ISslCertVerifier RemoteCertificateVerifier { get; set; }

        /// <summary>
        /// The REST client being wrapped - used internally.
        /// </summary>
        RestClient RestClient { get; }

        /// <summary>
        /// Server Response Error
        /// </summary>
        IServerResponse ResponseError { get; }

        /// <summary>
        /// Server Response error data dictionary
        /// </summary>
        Dictionary<string, object> ErrorData { get; }

        /// <summary>
        /// Helper method for handling all the boilerplate that is present in a REST Get API request
        /// </summary>
        /// <param name="request">The pre-configured request</param>
        /// <param name="authorizationToken">A token to send as the authorization header</param>
        /// <param name="addAcceptHeader">set Accept header only when true.</param>
        /// <returns>Device Registration error code or otherwise Null if successful</returns>
        TResponseData ExecuteGet<TResponseData>(RestRequest request, string authorizationToken = null,
            bool addAcceptHeader = true)
            where TResponseData : class, new();

        /// <summary>
        /// Helper method for handling all the boilerplate that is present in a REST Post API request
        /// </summary>
        /// <typeparam name="TResponseData">Data expected in response content</typeparam>
        /// <typeparam name="TRequestData">Data to send</typeparam>
        /// <param name="request">The pre-configured request</param>
        /// <param name="bodyObject">The body of the request (if any)</param>
        /// <param name="authorizationToken">A token to send as the authorization header</param>
        /// <param name="serializeToJson">indicate whether the request should be serialzed with JSON format,
        ///                               otherwise request will be sent as it is.</param>
        /// <param name="zipPayload">Conditionally gzip payload. Will add Content-Encoding: gzip </param>
        /// <param name="useProxy">user proxy server when client is behind NAT</param>
        /// <returns>Response Data</returns>
        TResponseData ExecutePost<TResponseData, TRequestData>(RestRequest request, TRequestData bodyObject,
            string authorizationToken = null, bool serializeToJson = true, bool zipPayload = false, bool useProxy = false)
            where TResponseData : class, new();
    }
}
