/*
 * Checks validation info and returns whether the constraint holds.
 */
namespace Torritix.Client.Framework.Security.Interfaces
{
    public interface IConstraints
    {
        bool Verify(IValidationInfo info);
    }
}
