/*
 * Describes a freight order with its supplier, delivery target, totals for volume, weight and
 * pieces, and its cargo lines as FreightCargoDetail items.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class FreightOrderDetail
    {
        [DataMember]
        public string OfhId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public decimal? CBM { get; set; }
        [DataMember]
        public decimal? Weight { get; set; }
        [DataMember]
        public int? Pieces { get; set; }
        [DataMember]
        public DateTime? ExpectedDeliveryDate { get; set; }
        [DataMember]
        public string FreightCode { get; set; }
        [DataMember]
        public string FreightSupplier { get; set; }
        [DataMember]
        public string DeliveryTo { get; set; }
        [DataMember]
        public string CompanyType { get; set; }
        /// <summary>
        /// The property has the same name as its element type, FreightCargoDetail. The CBM, Weight
        /// and Pieces totals above are set separately and are not computed from this list here.
        /// </summary>
        [DataMember]
        public System.Collections.Generic.List<FreightCargoDetail> FreightCargoDetail { get; set; }
    }
}
