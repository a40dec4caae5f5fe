/*
 * Maps a rank to a pay scale header and item for a contract. It carries the mapping's id, remarks
 * and optional date range, flags for selection and personalisation, the rank sequence number and
 * an optional seniority allowance. It also holds the pay scale name, count and header description.
 * The class has no logic; each [DataMember] property is sent as it is.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class PayrollPayscaleRank
    {
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string PayscaleHeaderId { get; set; }
        [DataMember]
        public string PayscaleItemId { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public int SeniorityYear { get; set; }
        [DataMember]
        public string ContractPayscaleMapId { get; set; }
        [DataMember]
        public string ContractPayscaleMapRemarks { get; set; }
        /// <summary>
        /// The mapping dates are nullable, so a mapping may lack either bound. IsDateOverride is a
        /// separate flag sent with them.
        /// </summary>
        [DataMember]
        public DateTime? ContractPayscaleMapStartDate { get; set; }
        [DataMember]
        public DateTime? ContractPayscaleMapEndDate { get; set; }
        [DataMember]
        public bool IsPayscaleSelected { get; set; }
        [DataMember]
        public bool IsPersonalised { get; set; }
        /// <summary>
        /// The rank's sequence number as an int; it is 0 when the sender omits it.
        /// </summary>
        [DataMember]
        public int RankSequenceNumber { get; set; }
        /// <summary>
        /// A nullable decimal, so "no allowance" can be told apart from an allowance of 0.
        /// </summary>
        [DataMember]
        public decimal? SeniorityAllowance { get; set; }
        [DataMember]
        public string PayscaleName { get; set; }
        [DataMember]
        public int PayscaleCount { get; set; }
        [DataMember]
        public string PayscaleHeaderDescription { get; set; }
        [DataMember]
        public string ConditionOfServiceContractId { get; set; }
        [DataMember]
        public int SeniorityType { get; set; }
        [DataMember]
        public string PsnName { get; set; }
        [DataMember]
        public bool IsDateOverride { get; set; }
    }
}
