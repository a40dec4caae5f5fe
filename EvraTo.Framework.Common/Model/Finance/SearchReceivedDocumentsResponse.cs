/*
 * Describes one received document from a search: its id and invoice number, customer, supplier and
 * vessel each as an id plus a name, currency and value, and created and updated audit fields.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class SearchReceivedDocumentsResponse
    {
        [DataMember]
        public DateTime? CreatedOn { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public string CurrencyId { get; set; }
        [DataMember]
        public string CustomerId { get; set; }
        [DataMember]
        public string CustomerName { get; set; }
        [DataMember]
        public string CustomerType { get; set; }
        [DataMember]
        public string Id { get; set; }
        [DataMember]
        public string InvoiceNumber { get; set; }
        /// <summary>
        /// ReferenceId is a string here, while the search request sends it as a nullable long, so
        /// it must be converted before the two can be compared.
        /// </summary>
        [DataMember]
        public string ReferenceId { get; set; }
        [DataMember]
        public string SupplierId { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        /// <summary>
        /// Nullable decimal, so a missing value stays distinct from zero.
        /// </summary>
        [DataMember]
        public decimal? Value { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
