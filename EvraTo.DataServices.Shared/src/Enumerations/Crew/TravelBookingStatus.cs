using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// Travel Booking Status.
    /// </summary>
    public enum TravelBookingStatus
    {
        /// <summary>
        /// Represents Booking Inprogress status.
        /// </summary>
        [EnumValueData(Name = "Booking Inprogress", KeyValue = "10")]
        BookingInprogress = 10,

        /// <summary>
        /// Represents Confirmed status.
        /// </summary>
        [EnumValueData(Name = "Confirmed", KeyValue = "20")]
        Confirmed = 20,

        /// <summary>
        /// Represents Issued status.
        /// </summary>
        [EnumValueData(Name = "Issued", KeyValue = "30")]
        Issued = 30,

        /// <summary>
        /// Represents Refund Pending status.
        /// </summary>
        [EnumValueData(Name = "Refund Pending", KeyValue = "40")]
        RefundPending = 40,

        /// <summary>
        /// Represents Cancelled status.
        /// </summary>
        [EnumValueData(Name = "Cancelled", KeyValue = "50")]
        Cancelled = 50,

        /// <summary>
        /// Represents Approval Required status.
        /// </summary>
        [EnumValueData(Name = "Approval Required", KeyValue = "60")]
        ApprovalRequired = 60,

        /// <summary>
        /// Represents Change Pending status.
        /// </summary>
        [EnumValueData(Name = "ChangePending", KeyValue = "70")]
        ChangePending = 70,

        /// <summary>
        /// Represents Requested status.
        /// </summary>
        [EnumValueData(Name = "Requested", KeyValue = "80")]
        Requested = 80,
    }
}
