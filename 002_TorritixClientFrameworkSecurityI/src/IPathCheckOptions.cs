/*
 * Holds a PathCheckOption value that can be read, replaced, added to, removed from, tested with
 * Contains, or reset.
 */
namespace Torritix.Client.Framework.Security.Interfaces
{
    public interface IPathCheckOptions
    {
        PathCheckOption Value { get; set; }
        PathCheckOption Get();
        void Set(PathCheckOption value);
        void Add(PathCheckOption value);
        void Remove(PathCheckOption value);
        bool Contains(PathCheckOption value);
        void Reset();
    }
}
