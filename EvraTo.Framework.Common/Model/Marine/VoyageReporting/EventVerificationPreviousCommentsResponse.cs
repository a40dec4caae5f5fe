/*
 * One earlier comment on an event verification: remark text and log time, the commenter's crew
 * name, rank description and short code, role name and user name, and a PolId string.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class EventVerificationPreviousCommentsResponse
    {
        [DataMember]
        public string CrwName { get; set; }
        [DataMember]
        public DateTime? LogDate { get; set; }
        [DataMember]
        public string PolId { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public string RoleName { get; set; }
        [DataMember]
        public string UserName { get; set; }
    }
}
