/*
 * One crew service row carrying an IncludeCrew choice along with crew and service ids, contract,
 * names, rank, vessel, department, service dates, movement type, payment status and several flags.
 * Nullable dates and CancelCrewLeaver stay null when not supplied, while the plain bools and
 * ServiceActiveStatusId read false or 0.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class MismatchedCrewDetails
    {
        [DataMember]
        public bool IncludeCrew { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string ServiceId { get; set; }
        /// <summary>
        /// ExcludedPpcId is a string kept alongside IncludeCrew; the two are separate members and
        /// are not kept in step here.
        /// </summary>
        [DataMember]
        public string ExcludedPpcId { get; set; }
        [DataMember]
        public bool CCD_IsLeaver { get; set; }
        /// <summary>
        /// ServiceStartDate and ServiceEndDate are both nullable, and nothing here checks that the
        /// start precedes the end.
        /// </summary>
        [DataMember]
        public DateTime? ServiceStartDate { get; set; }
        [DataMember]
        public string ContractId { get; set; }
        [DataMember]
        public DateTime? ServiceEndDate { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public string LastName { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string PaymentStatusId { get; set; }
        /// <summary>
        /// Nullable bool, unlike CCD_IsLeaver, so it can also be null.
        /// </summary>
        [DataMember]
        public bool? CancelCrewLeaver { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string DepartmentShortCode { get; set; }
        [DataMember]
        public bool IsContractTypePermanent { get; set; }
        [DataMember]
        public int ServiceActiveStatusId { get; set; }
        [DataMember]
        public string MovementType { get; set; }
        [DataMember]
        public string MovementTypeDescription { get; set; }
        [DataMember]
        public bool IsHavingBackdatePay { get; set; }
    }
}
