/*
 * A goods receipt for one order: company, order number, receiving port and date, delivery notes, a
 * close-order flag, purchase order type, certificate flag and vessel, plus per-line receipt
 * details and feedback ratings.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class GoodReceipt
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string OrderNo { get; set; }
        [DataMember]
        public string ReceivedPortId { get; set; }
        [DataMember]
        public string PortName { get; set; }
        /// <summary>
        /// Non-nullable, so an unset date serializes as DateTime.MinValue; each detail line carries
        /// its own nullable ReceivedDate.
        /// </summary>
        [DataMember]
        public DateTime ReceivedDate { get; set; }
        [DataMember]
        public string DelieveryNotes { get; set; }
        [DataMember]
        public bool CloseOrder { get; set; }
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType PurchaseOrderType { get; set; }
        [DataMember]
        public bool? CertificateReceived { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public List<GoodReceiptDetail> GoodReceiptDetails { get; set; }
        [DataMember]
        public List<GoodReceiptsFeedback> Ratings { get; set; }
    }
}
