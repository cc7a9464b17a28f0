/*
 * Signs bytes, exports its key as XML, and yields a matching signature validator.
 */
namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IImageSignatureCreator
    {
        byte[] Sign(byte[] data);
        string ExportToXmlString();
        IImageSignatureValidator GetSignatureVerifier();
    }
}
