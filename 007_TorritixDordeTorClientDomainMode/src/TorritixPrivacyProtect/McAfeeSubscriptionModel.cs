/*
 * Plain data holder for one subscription's reported details: product identity with localized
 * names, expiry and trial state, registration status, locale and release data.
 */
namespace Torritix.DordeTor.Client.DomainModel.TorritixPrivacyProtect
{
    public class McAfeeSubscriptionModel
    {
        public int Id { get; set; }

        public string ProductSuitName { get; set; }

        public string ProductStatus { get; set; }

        /// <summary>
        /// Expiry days are kept as text, so callers must parse them before comparing or doing
        /// arithmetic.
        /// </summary>
        public string ProductExpiryDays { get; set; }

        public bool IsTrialVersion { get; set; }

        public bool IsExpired { get; set; }

        public string ExpiredSince { get; set; }

        public string Affid { get; set; }

        public string ProductRegistrationStatus { get; set; }

        public string LocalizedProductSuitName { get; set; }

        public string ProductName { get; set; }

        public string LocalizedProductName { get; set; }

        /// <summary>
        /// Locale identifier and culture name are both plain strings; nothing here checks that they
        /// agree.
        /// </summary>
        public string LCID { get; set; }

        public string Culture { get; set; }

        public string ReleaseVersion { get; set; }

        public string PackageId { get; set; }

        public string Rcode { get; set; }
        public string ProductType { get; set; }

        public string SignatureStatus { get; set; }
    }
}
