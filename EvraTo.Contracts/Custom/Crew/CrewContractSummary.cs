/*
 * Data contract summarising one contract on a vessel. It holds ids, template and type text,
 * status, an optional date range, the linked service, pay-basis type, and active and cancelled
 * indicators.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewContractSummary
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string ContractId { get; set; }
        [DataMember]
        public string TemplateDescription { get; set; }
        [DataMember]
        public string ContractType { get; set; }
        [DataMember]
        public string ContractStatus { get; set; }
        [DataMember]
        public DateTime? ContractStartDate { get; set; }
        [DataMember]
        public DateTime? ContractEndDate { get; set; }
        [DataMember]
        public string ServiceId { get; set; }
        /// <summary>
        /// IsContractActive is a nullable bool, while IsContractCancelled is an int; each is
        /// carried as sent, with no check that they agree.
        /// </summary>
        [DataMember]
        public bool? IsContractActive { get; set; }
        /// <summary>
        /// A plain bool, so it reads false unless the sender sets it.
        /// </summary>
        [DataMember]
        public bool IsContractExistsInPolicyPeriodTransHeader { get; set; }
        [DataMember]
        public int IsContractCancelled { get; set; }
        [DataMember]
        public string PayBasisContractTypeDescription { get; set; }
        [DataMember]
        public string PayBasisContractTypeId { get; set; }
    }
}
