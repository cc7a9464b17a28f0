/*
 * Lists action outcomes; None is 0 and therefore the default.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public enum EActionTaken
    {
        None,
        Open,
        RemindMeLater,
        NeverRemindMe,
        DoAction,
        Completed,
        Expired,
    }
}
