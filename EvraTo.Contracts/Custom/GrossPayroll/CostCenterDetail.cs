/*
 * Describes one cost centre with its site, client, accounting and legal-entity companies, bank and
 * flags, plus the bank templates it uses. Members are serialized under their property names.
 * BankFiles is a list of PayrollBankTemplate items and is null if never set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class CostCenterDetail
    {
        [DataMember]
        public string CenId { get; set; }
        [DataMember]
        public string CenDescription { get; set; }
        [DataMember]
        public bool? IsAps { get; set; }
        [DataMember]
        public string DefaultPayCenter { get; set; }
        [DataMember]
        public string SiteId { get; set; }
        [DataMember]
        public string SiteDescription { get; set; }
        [DataMember]
        public string ClientId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string ShortCode { get; set; }
        [DataMember]
        public string Comments { get; set; }
        [DataMember]
        public string AccountingCompanyName { get; set; }
        /// <summary>
        /// A nullable int, so null means no sequence number, which is distinct from 0.
        /// </summary>
        [DataMember]
        public int? SequenceNumber { get; set; }
        [DataMember]
        public bool? CenDefault { get; set; }
        [DataMember]
        public string BnkId { get; set; }
        [DataMember]
        public string BnkName { get; set; }
        [DataMember]
        public string LegalEntityCompanyName { get; set; }
        [DataMember]
        public string LegalEntityCompanyId { get; set; }
        /// <summary>
        /// PDPCancelled, IsActive, IsPaymentCard and AllowBankCharges are plain bools, so an unset
        /// value reads as false. IsAps, CenDefault and IsShipManOffice are nullable and can stay
        /// null.
        /// </summary>
        [DataMember]
        public bool PDPCancelled { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public bool IsPaymentCard { get; set; }
        [DataMember]
        public bool AllowBankCharges { get; set; }
        [DataMember]
        public List<PayrollBankTemplate> BankFiles { get; set; }
        [DataMember]
        public bool? IsShipManOffice { get; set; }
    }
}
