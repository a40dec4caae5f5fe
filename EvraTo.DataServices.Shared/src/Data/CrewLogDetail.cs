/*
 * Serializable log entry that records an event together with the acting user's display name and
 * role, the old and new value descriptions, and a description.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Data
{
    [DataContract]
    public class CrewLogDetail
    {
        [DataMember]
        public string LogId { get; set; }
        [DataMember]
        public string EventDescription { get; set; }
        [DataMember]
        public string UserDisplayName { get; set; }
        [DataMember]
        public string UserRole { get; set; }
        [DataMember]
        public string OldValueDescription { get; set; }
        [DataMember]
        public string NewValueDescription { get; set; }
        [DataMember]
        public string LogDescription { get; set; }
        /// <summary>
        /// LogDate is non-nullable and defaults to DateTime.MinValue when unset.
        /// </summary>
        [DataMember]
        public DateTime LogDate { get; set; }
    }
}
