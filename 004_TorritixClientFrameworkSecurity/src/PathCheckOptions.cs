using Torritix.Client.Framework.Security.Interfaces;

namespace Torritix.Client.Framework.Security;

/// <inheritdoc cref="IPathCheckOptions" />
public class PathCheckOptions : IPathCheckOptions
{
    public PathCheckOption Value { get; set; }

    public PathCheckOptions(PathCheckOption value = PathCheckOption.None) => Value = value;

    public PathCheckOption Get() => Value;
    public void Set(PathCheckOption value) => Value = value;
    public void Add(PathCheckOption value) => Value |= value;
    public void Remove(PathCheckOption value) => Value &= ~value;
    public bool Contains(PathCheckOption value) => Value.HasFlag(value);
    public void Reset() => Value = PathCheckOption.None;
}
