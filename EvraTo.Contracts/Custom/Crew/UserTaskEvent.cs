/*
 * Records one user task event with a title, description, creation time and creator.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class UserTaskEvent
    {
        [DataMember]
        public string TaskEventTitle { get; set; }
        [DataMember]
        public string TaskEventDescription { get; set; }
        /// <summary>
        /// A non-nullable DateTime that defaults to DateTime.MinValue if unset.
        /// </summary>
        [DataMember]
        public DateTime TaskEventCreatedOn { get; set; }
        [DataMember]
        public string TaskEventCreatedBy { get; set; }
    }
}
