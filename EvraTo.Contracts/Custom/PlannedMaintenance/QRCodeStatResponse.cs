/*
 * Serializable reply carrying QR code counts: generated, pending and total records, each a plain
 * int that reads 0 when not sent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class QRCodeStatResponse
    {
        [DataMember]
        public int GeneratedQRCodeCount { get; set; }
        [DataMember]
        public int PendingQRCodeCount { get; set; }
        [DataMember]
        public int TotalRecords { get; set; }
    }
}
