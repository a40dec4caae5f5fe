/*
 * Notification for a crew member carrying a title, message, status, category, creator, a Data
 * string, a Webhook string and an AssignedDeliveryOrder list, which is null when absent.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewNotifications
{
    [DataContract]
    public class UpdateCrewSeafarerNotification
    {
        [DataMember]
        public List<string> AssignedDeliveryOrder { get; set; }
        [DataMember]
        public string CategoryId { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        /// <summary>
        /// CreatedOn is non-nullable, so a value that isn't sent deserializes as DateTime.MinValue
        /// rather than null.
        /// </summary>
        [DataMember]
        public DateTime CreatedOn { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string Data { get; set; }
        [DataMember]
        public string Message { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public string Webhook { get; set; }
    }
}
