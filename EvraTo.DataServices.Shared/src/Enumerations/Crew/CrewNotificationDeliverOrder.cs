/*
 * Delivery channels for crew notifications; SeafarerApplication is 0, EmailPortal is 1.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum CrewNotificationDeliverOrder
    {
        SeafarerApplication,
        EmailPortal,
    }
}
