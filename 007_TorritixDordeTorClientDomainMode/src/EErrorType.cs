/*
 * Error severity, with None as 0, the default of an unset field.
 */
namespace Torritix.DordeTor.Client.DomainModel;

public enum EErrorType
{
    None,
    Error,
    Warning
}
