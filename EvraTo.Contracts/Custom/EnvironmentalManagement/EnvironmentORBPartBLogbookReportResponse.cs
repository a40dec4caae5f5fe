using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class EnvironmentORBPartBLogbookReportResponse
    {
        [DataMember]
        public string RecordId { get; set; }
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public string ItemCode { get; set; }
        [DataMember]
        public string ResultData { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public int Alignment { get; set; }
        [DataMember]
        public bool IsHeader { get; set; }
        [DataMember]
        public bool GroupDataVisible { get; set; }
        [DataMember]
        public string ReopenComment { get; set; }
        [DataMember]
        public string Approver { get; set; }
        [DataMember]
        public string Verifier { get; set; }
        [DataMember]
        public string DeleteReason { get; set; }
        [DataMember]
        public string DeletedBy { get; set; }
        [DataMember]
        public bool IsValidated { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        [DataMember]
        public DateTime? LogbookDate { get; set; }
        [DataMember]
        public DateTime? LogbookDateForReport { get; set; }
        [DataMember]
        public int? RecordTypeCode { get; set; }
        [DataMember]
        public EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType? DischargeType { get; set; }
        [DataMember]
        public bool? DeletedRecord { get; set; }
    }
}
