/*
 * Describes one reported test: title, conducted-on date, remark, a PtrId with its name, a
 * responsibility as id, short code and description, a result as id and description, and the ElbId,
 * vessel id and rank id it belongs to.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EngineLogbook
{
    [DataContract]
    public class ELBReportedTestDetailResponse
    {
        [DataMember]
        public string EctTitle { get; set; }
        [DataMember]
        public DateTime? EctConductedOn { get; set; }
        [DataMember]
        public string EctRemark { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string PtrName { get; set; }
        [DataMember]
        public string ResponsibilityDescription { get; set; }
        [DataMember]
        public string ResponsibilityId { get; set; }
        [DataMember]
        public string ResponsibilityShortCode { get; set; }
        [DataMember]
        public string ResultDescription { get; set; }
        [DataMember]
        public string EctId { get; set; }
        [DataMember]
        public string ElbId { get; set; }
        [DataMember]
        public string ResultId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        /// <summary>
        /// A plain bool that is false when not sent. EctConductedOn is the only nullable member in
        /// this type.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string RankId { get; set; }
    }
}
