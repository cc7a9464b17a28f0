/*
 * Checks a signature against data, exports the public key as XML, and hashes files or streams.
 */
using System.IO;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IImageSignatureValidator
    {
        bool Validate(byte[] data, byte[] signature);
        string ExportPublicToXmlString();
        byte[] HashFile(string path);
        byte[] HashStream(Stream stream);
    }
}
