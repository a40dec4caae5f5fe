/*
 * Serializable search request holding an accounting company id, the user's selected menu item and
 * a supplier name.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class InvoiceComparatorSearchRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public UserMenuItem SelectedMenuItem { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
    }
}
