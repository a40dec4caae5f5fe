/*
 * Asks for the compared invoices of one company, filtered by a list of statuses, with a flag for
 * aged invoices and the columns to return. A null list and an empty list arrive as different
 * values.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntityComparatorInvoiceListRequest
    {
        [DataMember]
        public List<EntityInvoiceComparatorStatus> SelectedComparatorStatus { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public bool IsFetchAgedInvoices { get; set; }
        [DataMember]
        public List<string> SelectedColumns { get; set; }
    }
}
