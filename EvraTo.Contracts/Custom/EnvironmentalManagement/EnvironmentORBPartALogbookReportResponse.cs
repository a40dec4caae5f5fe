/*
 * Represents one row of an ORB Part A logbook report, either a header or a data line as marked by
 * IsHeader, together with its status, approval, deletion and selection fields. The same type is
 * the element of LogbookSignOffDetail in EnvironmentORBPartALogbookDetailRequest, so changing a
 * member here changes that request's shape too. Every property is a DataMember and holds data
 * only.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class EnvironmentORBPartALogbookReportResponse
    {
        [DataMember]
        public string RecordId { get; set; }
        [DataMember]
        public string PosId { get; set; }
        /// <summary>
        /// LogbookDate and LogbookDateForReport are two separate nullable dates; this type does not
        /// derive one from the other.
        /// </summary>
        [DataMember]
        public DateTime? LogbookDate { get; set; }
        [DataMember]
        public DateTime? LogbookDateForReport { get; set; }
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public string ItemCode { get; set; }
        [DataMember]
        public string ResultData { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string Status { get; set; }
        /// <summary>
        /// Alignment is a plain int with no range check here, and a row sent without it arrives as
        /// 0.
        /// </summary>
        [DataMember]
        public int Alignment { get; set; }
        [DataMember]
        public bool IsHeader { get; set; }
        [DataMember]
        public bool GroupDataVisible { get; set; }
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public string TableName { get; set; }
        [DataMember]
        public int? DischargeTypeCode { get; set; }
        /// <summary>
        /// ApplicableForSludge, ApplicableForOWS and DeletedRecord are nullable bools, so each has
        /// three states: true, false and not given.
        /// </summary>
        [DataMember]
        public bool? ApplicableForSludge { get; set; }
        [DataMember]
        public bool? ApplicableForOWS { get; set; }
        [DataMember]
        public DischargeType? DischargeType { get; set; }
        [DataMember]
        public string Approver { get; set; }
        [DataMember]
        public string Verifier { get; set; }
        [DataMember]
        public bool? DeletedRecord { get; set; }
        [DataMember]
        public string DeleteReason { get; set; }
        [DataMember]
        public string DeletedBy { get; set; }
        [DataMember]
        public bool IsValidated { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        [DataMember]
        public bool IsApproveSelected { get; set; }
        [DataMember]
        public bool IsCheckBoxVisible { get; set; }
        [DataMember]
        public bool IsEventSelected { get; set; }
        [DataMember]
        public bool IsReopenSelected { get; set; }
    }
}
