/*
 * Values for updating crew seafarer notification status; ExistingUnseenNotification is the only
 * member.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum UpdateCrewSeafarerNotificationStatusEnum
    {
        ExistingUnseenNotification,
    }
}
