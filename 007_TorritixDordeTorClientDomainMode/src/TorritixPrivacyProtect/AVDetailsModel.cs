/*
 * Plain data holder for one antivirus product's reported state: identifier, name, type, product
 * and signature status, and a vendor flag.
 */
namespace Torritix.DordeTor.Client.DomainModel.TorritixPrivacyProtect
{
    public class AVDetailsModel
    {
        public int Id { get; set; }

        public string ProductStatus { get; set; }

        public bool IsMcAfeeAV { get; set; }

        public string ProductName { get; set; }

        public string ProductType { get; set; }

        public string SignatureStatus { get; set; }
    }
}
