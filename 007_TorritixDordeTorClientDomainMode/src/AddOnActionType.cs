/*
 * Enumerates add-on action types, numbered in order from DoValidation (0) to FrameworkInput (7).
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public enum AddOnActionType
    {
        DoValidation,
        GetCampaignType,
        DoAction,
        ExecuteAction,
        GetNotificationBehavior,
        TakeOverNotificationDetails,
        PostAction,
        FrameworkInput
    }
}
