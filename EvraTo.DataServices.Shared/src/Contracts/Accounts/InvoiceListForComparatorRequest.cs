/*
 * Requests an invoice list for a comparator view, filtered by vessel, company and an optional
 * order number, along with the columns and comparator statuses to include.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class InvoiceListForComparatorRequest
    {
        [DataMember]
        public string VesselIdentifier { get; set; }

        [DataMember]
        public string AccountingCompanyId { get; set; }

        [DataMember]
        public List<InvoiceComparatorDynamicColumn> SelectedColumns{ get; set; }

        [DataMember]
        public List<InvoiceComparatorStatus> SelectedComparatorStatus { get; set; }

        /// <summary>
        /// A plain bool, so an omitted value reads as false.
        /// </summary>
        [DataMember]
        public bool IsFetchAgedInvoices { get; set; }

        [DataMember]
        public string OrdOrderNumber { get; set; }


    }
}
