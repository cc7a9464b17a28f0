/*
 * Signed result file shape whose signature lists its certificates as an array.
 */
namespace Torritix.TrustedDevice.Common.Model
{
    public class ResultBlob
    {
        public string Payload { get; set; }
        public Signature Signature { get; set; }
    }
}
