/*
 * Holds two flags describing the signed-in user: whether they are verified and whether they are an
 * admin.
 */
namespace Torritix.DordeTor.Client.Utilities;

public class CurrentLoggedInUser
{
    public bool IsUserVerified { get; set; }
    public bool IsAdminUser { get; set; }
}
