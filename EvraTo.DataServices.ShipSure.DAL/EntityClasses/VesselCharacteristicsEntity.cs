/*
 * An LLBLGen entity of vessel characteristics: mostly nullable engine, speed, load, fuel and
 * equipment figures, with a row GUID, an update time and a profile type string.
 */
using System;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.DataServices.ShipSure.DAL.EntityClasses
{
    public class VesselCharacteristicsEntity : EntityBase2
    {
        public Guid Rowguid { get; set; }
        /// <summary>
        /// A nullable byte, not a bool like the Ums flags below, so callers compare it with
        /// numbers.
        /// </summary>
        public byte? VcsAlcoholProhibited { get; set; }
        public int? VcsDailyFuelConsump { get; set; }
        public int? VcsElectricalLoad { get; set; }
        public decimal? VcsIncinerator { get; set; }
        /// <summary>
        /// Several measures appear twice, as an int here and as a decimal with a New prefix below
        /// (VcsMcr and VcsNewMcr, for example), and nothing here keeps the pairs in step.
        /// </summary>
        public int? VcsMcr { get; set; }
        public int? VcsMcrrevolution { get; set; }
        public int? VcsMepower { get; set; }
        public int? VcsNcr { get; set; }
        public int? VcsNcrrevolution { get; set; }
        public int? VcsNoOfEngines { get; set; }
        public decimal? VcsOdme { get; set; }
        public decimal? VcsOilyWaterSeparator { get; set; }
        public int? VcsRpm { get; set; }
        public int? VcsServiceSpeed { get; set; }
        public bool? VcsUmsfitted { get; set; }
        public bool? VcsUmsworking { get; set; }
        /// <summary>
        /// Non-nullable, so it reads DateTime.MinValue until assigned.
        /// </summary>
        public DateTime VcsUpdatedOn { get; set; }
        public decimal? VcsNewMcrrevolution { get; set; }
        public decimal? VcsNewNcrrevolution { get; set; }
        public decimal? VcsNewElectricalLoad { get; set; }
        public decimal? VcsNewNcr { get; set; }
        public decimal? VcsNewServiceSpeed { get; set; }
        public decimal? VcsNewMcr { get; set; }
        public decimal? VcsNewDailyFuelConsump { get; set; }
        public decimal? VcsEnergyEfficiencyDesignIndex { get; set; }
        public string VcsVesProfileType { get; set; }
    }
}
