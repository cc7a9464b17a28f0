/*
 * Lists three AES implementation choices that a caller can select.
 */
namespace Torritix.Client.Framework.Security.Interfaces
{
    public enum AesAlgorithm
    {
        AES,
        AesCryptoServiceProvider,
        AesManaged
    }
}
