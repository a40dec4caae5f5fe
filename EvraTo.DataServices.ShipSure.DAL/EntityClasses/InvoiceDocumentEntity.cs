/*
 * LLBLGen Pro entity for an invoice file, with the bytes, size, type, order and invoice
 * references, audit fields, and links to the updating user and a supporting document.
 */
using System;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.DataServices.ShipSure.DAL.EntityClasses
{
    public class InvoiceDocumentEntity : EntityBase2
    {
        public int? CloudStatus { get; set; }
        public string CoyId { get; set; }
        public DateTime CreatedOn { get; set; }
        public string ExtOrderNo { get; set; }
        /// <summary>
        /// FileSize is a separate long; nothing here keeps it equal to InvoiceFile's length.
        /// </summary>
        public long FileSize { get; set; }
        public string FileType { get; set; }
        public string IncId { get; set; }
        public string IndId { get; set; }
        /// <summary>
        /// Holds the whole file in memory.
        /// </summary>
        public byte[] InvoiceFile { get; set; }
        public string InvoiceNumber { get; set; }
        public string OrdOrderno { get; set; }
        public Guid Rowguid { get; set; }
        public string UpdatedBy { get; set; }
        public DateTime? UpdatedOn { get; set; }
        public UserDetailEntity UserDetailUpdatedBy { get; set; }
        /// <summary>
        /// Holds a single InvoiceSupportingDocumentEntity, not a collection.
        /// </summary>
        public InvoiceSupportingDocumentEntity InvoiceSupportingDocuments { get; set; }
        public bool ByPassAutoAuditing { get; set; }
    }
}
