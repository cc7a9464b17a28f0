using System.Text.Json.Serialization;

namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// JsonPropertyName maps the properties to the OAuth 2.0 error response keys error,
    /// error_description and error_uri. Renaming a property does not change its key.
    /// </summary>
    public class ErrorMessage
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the error
        /// </summary>
        [JsonPropertyName("error")]
        public string Error { get; set; }

        /// <summary>
        /// Gets or sets the error description
        /// </summary>
        [JsonPropertyName("error_description")]
        public string ErrorDescription { get; set; }

        /// <summary>
        /// Gets or sets the error Uri
        /// </summary>
        [JsonPropertyName("error_uri")]
        public string ErrorUri { get; set; }

        #endregion
    }
}
