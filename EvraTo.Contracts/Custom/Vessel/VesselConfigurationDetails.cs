/*
 * Holds per-vessel settings, mostly true/false feature switches plus two string identifiers and
 * one integer, as a serializable data contract. It has no behavior, so every value is whatever the
 * sender or caller sets.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Vessel
{
    /// <summary>
    /// With DataContract, serializers include only members marked DataMember, so a new property
    /// without that attribute is left out of the serialized data.
    /// </summary>
    [DataContract]
    public class VesselConfigurationDetails
    {
        [DataMember]
        public bool PMSWorkOrdersCanUseRiskAssessment { get; set; }
        [DataMember]
        public bool HasAccessToWorkPlanningMenu { get; set; }
        [DataMember]
        public bool IsEnableJobSurveyCode { get; set; }
        [DataMember]
        public bool EnableHseAndSafetyPrecautionsInSWO { get; set; }
        [DataMember]
        public bool HasAccessToEPermitMenu { get; set; }
        [DataMember]
        public bool ToolboxTalkCrewAcknowledgementWithPINPassword { get; set; }
        /// <summary>
        /// Strings default to null when not set or not sent, so readers should allow for null.
        /// </summary>
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public bool DefectRiskAndSafetyMandatory { get; set; }
        /// <summary>
        /// Unlike the other flags this one is nullable, so an unset value stays null rather than
        /// false, and readers must handle all three states.
        /// </summary>
        [DataMember]
        public bool? HasAccessToVPlatform { get; set; }
        [DataMember]
        public bool HasHotelDefectManager { get; set; }
        [DataMember]
        public bool HasEngineLogBook { get; set; }
        [DataMember]
        public string VseId { get; set; }
        [DataMember]
        public bool IsEnableBelvitoCatalogue { get; set; }
        [DataMember]
        public bool HasAccessToVLink { get; set; }
        [DataMember]
        public bool DonotShowServiceSparesInInventoryValueReport { get; set; }
        [DataMember]
        public bool EnableCargoBoilOffForConsumption { get; set; }
        [DataMember]
        public bool DefectCausationManadatory { get; set; }
        [DataMember]
        public bool DefectCorrectiveActionManadatory { get; set; }
        [DataMember]
        public bool RequiredEformForReportWorkDone { get; set; }
        [DataMember]
        public bool CrewAcknowledgementMandatoryForToolboxTalk { get; set; }
        [DataMember]
        public bool ConsiderRiskFactorInJsaWorkflow { get; set; }
        [DataMember]
        public bool NewTreeWithComponentHierarchy { get; set; }
        /// <summary>
        /// An int rather than a flag; it is 0 when never assigned.
        /// </summary>
        [DataMember]
        public int InspectionVersionNoInt { get; set; }
    }
}
