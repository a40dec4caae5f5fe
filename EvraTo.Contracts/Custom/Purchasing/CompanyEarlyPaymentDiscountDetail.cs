/*
 * Holds one early-payment discount rule of a company. It carries a day count and a discount, the
 * offices it applies to or an all-offices flag, a view type and the company's details.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Purchasing
{
    [DataContract]
    public class CompanyEarlyPaymentDiscountDetail
    {
        /// <summary>
        /// ApplicableOfficeIds and IsForAllOffice are separate fields; nothing here clears the list
        /// when IsForAllOffice is true.
        /// </summary>
        [DataMember]
        public List<string> ApplicableOfficeIds { get; set; }
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public int Days { get; set; }
        /// <summary>
        /// Plain decimal with no range check here.
        /// </summary>
        [DataMember]
        public decimal Discount { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public bool IsForAllOffice { get; set; }
        [DataMember]
        public string PddId { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public EvraTo.Framework.Common.Module.Model.EarlyPaymentViewType ViewType { get; set; }
        [DataMember]
        public EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyDetails CompanyEntity { get; set; }
    }
}
