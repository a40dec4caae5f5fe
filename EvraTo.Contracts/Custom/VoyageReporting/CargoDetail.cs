/*
 * Carries one cargo record for a voyage report: four CDL stage pairs (Arr, Dep, Dis, Load) of unit
 * count and weight, the ShipFigure, ShipBolFigure and ShoreFigure readings, and charterer, shipper
 * and port details. Numeric members are nullable, so an unreported figure can be told apart from
 * zero.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class CargoDetail
    {
        /// <summary>
        /// Each CDL stage has an int? unit count and a decimal? weight. The two are independent, so
        /// one can be set without the other.
        /// </summary>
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
        /// <summary>
        /// Cargodeleted is nullable: null means the flag was not sent, which differs from false.
        /// </summary>
        [DataMember]
        public bool? Cargodeleted { get; set; }
        [DataMember]
        public DateTime? CrgDate { get; set; }
        [DataMember]
        public bool? IsDefaultTank { get; set; }
        [DataMember]
        public decimal? Quantity { get; set; }
        /// <summary>
        /// These three figures are float?, while Quantity and the CDL weights are decimal?, so
        /// comparing them needs an explicit cast and may show float rounding.
        /// </summary>
        [DataMember]
        public float? ShipBolFigure { get; set; }
        [DataMember]
        public float? ShipFigure { get; set; }
        [DataMember]
        public float? ShoreFigure { get; set; }
        [DataMember]
        public string CargoId { get; set; }
        [DataMember]
        public string CargoTypeId { get; set; }
        [DataMember]
        public string CompartmentName { get; set; }
        [DataMember]
        public string ChartererId { get; set; }
        [DataMember]
        public string ChartererName { get; set; }
        [DataMember]
        public string Consign { get; set; }
        [DataMember]
        public string Shipper { get; set; }
        [DataMember]
        public string ShipperReceiver { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string PortCountryCode { get; set; }
        [DataMember]
        public string LetterOfProtest { get; set; }
        [DataMember]
        public string Unit { get; set; }
        [DataMember]
        public string CargoTypeName { get; set; }
    }
}
