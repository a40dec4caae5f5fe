/*
 * Request for QR code summary statistics of one vessel, filtered by a QrCodeType from the shared
 * document enumerations.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Document;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class GetQRCodeSummaryStatsRequest
    {
        [DataMember]
        public QrCodeType CodeType { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
