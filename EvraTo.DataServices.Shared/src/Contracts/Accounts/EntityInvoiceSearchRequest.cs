/*
 * Carries optional filters for an entity invoice search. Every value member is nullable or a
 * string, so an unset filter stays null.
 */
#region Namespaces
using System;
using System.Runtime.Serialization;
#endregion

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class EntityInvoiceSearchRequest
    {
        #region Properties
        [DataMember]
        public string VoucherNumber { get; set; }
        [DataMember]
        public string SupplierReferenceNumber { get; set; }
        /// <summary>
        /// Int16? only allows status codes from -32768 to 32767, or null.
        /// </summary>
        [DataMember]
        public Int16? InvoiceStatusCodeId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string SupplierId { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        /// <summary>
        /// Date and amount filters come as From/To pairs. Each bound is nullable on its own, and
        /// nothing here checks that From is not after To.
        /// </summary>
        [DataMember]
        public DateTime? SupplierInvoiceDateFrom { get; set; }
        [DataMember]
        public DateTime? SupplierInvoiceDateTo { get; set; }
        [DataMember]
        public decimal? FromAmount { get; set; }
        [DataMember]
        public decimal? ToAmount { get; set; }
        [DataMember]
        public string ProjectNo { get; set; }
        #endregion
    }
}
