/*
 * Verifies signed text given as a string and returns an int.
 */
namespace Torritix.Client.Framework.Security.Interfaces
{
    public interface ITextSigningVerifier : ISigningVerifier
    {
        int Verify(string text, bool throwExceptions = false);
    }
}
