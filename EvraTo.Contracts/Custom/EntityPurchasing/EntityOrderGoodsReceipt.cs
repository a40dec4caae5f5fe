/*
 * Describes a goods receipt against an order as a data contract.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntityOrderGoodsReceipt
    {
        [DataMember]
        public string OrderNo { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        /// <summary>
        /// ReceivedDate is non-nullable, so an omitted value arrives as DateTime.MinValue.
        /// CertificateReceived is bool?, which keeps null distinct from false.
        /// </summary>
        [DataMember]
        public DateTime ReceivedDate { get; set; }
        /// <summary>
        /// The property name is also the serialized element name, so renaming this property breaks
        /// compatibility with senders that use the current name.
        /// </summary>
        [DataMember]
        public string DelieveryNotes { get; set; }
        [DataMember]
        public bool CloseOrder { get; set; }
        [DataMember]
        public string PatIdOrderType { get; set; }
        [DataMember]
        public string OrderTypeDescription { get; set; }
        [DataMember]
        public bool? CertificateReceived { get; set; }
        [DataMember]
        public string GRNIVoucher { get; set; }
    }
}
