/*
 * Holds one contract supplier row for a vessel: supplier type, company, area, account code, order
 * and contract numbers, currency, dates, length, attachment count and authorisation state.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Vessel
{
    [DataContract]
    public class ContractSupplierTypeResponse
    {
        [DataMember]
        public string CstId { get; set; }
        [DataMember]
        public string Area { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        /// <summary>
        /// The length is a bare number and its unit travels separately as ContractLengthPeriodName,
        /// so 12 on its own does not say 12 of what.
        /// </summary>
        [DataMember]
        public int? ContractLength { get; set; }
        [DataMember]
        public string ContractSupplierType { get; set; }
        /// <summary>
        /// bool? gives three states, so null (not set) stays distinct from false.
        /// </summary>
        [DataMember]
        public bool? IsAuthorised { get; set; }
        [DataMember]
        public string VcsId { get; set; }
        [DataMember]
        public int? AttachmentCount { get; set; }
        [DataMember]
        public string ContractLengthPeriodName { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public bool? IsRollingPoRequired { get; set; }
        [DataMember]
        public string OrderNo { get; set; }
        [DataMember]
        public bool? SameAsContractValue { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string CmpId { get; set; }
        /// <summary>
        /// Unlike the nullable flags above, this is a plain bool and reads false when omitted.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public string AccId { get; set; }
        [DataMember]
        public string AccountCodeDescription { get; set; }
        [DataMember]
        public string CurrenyId { get; set; }
        /// <summary>
        /// VesselContractSupplierDetail carries the matching values as ContractNumber and
        /// ContractLengthPeriod, so the wire names differ between the two types.
        /// </summary>
        [DataMember]
        public string ContractNo { get; set; }
    }
}
