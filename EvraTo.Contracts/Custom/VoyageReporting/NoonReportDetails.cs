/*
 * Gathers all sections of one noon report: navigation, weather, drafts, slip and power,
 * consumption and ROB, fresh water and lube oil, and fuel ROB. It adds lists of 24-hour weather,
 * running hours, sea passage breaks, synopses and comments, and status flags for verification,
 * acknowledgement, off-hire and data correction. ExternalIntegrationResponse reuses this type for
 * both its noon report and EOSP details.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.DtoClasses;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class NoonReportDetails
    {
        [DataMember]
        public NoonReportNavigation NoonReportNvaigation { get; set; }
        /// <summary>
        /// Unlike the other flags, SPAIsIncompleteEvent is nullable, so it alone can be absent.
        /// </summary>
        [DataMember]
        public bool? SPAIsIncompleteEvent { get; set; }
        [DataMember]
        public string PlkIdEventVerificationStatus { get; set; }
        [DataMember]
        public NoonReportWeather NoonReportWeather { get; set; }
        [DataMember]
        public NoonReportVesselDraft NoonReportVesselDraft { get; set; }
        [DataMember]
        public NoonReportSlipAndPowerOutput NoonReportSlipAndPowerOutput { get; set; }
        [DataMember]
        public NoonReportConsumptionCapacityRob NoonReportConsumptionCapacityRob { get; set; }
        [DataMember]
        public NoonReportFreshWaterLubeOil NoonReportFreshWaterLubeOil { get; set; }
        [DataMember]
        public EvraTo.Framework.Common.Model.Marine.Vessel.NoonReportFuelRob FuelRob { get; set; }
        /// <summary>
        /// EventXMLDetails has no data members, so this member serializes either empty or null.
        /// </summary>
        [DataMember]
        public EventXMLDetails EventDetails { get; set; }
        [DataMember]
        public bool IsAcknowledged { get; set; }
        [DataMember]
        public string SpaId { get; set; }
        [DataMember]
        public bool SpaOffHire { get; set; }
        [DataMember]
        public string PlkIdOffHireType { get; set; }
        /// <summary>
        /// IsDataCorrected and ReasonForDataCorrection are separate members, and nothing in this
        /// type requires a reason when the flag is true.
        /// </summary>
        [DataMember]
        public bool IsDataCorrected { get; set; }
        [DataMember]
        public string ReasonForDataCorrection { get; set; }
        [DataMember]
        public string ValidationComment { get; set; }
        [DataMember]
        public List<NoonReport24Hweather> NoonReport24Weather { get; set; }
        [DataMember]
        public List<VoyageRunningHour> VoyageRunningHourList { get; set; }
        [DataMember]
        public List<SeaPassageBreak> SeaPassageBreaks { get; set; }
        [DataMember]
        public List<SeapassageNoonSynopsis> NoonSynopsis { get; set; }
        [DataMember]
        public List<NoonReportComment> NoonComments { get; set; }
    }
}
