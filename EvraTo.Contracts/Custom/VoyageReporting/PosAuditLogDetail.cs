/*
 * One audit log entry. It records the user name, role, rank and crew ids, the event type,
 * description, and old and new values as strings, and local and UTC log times. It also carries
 * PolId, VesId and RecId strings.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class PosAuditLogDetail
    {
        [DataMember]
        public string CrwId { get; set; }
        [DataMember]
        public string CrwIdTp { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string EventType { get; set; }
        /// <summary>
        /// Both log times are plain DateTime and nothing links them. Their offset is whatever the
        /// sender supplied.
        /// </summary>
        [DataMember]
        public DateTime LogDateLocal { get; set; }
        [DataMember]
        public DateTime LogDateUTC { get; set; }
        [DataMember]
        public string NewValue { get; set; }
        [DataMember]
        public string OldValue { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string RnkId { get; set; }
        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public string UserRole { get; set; }
        [DataMember]
        public string PolId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string RecId { get; set; }
    }
}
