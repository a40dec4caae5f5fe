/*
 * Holds extra vessel details as an LLBLGen entity: insurance amounts, dates and deductibles, fuel
 * consumptions, deck and manifold figures, equipment counts and CII flags, nearly all nullable.
 * The string ids CompanyId, VesInsBroker, VesInsHmlead and VesInsFddclub sit beside CompanyEntity
 * references for the broker, hull machinery lead and FDD club, and there is also a VesselEntity
 * reference. Ids and references are separate properties that nothing here keeps in step.
 */
using System;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.DataServices.ShipSure.DAL.EntityClasses
{
    public class VesselExtraInfoEntity : EntityBase2
    {
        /// <summary>
        /// Insurance amounts are decimal while the VesCons consumptions and speeds are float, so
        /// the two groups round differently.
        /// </summary>
        public decimal? VesInsHmAmount { get; set; }
        public decimal? VesInsHmDeduct { get; set; }
        public decimal? VesInsIncrValue { get; set; }
        public decimal? VesInsLhAmount { get; set; }
        public decimal? VesInsLhDaily { get; set; }
        public decimal? VesInsTlv { get; set; }
        public decimal? VesInsWarRisk { get; set; }
        public Guid? Rowguid { get; set; }
        public bool? VesApplicableForCii { get; set; }
        public int? VesAvComplement { get; set; }
        public decimal? VesBoilerPerDayConsumption { get; set; }
        public bool? VesComponentDualModeApplicable { get; set; }
        /// <summary>
        /// A float keeps about seven significant digits, so sums of these can drift where decimal
        /// fields would not.
        /// </summary>
        public float? VesConsDo { get; set; }
        public float? VesConsFo { get; set; }
        public float? VesConsGo { get; set; }
        public bool? VesConsiderForCiiPwa { get; set; }
        public int? VesContAllTier { get; set; }
        public decimal? VesDeckArea { get; set; }
        public int? VesDeckCapacity { get; set; }
        public decimal? VesDeckStrength { get; set; }
        public decimal? VesDefaultReeferMepc { get; set; }
        public decimal? VesDistanceFromMidshift { get; set; }
        public decimal? VesFcChemicalTanker { get; set; }
        public decimal? VesFiVseSelfUnloader { get; set; }
        public decimal? VesGeneratorPerDayConsumption { get; set; }
        public decimal? VesHeightOfDeck { get; set; }
        public bool? VesIceclass { get; set; }
        public decimal? VesIceclassValue { get; set; }
        public decimal? VesInertGasPerDayConsumption { get; set; }
        /// <summary>
        /// A nullable enum from the shared Vessel enumerations, so null, meaning nothing stored, is
        /// distinct from every enum member.
        /// </summary>
        public VesselInsurancePlacedBy? VesInsBy { get; set; }
        public int? VesInsLhDays { get; set; }
        /// <summary>
        /// An int, while VesInsHmDeduct above is a decimal, so comparing the two deductibles needs
        /// a conversion.
        /// </summary>
        public int? VesInsLhDeduct { get; set; }
        public DateTime? VesInsValid { get; set; }
        public bool? VesIsProjectCargoRequired { get; set; }
        public DateTime? VesIwsDate { get; set; }
        public float? VesKeelHatchcover { get; set; }
        public float? VesKeelMasthead { get; set; }
        public DateTime? VesLatestVersionInstalledDate { get; set; }
        public int? VesNoOfAftManifolds { get; set; }
        public int? VesNoOfAssignedVessels { get; set; }
        public int? VesNoOfCabins { get; set; }
        public int? VesNoOfDeck { get; set; }
        public int? VesNoOfForeManifolds { get; set; }
        public int? VesNoOfManifolds { get; set; }
        public int? VesNoOfPassengers { get; set; }
        public int? VesNumOfBoilerGenerator { get; set; }
        public int? VesNumOfDieselGenerator { get; set; }
        public int? VesNumOfFreshWaterGenerator { get; set; }
        public int? VesNumOfIgs { get; set; }
        public int? VesNumOfIncinerationGenerator { get; set; }
        public int? VesNumOfMainEngine { get; set; }
        public int? VesNumOfShaftGenerator { get; set; }
        public int? VesNumOfTurboGenerator { get; set; }
        public int? VesProfileAttachmentSizeLimitInKb { get; set; }
        public decimal? VesRchemicalTanker { get; set; }
        public decimal? VesReferenceCii { get; set; }
        public decimal? VesSfocvalue { get; set; }
        public float? VesSpeedBall { get; set; }
        public float? VesSpeedLoad { get; set; }
        public decimal? VesStstankerValue { get; set; }
        public string CompanyId { get; set; }
        public VesselEntity Vessel { get; set; }
        public string LmrId { get; set; }
        public string VesInsHmlead { get; set; }
        public string VesInsFddclub { get; set; }
        public string VesInsBroker { get; set; }
        /// <summary>
        /// Each CompanyEntity reference may be null even when its matching id string above is set.
        /// </summary>
        public CompanyEntity CompanyInsuranceBroker { get; set; }
        public CompanyEntity CompanyHullMachineryLead { get; set; }
        public CompanyEntity CompanyFDDClub { get; set; }
    }
}
