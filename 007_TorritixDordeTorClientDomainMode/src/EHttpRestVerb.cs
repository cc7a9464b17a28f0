namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// HTTP Verb request for POST and GET.
/// </summary>
public enum EHttpRestVerb
{
    /// <summary>
    /// NONE is 0, so an unset verb does not default to GET.
    /// </summary>
    NONE,
    GET,
    POST,
    PUT,
    PATCH,
    DELETE
}
