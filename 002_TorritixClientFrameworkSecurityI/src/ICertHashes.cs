/*
 * Combines a certificate set and a string set, tagged with one HashType.
 */
namespace Torritix.Client.Framework.Security.Interfaces
{
    public interface ICertHashes : ICerts, IBaseSet, IStringSet
    {
        HashType HashType { get; }
    }
}
