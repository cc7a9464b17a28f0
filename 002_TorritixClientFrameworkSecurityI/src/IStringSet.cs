/*
 * Defines an enumerable set of strings with single and bulk add and remove and a membership test;
 * ICertHashes inherits it alongside ICerts.
 */
using System.Collections.Generic;

namespace Torritix.Client.Framework.Security.Interfaces
{
    public interface IStringSet : IBaseSet, IEnumerable<string>
    {
        void Add(string data);
        void Add(IEnumerable<string> dataCollection);

        void Remove(string data);
        void Remove(IEnumerable<string> dataCollection);

        bool Contains(string data);
    }
}
