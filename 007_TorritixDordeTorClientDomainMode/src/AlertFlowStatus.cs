using System;

namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Represent the AlertFlowStatus such as title, subtitle and success or failed info.
    /// </summary>
    [Serializable]
    public class AlertFlowStatus
    {
        /// <summary>
        /// Title code to get the title and subtitle from xml
        /// </summary>
        public int TitleCode { get; set; }

        /// <summary>
        /// Subtitle code to get the subtitle from xml
        /// </summary>
        public string SubTitleCode { get; set; }

        /// <summary>
        /// Gets or sets whether the title bring to normal state.
        /// </summary>
        public bool IsTitleBringsToNormal { get; set; }

        /// <summary>
        /// Gets or sets whether the operation is success
        /// </summary>
        public bool IsSuccess { get; set; }

        /// <summary>
        /// Gets or sets the page of the status
        /// </summary>
        public EPage Page { get; set; }

        /// <summary>
        /// Gets or sets the all recommendation status
        /// </summary>
        public string AllRecommendationStatus { get; set; }
    }
}
