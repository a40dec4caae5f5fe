/*
 * Describes one order linked to a project. It gives vesId, coyId, the order id, number, name, type
 * and status, depId, accId, priority, the expected port location and three dates. Type, status and
 * priority are plain strings, not enums, so any value the source sends passes through as it is.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.ProjectList
{
    [DataContract]
    public class ProjectLinkedOrderDetails
    {
        [DataMember]
        public string vesId { get; set; }
        [DataMember]
        public string coyId { get; set; }
        [DataMember]
        public string ordId { get; set; }
        [DataMember]
        public string ordNumber { get; set; }
        [DataMember]
        public string ordName { get; set; }
        [DataMember]
        public string ordType { get; set; }
        [DataMember]
        public string ordStatus { get; set; }
        [DataMember]
        public string depId { get; set; }
        [DataMember]
        public string accId { get; set; }
        /// <summary>
        /// requestedDate, orderedDate and expectedDeliveryDate are each nullable on their own.
        /// </summary>
        [DataMember]
        public DateTime? requestedDate { get; set; }
        [DataMember]
        public DateTime? orderedDate { get; set; }
        [DataMember]
        public string expectedPortLocationId { get; set; }
        [DataMember]
        public DateTime? expectedDeliveryDate { get; set; }
        [DataMember]
        public string ordPriority { get; set; }
    }
}
