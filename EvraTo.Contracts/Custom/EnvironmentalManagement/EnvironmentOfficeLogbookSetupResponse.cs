/*
 * Returns, for a vessel and logbook type, whether the logbook is applicable and activated, along
 * with descriptive vessel details and flags for which checkboxes and callouts to show. It uses
 * only strings, bools and one nullable decimal and imports no enumeration namespace, so it has no
 * dependency on the shared enumerations.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class EnvironmentOfficeLogbookSetupResponse
    {
        [DataMember]
        public bool IsLogbookActivated { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string LogbookTypeId { get; set; }
        [DataMember]
        public string VesselShipsureVersion { get; set; }
        [DataMember]
        public string ActivationDescription { get; set; }
        [DataMember]
        public string ActivationMessage { get; set; }
        [DataMember]
        public string ElsId { get; set; }
        /// <summary>
        /// IsLogbookApplicable and IsLogbookActivated are separate flags, and this type does not
        /// prevent a logbook from being activated while marked not applicable.
        /// </summary>
        [DataMember]
        public bool IsLogbookApplicable { get; set; }
        [DataMember]
        public string PrimaryClassSociety { get; set; }
        [DataMember]
        public string TechnicalOffice { get; set; }
        [DataMember]
        public string VesselFlag { get; set; }
        [DataMember]
        public string VesselImoNumber { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VesselType { get; set; }
        [DataMember]
        public string LogbookTypeName { get; set; }
        /// <summary>
        /// SortOrder is a nullable decimal, so an entry with no sort value arrives as null rather
        /// than 0.
        /// </summary>
        [DataMember]
        public decimal? SortOrder { get; set; }
        [DataMember]
        public bool IsAuditVCalloutVisible { get; set; }
        [DataMember]
        public bool IsCheckboxVisibleGrb { get; set; }
        [DataMember]
        public bool IsCheckboxVisiblePartA { get; set; }
        [DataMember]
        public bool IsCheckboxVisiblePartB { get; set; }
        [DataMember]
        public bool IsCheckboxVisibleRB { get; set; }
        [DataMember]
        public bool IsCheckboxVisibleWasteWater { get; set; }
        [DataMember]
        public bool IsCheckedVisibleWaterBallastLogBook { get; set; }
    }
}
