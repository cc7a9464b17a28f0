namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// Indicates a choice of model.
/// </summary>
public enum EModels
{
    /// <summary>
    /// XPS is 0 and is the default model.
    /// </summary>
    XPS,
    Inspiron,
    Alienware,
    G,
    Torritix,
    Latitude,
    Optiplex,
    Vostro,
    Precision
}
