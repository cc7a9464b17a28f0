using System;
using System.Collections.Generic;

namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Client snapshot of antivirus products and add-ons for a device. Servicetag may be empty, so
    /// it cannot serve as a key on its own.
    /// </summary>
    public class ClientInfo
    {
        /// <summary>
        /// Gets or sets service tag. It may empty in some cases.
        /// </summary>
        public string Servicetag { get; set; }

        /// <summary>
        /// to track complete json response
        /// </summary>
        public DateTime CollectionDate { get; set; }

        /// <summary>
        /// Gets or sets custom extension response.
        /// </summary>
        public List<AVDetails> AVDetails { get; set; }

        /// <summary>
        /// Gets or sets custom add on details.
        /// </summary>
        public List<AddOnDetails> CustomAddOn { get; set; }
    }

    /// <summary>
    /// Details for one antivirus product. Trial, ProductStatus and DaysLeft are nullable, so "not
    /// reported" stays distinct from zero. Affid may be empty for agent-based software.
    /// </summary>
    public class AVDetails
    {
        /// <summary>
        /// Gets or sets product name.
        /// </summary>
        public string ProductName { get; set; }

        /// <summary>
        /// Gets or sets Nullable trial value
        /// </summary>
        public int? Trial { get; set; }

        /// <summary>
        /// Gets or sets affiliate id and it may be empty for agent based software.
        /// </summary>
        public string Affid { get; set; }

        /// <summary>
        /// Gets or sets AV is Present or not.
        /// </summary>
        public bool AVPresent { get; set; }

        /// <summary>
        /// Gets or sets McAfee active or Not.
        /// </summary>
        public bool IsMcAfee { get; set; }

        /// <summary> 
        /// Gets or sets nullable productstatus
        /// </summary>
        public int? ProductStatus { get; set; }

        /// <summary>
        /// Gets or sets nullable days left.
        /// </summary>
        public int? DaysLeft { get; set; }

        /// <summary>
        /// Gets or sets product guid
        /// </summary>
        public string ProductGUID { get; set; }

        /// <summary>
        /// Gets or sets virus up to date value
        /// </summary>
        public bool VirusUptodate { get; set; }
    }
}
