/*
 * Holds a payroll pay scale header with its wage scale context: ids, description, client,
 * agreement, currency, nationality and validity dates. It also carries the contract and crew
 * contract detail ids, the seniority type and year, and who last updated the wage scale and when.
 * SeniorityType is sent twice, once as an int and once as text in SeniorityTypeDesc.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class PayrollPayScaleHeader
    {
        [DataMember]
        public string WagescaleId { get; set; }
        [DataMember]
        public string PayScaleHeaderId { get; set; }
        [DataMember]
        public string PayScaleHeaderDescription { get; set; }
        [DataMember]
        public string PayScaleHeaderClient { get; set; }
        [DataMember]
        public string Agreement { get; set; }
        [DataMember]
        public string CurrencyCode { get; set; }
        [DataMember]
        public string NationalityId { get; set; }
        /// <summary>
        /// Both validity bounds are nullable, so either one may be absent.
        /// </summary>
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public string ContractId { get; set; }
        [DataMember]
        public string CrewContractDetailId { get; set; }
        /// <summary>
        /// This is the numeric code; its readable form travels separately in SeniorityTypeDesc.
        /// </summary>
        [DataMember]
        public int SeniorityType { get; set; }
        [DataMember]
        public int SeniorityYear { get; set; }
        [DataMember]
        public string WagescaleUpdatedBy { get; set; }
        [DataMember]
        public DateTime? WagescaleUpdatedOn { get; set; }
        [DataMember]
        public string WagescaleRankDescription { get; set; }
        [DataMember]
        public string SeniorityTypeDesc { get; set; }
    }
}
