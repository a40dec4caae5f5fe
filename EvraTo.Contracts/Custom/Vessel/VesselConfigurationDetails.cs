using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Vessel
{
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
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string DefectRiskAndSafetyMandatory { get; set; }
        [DataMember]
        public bool? HasAccessToVPlatform { get; set; }
        [DataMember]
        public string HasHotelDefectManager { get; set; }
        [DataMember]
        public string HasEngineLogBook { get; set; }
        [DataMember]
        public string VseId { get; set; }
        [DataMember]
        public bool IsEnableBelvitoCatalogue { get; set; }
        [DataMember]
        public string HasAccessToVLink { get; set; }
        [DataMember]
        public string DonotShowServiceSparesInInventoryValueReport { get; set; }
        [DataMember]
        public string EnableCargoBoilOffForConsumption { get; set; }
        [DataMember]
        public string DefectCausationManadatory { get; set; }
        [DataMember]
        public string DefectCorrectiveActionManadatory { get; set; }
        [DataMember]
        public string RequiredEformForReportWorkDone { get; set; }
        [DataMember]
        public string CrewAcknowledgementMandatoryForToolboxTalk { get; set; }
        [DataMember]
        public string ConsiderRiskFactorInJsaWorkflow { get; set; }
        [DataMember]
        public string NewTreeWithComponentHierarchy { get; set; }
        [DataMember]
        public string InspectionVersionNoInt { get; set; }
    }
}
