/*
 * Sends one telemetry event through two signed HTTP POSTs. The first posts entropy, serial number
 * and geo ID to the configured endpoint path and reads back a string dictionary. The second adds
 * the serialized event JSON to that dictionary and posts it to "LogComplexEvent" at the URL the
 * first response gave under "ApiUrl". SendPlatinumComplexEvent is the entry point: it checks the
 * policy before any network call and catches and logs every exception, so callers never see a
 * failure. Both requests block on .Result.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using Torritix.Pla.LogFile.Capture.SDK.Entities;
using Torritix.Pla.LogFile.Capture.SDK.Exceptions;
using Torritix.Pla.LogFile.Capture.SDK.Helpers;
using Newtonsoft.Json;

namespace Torritix.Pla.LogFile.Capture.SDK.Methods
{
    class PlatinumHelper
    {
        internal void SendPlatinumComplexEvent(ErrorTrackingPolicy trackingPolicy, LogFileClientConfiguration config,
            DeviceProfile deviceProfile, Dictionary<string, string> evList, string eventTag)
        {
            try
            {
                // The checks run before any request is built, so a policy with no URL, key or
                // secret makes no network call.
                if (string.IsNullOrEmpty(trackingPolicy.EndPointURL))
                    throw new PreconditionException("baseUrl", "url is empty");
                if (string.IsNullOrEmpty(trackingPolicy.ApiKey))
                    throw new PreconditionException("apikey", "apikey is empty");
                if (string.IsNullOrEmpty(trackingPolicy.Secret))
                    throw new PreconditionException("secret", "secret is empty");

                var responseDetails = GetToken(trackingPolicy, config, deviceProfile);

                // DeserializeObject returns null for a "null" body, and "{}" gives an empty
                // dictionary; both end here instead of in SendEvent.
                if (responseDetails == null || responseDetails.Count == 0)
                    throw new WebException("Response returned from Security API is not valid");

                var evt = ProfileAdapters.ToPlatinumMetadata(config,deviceProfile, evList, trackingPolicy.ApiKey, eventTag);

                var json = JsonConvert.SerializeObject(evt);

                // Add throws ArgumentException if the token response already has an "EventJson"
                // key; the catch below logs it and nothing is sent.
                responseDetails.Add("EventJson", json);

                SendEvent(trackingPolicy, config,deviceProfile, responseDetails);
            }
            catch (Exception ex)
            {
                // Every failure ends here, including HTTP errors, timeouts, JSON errors and
                // duplicate keys, so the method returns normally either way.
                SDKLogger.Error("Error while sending telemetry to Platinum",ex);

            }
        }

        private Dictionary<string, string> GetToken(ErrorTrackingPolicy trackingPolicy, LogFileClientConfiguration config,
           DeviceProfile deviceProfile)
        {
            Dictionary<string, string> responseDetails = new Dictionary<string, string>();
            HttpResponseMessage response = null;

            // Only the base URL is trimmed; EndPointPath is passed unchanged.
            var url = trackingPolicy.EndPointURL.Trim();
            var rs = HmacHelper.MakeRandomString();
            string res = string.Empty;
            // The signature covers only Entropy and SerialNumber, not GeoID, although all three go
            // in the body.
            string signHmac = HmacHelper.GenerateHmac(trackingPolicy.Secret, new NameValueCollection() { { "Entropy", rs }, { "SerialNumber", deviceProfile.SerialNumber } });

            var apiInputData = new Dictionary<string, string>();
            apiInputData.Add("Entropy", rs);
            apiInputData.Add("SerialNumber", deviceProfile.SerialNumber);
            apiInputData.Add("GeoID", deviceProfile.OsProfile.GeoId);

            using (var client = MakeClientHelper.MakeEndpointClient(url, trackingPolicy.ApiKey, config.Timeout, config.UserProxy, signHmac, "", true))
            {
                response = client.PostAsJsonAsync(trackingPolicy.EndPointPath, apiInputData).Result;

                if (response.IsSuccessStatusCode)
                {
                    res = response.Content.ReadAsStringAsync().Result;

                    responseDetails = JsonConvert.DeserializeObject<Dictionary<string, string>>(res);
                }
                else
                {
                    // A non-success status is thrown rather than returned empty, so
                    // SendPlatinumComplexEvent's null or empty check sees only parsed bodies.
                    throw new WebException(response.ReasonPhrase, WebExceptionStatus.ReceiveFailure);
                }

                return responseDetails;
            }
        }

        private void SendEvent(ErrorTrackingPolicy trackingPolicy, LogFileClientConfiguration config,
            DeviceProfile deviceProfile, Dictionary<string, string> responseDetails)
        {
            HttpResponseMessage response = null;
            string res = string.Empty;

            // A fresh random string is made here, so each of the two requests carries its own
            // entropy and signature.
            var rs = HmacHelper.MakeRandomString();
            string signHmac = HmacHelper.GenerateHmac(trackingPolicy.Secret, new NameValueCollection() { { "Entropy", rs }, { "SerialNumber", deviceProfile.SerialNumber } });

            // These keys are added to the server's dictionary, so a token response that already
            // holds "Entropy" or "SerialNumber" throws here.
            responseDetails.Add("Entropy", rs);
            responseDetails.Add("SerialNumber", deviceProfile.SerialNumber);

            // The send URL comes from the token response; if it has no "ApiUrl" key, the indexer
            // throws KeyNotFoundException.
            using (var client = MakeClientHelper.MakeEndpointClient(responseDetails["ApiUrl"], trackingPolicy.ApiKey, config.Timeout, config.UserProxy, signHmac, "", true))
            {
                response = client.PostAsJsonAsync("LogComplexEvent",responseDetails).Result;

                if (!response.IsSuccessStatusCode)
                {
                    throw new WebException(response.ReasonPhrase, WebExceptionStatus.ReceiveFailure);
                }
            }
        }
    }
}
