/*
 * Row for one accounting company holding its currency, identifier, description and five int
 * values.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class ARDetailsLandingPageResponse
    {
        [DataMember]
        public string CoyCurrency { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public int OutstandingInvoicePostedCount { get; set; }
        [DataMember]
        public int OutstandingPartialPaidCount { get; set; }
        [DataMember]
        public int PaymentsToBeAppliedInvoicePostedCount { get; set; }
        /// <summary>
        /// SupplierInvoiceStatus is an int, not an enum, so any number passes through without a
        /// range check.
        /// </summary>
        [DataMember]
        public int SupplierInvoiceStatus { get; set; }
        [DataMember]
        public int SupplierInvoiceCount { get; set; }
    }
}
