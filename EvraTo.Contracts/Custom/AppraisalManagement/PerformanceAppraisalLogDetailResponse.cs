/*
 * One audit log row with the action, old and new values as text, and the acting user and role.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.AppraisalManagement
{
    [DataContract]
    public class PerformanceAppraisalLogDetailResponse
    {
        [DataMember]
        public DateTime? LogDateUTC { get; set; }
        [DataMember]
        public string Action { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string NewValue { get; set; }
        [DataMember]
        public string OldValue { get; set; }
        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public string UserRole { get; set; }
        /// <summary>
        /// Non-nullable, unlike LogDateUTC, so an absent value deserializes as DateTime.MinValue;
        /// nothing here converts between the two.
        /// </summary>
        [DataMember]
        public DateTime LogDateLocal { get; set; }
    }
}
