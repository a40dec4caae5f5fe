using System;
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// Enum for CrewAllotmentStatus
    /// </summary>
    public enum CrewAllotmentStatus
    {
        /// <summary>
        /// The pending
        /// </summary>
        [EnumValueData(Name = "Pending", KeyValue = "GLAS00000001")]
        Pending = 0,

        /// <summary>
        /// The pending cash available
        /// </summary>
        [EnumValueData(Name = "Pending Cash Available", KeyValue = "GLAS00000002")]
        PendingCashAvailable = 1,

        /// <summary>
        /// The posted
        /// </summary>
        [EnumValueData(Name = "Posted", KeyValue = "GLAS00000003")]
        Posted = 2,

        /// <summary>
        /// The received
        /// </summary>
        [EnumValueData(Name = "Received", KeyValue = "GLAS00000004")]
        Received = 3,

        /// <summary>
        /// The failed
        /// </summary>
        [EnumValueData(Name = "Failed", KeyValue = "GLAS00000005")]
        Failed = 4,

        /// <summary>
        /// The pending selected
        /// </summary>
        [EnumValueData(Name = "Pending-Selected", KeyValue = "GLAS00000006")]
        PendingSelected = 5
    }
}
