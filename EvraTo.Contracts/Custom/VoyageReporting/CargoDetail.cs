using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class CargoDetail
    {
        [DataMember]
        public int? CDLArrNoOfUnit { get; set; }
        [DataMember]
        public decimal? CDLArrWeight { get; set; }
        [DataMember]
        public int? CDLDepNoOfUnit { get; set; }
        [DataMember]
        public decimal? CDLDepWeight { get; set; }
        [DataMember]
        public int? CDLDisNoOfUnit { get; set; }
        [DataMember]
        public decimal? CDLDisWeight { get; set; }
        [DataMember]
        public int? CDLLoadNoOfUnit { get; set; }
        [DataMember]
        public decimal? CDLLoadWeight { get; set; }
        [DataMember]
        public bool? Cargodeleted { get; set; }
        [DataMember]
        public DateTime? CrgDate { get; set; }
        [DataMember]
        public bool? IsDefaultTank { get; set; }
        [DataMember]
        public decimal? Quantity { get; set; }
        [DataMember]
        public float? ShipBolFigure { get; set; }
        [DataMember]
        public float? ShipFigure { get; set; }
        [DataMember]
        public float? ShoreFigure { get; set; }
    }
}
