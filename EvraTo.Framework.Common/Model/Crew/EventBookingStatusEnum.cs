namespace EvraTo.Framework.Common.Model.Crew
{
    /// <summary>
    /// The booking status a training booking list opens with; passed on as its integer value.
    /// </summary>
    public enum EventBookingStatusEnum
    {
    }
}
