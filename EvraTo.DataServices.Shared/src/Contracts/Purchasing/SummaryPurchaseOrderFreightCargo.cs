/*
 * Freight and cargo totals of a purchase order summary: weight, pieces, volume and base amount,
 * plus the freight order's company, number, transport mode, AWB reference and vessel currency.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class SummaryPurchaseOrderFreightCargo
    {
        /// <summary>
        /// The totals are nullable, so a missing total stays null rather than reading as zero.
        /// </summary>
        [DataMember]
        public decimal? TotalWeight { get; set; }

        [DataMember]
        public int? TotalPieces { get; set; }

        [DataMember]
        public decimal? TotalCBM { get; set; }

        [DataMember]
        public decimal? TotalBaseAmount { get; set; }

        [DataMember]
        public string TransportMode { get; set; }

        [DataMember]
        public string FreightCoyId { get; set; }

        [DataMember]
        public string FreightOrderNumber { get; set; }

        [DataMember]
        public string FreightTransportMode { get; set; }

        [DataMember]
        public string FreightAWBReferenceNumber { get; set; }

        [DataMember]
        public string VesselCurrency { get; set; }
    }
}
