/*
 * A serializable change log entry: event type, description, the user and role who made it, the old
 * and new values, and when it was made.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Crew
{
    [DataContract]
    public class ChangeLogResponse
    {
        [DataMember]
        public string EventTypeId { get; set; }
        [DataMember]
        public string EventTypeDescription { get; set; }
        [DataMember]
        public string LogDescription { get; set; }
        [DataMember]
        public string LogCreatedUserName { get; set; }
        [DataMember]
        public string LogCreatedUserRole { get; set; }
        /// <summary>
        /// OldValue and NewValue are strings, so any changed value is carried as text.
        /// </summary>
        [DataMember]
        public string OldValue { get; set; }
        [DataMember]
        public string NewValue { get; set; }
        /// <summary>
        /// This is a non-nullable DateTime, so an unset date is sent as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime LogCreatedDate { get; set; }
    }
}
