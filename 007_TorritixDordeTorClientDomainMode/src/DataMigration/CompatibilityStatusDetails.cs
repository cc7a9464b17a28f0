using System.Collections.Generic;

namespace Torritix.DordeTor.Client.DomainModel.DataMigration
{
    /// <summary>
    /// Aggregated compatibility outcome shown to the UI; success starts true and only a reported
    /// failure clears it.
    /// </summary>
    public class CompatibilityStatusDetails
    {
        /// <summary>
        /// JobID
        /// </summary>
        public string JobID { get; set; }

        /// <summary>
        /// Component Name
        /// </summary>
        public string Component { get; set; }

        /// <summary>
        /// CompatibilityStatusResponse
        /// </summary>
        public bool IsCompatibilityStatusSuccess { get; set; } = true; // By default it will be true

        /// <summary>
        /// List of error Info of Locale and Profile
        /// </summary>
        public List<CompatibilityErrorList> CompatibilityErrorList { get; set; }
        /// <summary>
        /// Stage completion is an enum, not a bool, despite the Is prefix.
        /// </summary>
        public ECdmCompatibilityStatus IsCompatabiltyStageCompleted { get; set; }

        /// <summary>
        /// CompatibilityStatusResponse
        /// </summary>
        public MessageResponse CompatibilityStatusResponse { get; set; }

    }

    /// <summary>
    /// One display entry for a locale or profile mismatch; PriorityNo orders entries when several
    /// apply.
    /// </summary>
    public class CompatibilityErrorList
    {
        public bool NewPC { get; set; }
        public string ErrorCategory { get; set; }
        public int PriorityNo { get; set; }
        public ECdmDisplayStatus DisplayStatus { get; set; }
        public EErrorType ErrorType { get; set; }

        /// <summary>
        /// FailureCode
        /// </summary>
        public string FailureCode { get; set; }

        /// <summary>
        /// Only the display names relevant to the failing check are expected to be filled.
        /// </summary>
        public string OldPCUserDisplayName { get; set; }

        public string NewPCUserDisplayName { get; set; }

        public string OldPCLocale { get; set; }

        public string NewPCLocale { get; set; }
    }
}
