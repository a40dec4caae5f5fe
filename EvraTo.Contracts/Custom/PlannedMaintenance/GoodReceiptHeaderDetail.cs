using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class GoodReceiptHeaderDetail
    {
        [DataMember]
        public string GoodReceiptDetail { get; set; }
        [DataMember]
        public bool? OrderCertificateRequired { get; set; }
        [DataMember]
        public string OrderCertificateReceived { get; set; }
        [DataMember]
        public DateTime? LastReceivedDate { get; set; }
        [DataMember]
        public string LastReceivedPort { get; set; }
        [DataMember]
        public string OrderNotes { get; set; }
    }
}
