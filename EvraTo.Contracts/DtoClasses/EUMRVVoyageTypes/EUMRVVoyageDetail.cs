/*
 * Carries one voyage record's reported figures as a data contract: cargo carried, fuel consumption
 * and emissions per fuel type, distance, time at sea, transport work, and per-distance and
 * per-transport-work ratios. The numbers come in two parallel sets, one prefixed EvdAnchor and one
 * plain Evd. Each quantity is a nullable decimal, so an unreported figure is null rather than 0.
 * No value is computed here: the ratios arrive already calculated and nothing checks them against
 * their inputs.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.EUMRVVoyageTypes
{
    [DataContract]
    public class EUMRVVoyageDetail
    {
        [DataMember]
        public string GroupId { get; set; }
        /// <summary>
        /// Cargo carried comes in three variants suffixed Mt, M3 and Pax. The transport work and
        /// per-transport-work fields use the same three suffixes, so each ratio pairs with the
        /// cargo variant of the same suffix.
        /// </summary>
        [DataMember]
        public decimal? EvdCargoCarriedInMt { get; set; }
        [DataMember]
        public decimal? EvdCargoCarriedInM3 { get; set; }
        /// <summary>
        /// The EvdAnchor group repeats the fuel, emission, distance, transport-work and ratio
        /// figures of the plain Evd group as a separate set. Its distance is named
        /// EvdAnchorDistance, while the plain set uses EvdDistTravelled.
        /// </summary>
        [DataMember]
        public decimal? EvdAnchorMgoconsumption { get; set; }
        [DataMember]
        public decimal? EvdAnchorCo2EmisPerTranspWorkInM3 { get; set; }
        [DataMember]
        public decimal? EvdAnchorCo2EmisPerTranspWorkInMt { get; set; }
        [DataMember]
        public decimal? EvdAnchorCo2EmisPerTranspWorkInPax { get; set; }
        [DataMember]
        public decimal? EvdAnchorCo2EmissionPerDistance { get; set; }
        [DataMember]
        public decimal? EvdAnchorDistance { get; set; }
        [DataMember]
        public decimal? EvdAnchorFuelConsPerDistance { get; set; }
        [DataMember]
        public decimal? EvdAnchorFuelConsPerTranspWorkInM3 { get; set; }
        [DataMember]
        public decimal? EvdAnchorFuelConsPerTranspWorkInMt { get; set; }
        [DataMember]
        public decimal? EvdAnchorFuelConsPerTranspWorkInPax { get; set; }
        [DataMember]
        public decimal? EvdAnchorHshfoconsumption { get; set; }
        [DataMember]
        public decimal? EvdAnchorHshfoemission { get; set; }
        [DataMember]
        public decimal? EvdAnchorLngconsumption { get; set; }
        [DataMember]
        public decimal? EvdAnchorLngemission { get; set; }
        [DataMember]
        public decimal? EvdAnchorLshfoconsumption { get; set; }
        [DataMember]
        public decimal? EvdAnchorLshfoemission { get; set; }
        [DataMember]
        public decimal? EvdAnchorMdoconsumption { get; set; }
        [DataMember]
        public decimal? EvdAnchorMdoemission { get; set; }
        [DataMember]
        public decimal? EvdAnchorMgoemission { get; set; }
        [DataMember]
        public decimal? EvdAnchorTransportWorkInM3 { get; set; }
        [DataMember]
        public decimal? EvdAnchorTransportWorkInMt { get; set; }
        [DataMember]
        public decimal? EvdAnchorTransportWorkInPax { get; set; }
        /// <summary>
        /// EvdBallast, EvdBreakOrAnchorHrs and EvdTimeAtSea have no EvdAnchor counterpart.
        /// </summary>
        [DataMember]
        public decimal? EvdBallast { get; set; }
        [DataMember]
        public decimal? EvdBreakOrAnchorHrs { get; set; }
        [DataMember]
        public decimal? EvdCargoCarriedInPax { get; set; }
        /// <summary>
        /// Ratios are stored values, not computed properties. For example, changing
        /// EvdDistTravelled from 100 to 200 leaves EvdFuelConsPerDistance at whatever value was
        /// sent until the sender recalculates it.
        /// </summary>
        [DataMember]
        public decimal? EvdCo2EmisPerTranspWorkInM3 { get; set; }
        [DataMember]
        public decimal? EvdCo2EmisPerTranspWorkInMt { get; set; }
        [DataMember]
        public decimal? EvdCo2EmisPerTranspWorkInPax { get; set; }
        [DataMember]
        public decimal? EvdCo2EmissionPerDistance { get; set; }
        [DataMember]
        public decimal? EvdDistTravelled { get; set; }
        [DataMember]
        public decimal? EvdFuelConsPerDistance { get; set; }
        [DataMember]
        public decimal? EvdFuelConsPerTranspWorkInM3 { get; set; }
        [DataMember]
        public decimal? EvdFuelConsPerTranspWorkInMt { get; set; }
        [DataMember]
        public decimal? EvdFuelConsPerTranspWorkInPax { get; set; }
        /// <summary>
        /// Consumption and emission come in pairs for five fuel types, Hshfo, Lng, Lshfo, Mdo and
        /// Mgo, each a separate nullable field. There is no total field, so a caller that sums them
        /// must handle nulls explicitly: adding a null decimal? to 5.0 yields null, not 5.0.
        /// </summary>
        [DataMember]
        public decimal? EvdHshfoconsumption { get; set; }
        [DataMember]
        public decimal? EvdHshfoemission { get; set; }
        [DataMember]
        public decimal? EvdLngconsumption { get; set; }
        [DataMember]
        public decimal? EvdLngemission { get; set; }
        [DataMember]
        public decimal? EvdLshfoconsumption { get; set; }
        [DataMember]
        public decimal? EvdLshfoemission { get; set; }
        [DataMember]
        public decimal? EvdMdoconsumption { get; set; }
        [DataMember]
        public decimal? EvdMdoemission { get; set; }
        [DataMember]
        public decimal? EvdMgoconsumption { get; set; }
        [DataMember]
        public decimal? EvdMgoemission { get; set; }
        [DataMember]
        public decimal? EvdTimeAtSea { get; set; }
        [DataMember]
        public decimal? EvdTransportWorkInM3 { get; set; }
        [DataMember]
        public decimal? EvdTransportWorkInMt { get; set; }
        [DataMember]
        public decimal? EvdTransportWorkInPax { get; set; }
        [DataMember]
        public string ArrivalPortName { get; set; }
        [DataMember]
        public string EvdActivityType { get; set; }
        /// <summary>
        /// Arrival and departure dates are both nullable, and nothing here checks their order.
        /// </summary>
        [DataMember]
        public DateTime? EvdArrivalDate { get; set; }
        [DataMember]
        public DateTime? EvdDepartureDate { get; set; }
        /// <summary>
        /// IsarrivalPortEU and IsDeparturePortEU are plain bools defaulting to false, so an omitted
        /// flag cannot be told apart from an explicit false.
        /// </summary>
        [DataMember]
        public bool IsarrivalPortEU { get; set; }
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string DestinationPortName { get; set; }
        /// <summary>
        /// Ports appear both as Evd-prefixed strings (EvdArrivalPort, EvdDestPort) and as separate
        /// name strings (ArrivalPortName, DestinationPortName), and nothing ties the two together
        /// here.
        /// </summary>
        [DataMember]
        public string EvdArrivalPort { get; set; }
        [DataMember]
        public string EvdCargoDescription { get; set; }
        [DataMember]
        public string EvdCharterId { get; set; }
        [DataMember]
        public string EvdDestPort { get; set; }
        [DataMember]
        public string EvdId { get; set; }
        [DataMember]
        public string EvhId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string CharterRefNumber { get; set; }
        [DataMember]
        public string TradeType { get; set; }
        /// <summary>
        /// CargoDescription and EvdCargoDescription are separate members, each serialized
        /// independently.
        /// </summary>
        [DataMember]
        public string CargoDescription { get; set; }
        /// <summary>
        /// These two flags are bool?, so null is a third state distinct from false. No DataMember
        /// in this type sets a Name, so renaming any property changes its serialized member name.
        /// </summary>
        [DataMember]
        public bool? IsCargoMandetory { get; set; }
        [DataMember]
        public bool? IsFuelConsumptionMandetory { get; set; }
        [DataMember]
        public bool EvdAtBerth { get; set; }
        [DataMember]
        public bool EvdDeleted { get; set; }
        [DataMember]
        public bool IsDeparturePortEU { get; set; }
        [DataMember]
        public bool IsAnchorageEvent { get; set; }
        [DataMember]
        public bool HasCargoComment { get; set; }
        /// <summary>
        /// IsIncluded, like the other non-nullable bools here, arrives as false when omitted.
        /// </summary>
        [DataMember]
        public bool IsIncluded { get; set; }
    }
}
