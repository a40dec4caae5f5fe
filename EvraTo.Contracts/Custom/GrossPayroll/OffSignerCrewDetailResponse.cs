/*
 * Describes one crew row with identifiers, service dates, earning and balance amounts, and
 * contract flags. Because it is a data contract, only DataMember properties are serialized, each
 * under its property name. Amount and date fields are nullable and may arrive empty, while a few
 * flags and the page count are plain value types that always carry a value.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class OffSignerCrewDetailResponse
    {
        [DataMember]
        public string ClientId { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public string PayId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string PeriodTransactionHeaderId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string ClientName { get; set; }
        [DataMember]
        public string CrewSurname { get; set; }
        [DataMember]
        public string CrewForeName { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        /// <summary>
        /// This is a nullable int, so a missing status arrives as null instead of 0.
        /// </summary>
        [DataMember]
        public int? CrewServiceActiveStatusId { get; set; }
        [DataMember]
        public DateTime? CrewServiceStartDate { get; set; }
        [DataMember]
        public DateTime? CrewServiceEndDate { get; set; }
        /// <summary>
        /// Each amount from here through Contributions is decimal?, so null means no value was
        /// supplied, which is distinct from 0.
        /// </summary>
        [DataMember]
        public decimal? ContractualEarning { get; set; }
        [DataMember]
        public decimal? AdditionalEarning { get; set; }
        [DataMember]
        public decimal? TotalDeductions { get; set; }
        [DataMember]
        public decimal? Expenses { get; set; }
        [DataMember]
        public decimal? Contributions { get; set; }
        /// <summary>
        /// This plain int repeats on every row, and if the producer never sets it, it serializes as
        /// 0.
        /// </summary>
        [DataMember]
        public int TotalPageCount { get; set; }
        [DataMember]
        public string PetId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string ContractId { get; set; }
        [DataMember]
        public string CrewEttId { get; set; }
        [DataMember]
        public string CurrencyId { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string Department { get; set; }
        [DataMember]
        public string CrewStatus { get; set; }
        [DataMember]
        public string NatId { get; set; }
        /// <summary>
        /// These balance amounts are independent settable values; nothing in this type computes
        /// Balance or FinalBalance from the others.
        /// </summary>
        [DataMember]
        public decimal? AccumulativeBalance { get; set; }
        [DataMember]
        public decimal? EstimatedBalance { get; set; }
        [DataMember]
        public decimal? RolloverBalance { get; set; }
        [DataMember]
        public decimal? Balance { get; set; }
        [DataMember]
        public decimal? FinalBalance { get; set; }
        [DataMember]
        public decimal? TotalEarning { get; set; }
        [DataMember]
        public bool? IsVesselOnboard { get; set; }
        [DataMember]
        public string CrewPCN { get; set; }
        /// <summary>
        /// HasNoOrMultipleContract is nullable, while the two flags below are plain bool and read
        /// false when unset.
        /// </summary>
        [DataMember]
        public bool? HasNoOrMultipleContract { get; set; }
        [DataMember]
        public bool IsOverdueContractRestricted { get; set; }
        [DataMember]
        public bool IsContractExpired { get; set; }
        [DataMember]
        public decimal? PayDays { get; set; }
        [DataMember]
        public bool? IsExtraCrew { get; set; }
    }
}
