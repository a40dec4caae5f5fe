/*
 * Carries one sea-passage report row for serialization: course, distance, speed, Rpm and TrueSlip
 * readings, per-fuel consumption and ROB figures, fresh-water and lube-oil values, loaded and
 * ballast charter requirement pairs, two lists of PortEventAttributeData and a set of identifier
 * strings. Most numeric members are nullable, so an unreported value travels as null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.DataServiceContracts.Custom.VoyageReporting;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class SeaPassageReportDetails
    {
        /// <summary>
        /// FuelConsumptions and CharterConsumptions share the element type PortEventAttributeData,
        /// written with its full namespace although a using directive for it is present; both lists
        /// are null until assigned, so readers have to check before iterating.
        /// </summary>
        [DataMember]
        public List<EvraTo.Framework.Common.DataServiceContracts.Custom.VoyageReporting.PortEventAttributeData> FuelConsumptions { get; set; }
        [DataMember]
        public DateTime? Date { get; set; }
        [DataMember]
        public float? Course { get; set; }
        [DataMember]
        public float? Distance { get; set; }
        [DataMember]
        public float? DistanceToGo { get; set; }
        [DataMember]
        public float? Speed { get; set; }
        [DataMember]
        public float? Rpm { get; set; }
        [DataMember]
        public float? TrueSlip { get; set; }
        [DataMember]
        public float? Fo { get; set; }
        [DataMember]
        public float? Lsfo { get; set; }
        [DataMember]
        public float? Do { get; set; }
        [DataMember]
        public float? Go { get; set; }
        /// <summary>
        /// Unlike the nullable figures around them, the two FreshWaterConsumption fields are plain
        /// float, so an unset value serializes as 0 and cannot be told apart from a reported zero;
        /// the same holds for LiquefiedNaturalGas, LiquefiedNaturalGasCargo, LNG, LNGCargo and
        /// BreakDistance.
        /// </summary>
        [DataMember]
        public float FreshWaterConsumptionDomestic { get; set; }
        /// <summary>
        /// The DataMember attribute gives no Name, so the property name as spelled is the
        /// serialized element name, and renaming it changes the contract.
        /// </summary>
        [DataMember]
        public float FreshWaterConsumptionTechnial { get; set; }
        [DataMember]
        public float? FWDomesticROB { get; set; }
        [DataMember]
        public float? FWTechnicalROB { get; set; }
        [DataMember]
        public float? GeneralLubOilConsumption { get; set; }
        [DataMember]
        public float LiquefiedNaturalGas { get; set; }
        [DataMember]
        public float LiquefiedNaturalGasCargo { get; set; }
        /// <summary>
        /// Charter requirement fields come in Loaded and Ballast pairs for speed, Fo, Lsfo, Do, Go
        /// and, further down, LNG.
        /// </summary>
        [DataMember]
        public float? SpeedCharterRequirementLoaded { get; set; }
        [DataMember]
        public float? SpeedCharterRequirementBallast { get; set; }
        [DataMember]
        public float? FoCharterRequirementLoaded { get; set; }
        [DataMember]
        public float? FoCharterRequirementBallast { get; set; }
        [DataMember]
        public float? LsfoCharterRequirementLoaded { get; set; }
        [DataMember]
        public float? LsfoCharterRequirementBallast { get; set; }
        [DataMember]
        public float? DoCharterRequirementLoaded { get; set; }
        [DataMember]
        public float? DoCharterRequirementBallast { get; set; }
        [DataMember]
        public float? GoCharterRequirementLoaded { get; set; }
        [DataMember]
        public float? GoCharterRequirementBallast { get; set; }
        /// <summary>
        /// WindSpeed and OtherDistance are decimal while the other measurements are float; C# has
        /// no implicit conversion between the two, so mixing them in arithmetic needs an explicit
        /// cast.
        /// </summary>
        [DataMember]
        public decimal? WindSpeed { get; set; }
        [DataMember]
        public float? FOROB { get; set; }
        [DataMember]
        public float? LSFOROB { get; set; }
        [DataMember]
        public float? GOROB { get; set; }
        [DataMember]
        public float? DOROB { get; set; }
        [DataMember]
        public float? LNGROB { get; set; }
        [DataMember]
        public float? LNGCargoROB { get; set; }
        /// <summary>
        /// LNG and LNGCargo are separate members from LiquefiedNaturalGas and
        /// LiquefiedNaturalGasCargo; nothing here keeps the pairs equal.
        /// </summary>
        [DataMember]
        public float LNG { get; set; }
        [DataMember]
        public float LNGCargo { get; set; }
        [DataMember]
        public float? LNGCharterRequirementLoaded { get; set; }
        [DataMember]
        public float? LNGCharterRequirementBallast { get; set; }
        [DataMember]
        public float BreakDistance { get; set; }
        [DataMember]
        public float? AuxLubOilConsumption { get; set; }
        [DataMember]
        public float? CloLubOilConsumption { get; set; }
        [DataMember]
        public float? CrankLubOilConsumption { get; set; }
        /// <summary>
        /// IsNoonIncomplete and SpaRouteChanged are bool?, so each has three states: true, false
        /// and not reported.
        /// </summary>
        [DataMember]
        public bool? IsNoonIncomplete { get; set; }
        [DataMember]
        public bool? SpaRouteChanged { get; set; }
        [DataMember]
        public decimal? OtherDistance { get; set; }
        [DataMember]
        public string CharterId { get; set; }
        [DataMember]
        public List<EvraTo.Framework.Common.DataServiceContracts.Custom.VoyageReporting.PortEventAttributeData> CharterConsumptions { get; set; }
        [DataMember]
        public string TimeSailed { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string SeaPostionActivityId { get; set; }
        [DataMember]
        public string PositionListId { get; set; }
        [DataMember]
        public string PositionListActivityType { get; set; }
        [DataMember]
        public string DvrId { get; set; }
        [DataMember]
        public string PlkIdEventVerificationStatus { get; set; }
    }
}
