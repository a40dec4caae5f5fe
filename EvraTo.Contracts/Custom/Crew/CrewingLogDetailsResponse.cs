/*
 * Holds one crewing log entry as a data contract: event type, log text, the creating user and
 * their primary role, and old and new values as strings.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewingLogDetailsResponse
    {
        [DataMember]
        public string EventTypeID { get; set; }
        [DataMember]
        public string EventTypeDescription { get; set; }
        [DataMember]
        public string LogDescription { get; set; }
        [DataMember]
        public string LogCreatedUserName { get; set; }
        [DataMember]
        public string UserPrimaryRole { get; set; }
        [DataMember]
        public string OldValue { get; set; }
        [DataMember]
        public string NewValue { get; set; }
        /// <summary>
        /// Non-nullable, so an unset date is DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime LogCreatedDate { get; set; }
    }
}
