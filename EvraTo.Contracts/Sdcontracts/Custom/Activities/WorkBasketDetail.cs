/*
 * Carries a work order's due date and its vessel. Only the four DataMember properties are
 * serialized.
 */
using System;
using System.Runtime.Serialization;

namespace Sdcontracts.Custom.Activities
{
    [DataContract]
    public class WorkBasketDetail
    {
        /// <summary>
        /// Non-nullable, so an unset due date is DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime DueDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string WorkOrderId { get; set; }
        /// <summary>
        /// These six properties are static: every instance and thread shares one value, and none is
        /// sent with an instance.
        /// </summary>
        public static string ComponentName { get; set; }
        public static string Interval { get; set; }
        public static string JobName { get; set; }
        public static string Responsibility { get; set; }
        public static string Status { get; set; }
        public static string Type { get; set; }
    }
}
