/*
 * Wraps the goods receipt line items with order-level certificate flags, the last receipt date and
 * port, and the order notes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class GoodReceiptHeaderDetail
    {
        /// <summary>
        /// Each element is a GoodReceiptDetailResponse, and the list may be null or empty when no
        /// lines are attached.
        /// </summary>
        [DataMember]
        public List<GoodReceiptDetailResponse> GoodReceiptDetail { get; set; }
        [DataMember]
        public bool? OrderCertificateRequired { get; set; }
        [DataMember]
        public bool? OrderCertificateReceived { get; set; }
        [DataMember]
        public DateTime? LastReceivedDate { get; set; }
        [DataMember]
        public string LastReceivedPort { get; set; }
        [DataMember]
        public string OrderNotes { get; set; }
    }
}
