using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Torritix.TrustedDevice.Common.DataObjects
{
    /// <summary>
    /// A server's validation answer whose payload a subclass reads as its own type
    /// (MEValidationResponse.Payload).
    /// </summary>
    public abstract class ServerValidationResponse
    {
        /// <summary>
        /// The payload as read from JSON (a JToken) or as set by a subclass.
        /// </summary>
        [JsonProperty("payload", NullValueHandling = NullValueHandling.Ignore)]
        public object PayloadObject { get; set; }

        public abstract bool ValidationResult { get; }

        public abstract bool IsPayloadValid { get; }

        protected T GetPayloadObject<T>() where T : class
        {
            return PayloadObject as T ?? (PayloadObject as JToken)?.ToObject<T>();
        }

        protected void SetPayloadObject(object payload)
        {
            PayloadObject = payload;
        }
    }
}
