/*
 * Paged supplier-name search for the invoice comparator, scoped to an accounting company, with a
 * single-company flag that defaults to false.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class InvoiceComparatorConsSearchRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public bool IsFetchSingleCoy { get; set; }
        [DataMember]
        public PagedRequest PagedRequest { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
    }
}
