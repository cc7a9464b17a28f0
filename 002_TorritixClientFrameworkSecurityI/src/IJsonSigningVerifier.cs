/*
 * Adds overloads to the text and file verifiers that also return, through an out parameter, the
 * validated text.
 */
namespace Torritix.Client.Framework.Security.Interfaces
{
    public interface IJsonSigningVerifier
    : ITextSigningVerifier, ISigningVerifier, IFileSigningVerifier
    {
        int Verify(string text, out string validatedText, bool throwExceptions = false);
        int Verify(IFileLock fileLock, out string validatedText, bool throwExceptions = false);
    }
}
