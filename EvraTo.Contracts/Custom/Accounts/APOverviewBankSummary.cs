/*
 * Pairs one accounting company and vessel name with a base currency, a SelectForPaymentTotal and a
 * list of bank details.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class APOverviewBankSummary
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string ManagementVesselName { get; set; }
        [DataMember]
        public string BaseCurrency { get; set; }
        [DataMember]
        public decimal? SelectForPaymentTotal { get; set; }
        /// <summary>
        /// The element type is written out in full from the shared data services namespace; the
        /// list is null unless set.
        /// </summary>
        [DataMember]
        public List<EvraTo.DataServices.Shared.Contracts.Accounts.AccountingCompanyBankDetail> BankDetails { get; set; }
    }
}
