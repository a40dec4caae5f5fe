/*
 * Records who completed a report (user and role, each by id and name), when it was completed, and
 * any approval comments. CompletedOn is null when not set.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class HazoccReportCompletedByUserDetail
    {
        [DataMember]
        public string RoleId { get; set; }
        [DataMember]
        public string UserId { get; set; }
        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public string RoleName { get; set; }
        [DataMember]
        public DateTime? CompletedOn { get; set; }
        [DataMember]
        public string ApprovalComments { get; set; }
    }
}
