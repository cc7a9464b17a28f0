namespace Torritix.Client.Framework.Security.Interfaces
{
    /// <summary>
    /// Flag set of RedirectionCheckOption values; Value, Get and Set read or replace the whole set, and
    /// Reset restores the default.
    /// </summary>
    public interface IRedirectionCheckOptions
    {
        RedirectionCheckOption Value { get; set; }
        RedirectionCheckOption Get();
        void Set(RedirectionCheckOption value);
        void Add(RedirectionCheckOption value);
        void Remove(RedirectionCheckOption value);
        bool Contains(RedirectionCheckOption value);
        void Reset();
    }
}
