/*
 * Audit entry for a change to a drill or campaign definition. It holds the reference number, event
 * type, description, old and new values, user name and role, local and UTC log times, and a
 * category type.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DrillCampaign
{
    [DataContract]
    public class DrillCampaignMaintainerAuditLog
    {
        [DataMember]
        public string DcdId { get; set; }
        [DataMember]
        public string RefNo { get; set; }
        [DataMember]
        public string EventType { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string OldValue { get; set; }
        [DataMember]
        public string NewValue { get; set; }
        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public string UserRole { get; set; }
        /// <summary>
        /// Non-nullable timestamps, so unset ones arrive as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime LogDateLocal { get; set; }
        [DataMember]
        public DateTime LogDateUTC { get; set; }
        [DataMember]
        public string CategoryType { get; set; }
    }
}
