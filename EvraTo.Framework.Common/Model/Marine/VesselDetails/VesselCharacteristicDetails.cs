/*
 * Holds a vessel's characteristic figures for one profile type as a data contract. Service speed,
 * daily fuel, the Mcr and Ncr values with their revolutions, and electrical load each appear
 * twice: once as nullable ints and once, with a New prefix, as nullable decimals. Decimal-only
 * figures such as VcsEexi and the equipment values sit beside them.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselDetails
{
    [DataContract]
    public class VesselCharacteristicDetails
    {
        [DataMember]
        public string VcsVesProfileType { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VcsId { get; set; }
        /// <summary>
        /// This is a nullable int, while VcsNewServiceSpeed is a nullable decimal. Copying the New
        /// value here needs an explicit cast that truncates, so 14.7 becomes 14.
        /// </summary>
        [DataMember]
        public int? VcsServiceSpeed { get; set; }
        [DataMember]
        public int? VcsDailyFuelConsump { get; set; }
        [DataMember]
        public int? VcsMcr { get; set; }
        [DataMember]
        public int? VcsMcrrevolution { get; set; }
        [DataMember]
        public int? VcsNcr { get; set; }
        [DataMember]
        public int? VcsNcrrevolution { get; set; }
        [DataMember]
        public int? VcsElectricalLoad { get; set; }
        [DataMember]
        public decimal? VcsOilyWaterSeparator { get; set; }
        [DataMember]
        public decimal? VcsIncinerator { get; set; }
        [DataMember]
        public decimal? VcsOdme { get; set; }
        [DataMember]
        public decimal? VcsNewMcr { get; set; }
        [DataMember]
        public decimal? VcsNewMcrrevolution { get; set; }
        [DataMember]
        public decimal? VcsNewNcr { get; set; }
        [DataMember]
        public decimal? VcsNewNcrrevolution { get; set; }
        [DataMember]
        public decimal? VcsNewElectricalLoad { get; set; }
        [DataMember]
        public decimal? VcsNewServiceSpeed { get; set; }
        [DataMember]
        public decimal? VcsNewDailyFuelConsump { get; set; }
        [DataMember]
        public decimal? VcsEnergyEfficiencyDesignIndex { get; set; }
        [DataMember]
        public decimal? VcsEexi { get; set; }
        [DataMember]
        public decimal? VcsShipAtBerth { get; set; }
    }
}
