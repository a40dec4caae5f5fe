/*
 * Describes one line nested inside EntityInvoiceOrderDetails.InvoiceOrderLines, combining
 * quantities, prices and receipt flags in a data contract.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntityInvoiceOrderLineDetails
    {
        [DataMember]
        public int LineNo { get; set; }
        [DataMember]
        public bool? CertificateRequired { get; set; }
        [DataMember]
        public decimal UnitPrice { get; set; }
        /// <summary>
        /// UnitPrice, Discount and SubTotal are independent stored values. No member computes
        /// SubTotal from the others, so the code that fills the object sets all three.
        /// </summary>
        [DataMember]
        public decimal Discount { get; set; }
        [DataMember]
        public decimal SubTotal { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public string MakersReference { get; set; }
        [DataMember]
        public int QuantityOrdered { get; set; }
        [DataMember]
        public int QuantityReceived { get; set; }
        [DataMember]
        public int Units { get; set; }
        /// <summary>
        /// IncorrectItem is a byte, so it can hold any value from 0 to 255 rather than just true or
        /// false. EntityOrderLineDetail uses a bool IsIncorrectItem instead.
        /// </summary>
        [DataMember]
        public byte IncorrectItem { get; set; }
        [DataMember]
        public bool IsReceivedInEntity { get; set; }
        [DataMember]
        public int DamagedQuantity { get; set; }
        [DataMember]
        public string RemarkForDamagedQuantity { get; set; }
        [DataMember]
        public string EolId { get; set; }
        [DataMember]
        public string AccId { get; set; }
    }
}
