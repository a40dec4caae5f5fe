using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Common;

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
