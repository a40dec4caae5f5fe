/*
 * Serializable record of one incident notification: free-text comments, two optional dates, the
 * notifier's names, a company string, a deleted flag and two id strings.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class IncidentNotification
    {
        [DataMember]
        public string Comments { get; set; }
        /// <summary>
        /// DateAdv and DateClosed are nullable, so an unsent date reads as null rather than
        /// DateTime.MinValue, and the class does not check their order.
        /// </summary>
        [DataMember]
        public DateTime? DateAdv { get; set; }
        [DataMember]
        public string NotificationByForename { get; set; }
        [DataMember]
        public string NotificationBySurname { get; set; }
        /// <summary>
        /// Held beside the separate forename and surname members; none of the three is built from
        /// or checked against the others here.
        /// </summary>
        [DataMember]
        public string NotificationBy { get; set; }
        [DataMember]
        public string InnId { get; set; }
        [DataMember]
        public string Company { get; set; }
        [DataMember]
        public DateTime? DateClosed { get; set; }
        /// <summary>
        /// Three-state flag: true, false, or null when the sender leaves it out.
        /// </summary>
        [DataMember]
        public bool? Deleted { get; set; }
        [DataMember]
        public string ImrId { get; set; }
    }
}
