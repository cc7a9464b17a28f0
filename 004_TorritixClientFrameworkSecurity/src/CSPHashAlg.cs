/*
 * Declares seven values numbered from zero: RSA1 is 0, DS512 is 6.
 */
namespace Torritix.Client.Framework.Security
{
    public enum CSPHashAlg
    {
        RSA1,
        RS256,
        RS384,
        RS512,
        DS256,
        DS384,
        DS512
    }
}
