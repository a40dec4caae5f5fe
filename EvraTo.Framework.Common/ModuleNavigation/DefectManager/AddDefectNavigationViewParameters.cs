using EvraTo.Framework.Common.Model.Marine;
namespace EvraTo.Framework.Common.ModuleNavigation.DefectManager
{
    /// <summary>
    /// The values a view of the DefectManager area is opened with.
    /// </summary>
    public class AddDefectNavigationViewParameters
    {
        /// <summary>
        /// Gets or sets VesselId.
        /// </summary>
        public string VesselId { get; set; }

        /// <summary>
        /// Gets or sets ComponentId.
        /// </summary>
        public string ComponentId { get; set; }

        /// <summary>
        /// Gets or sets ParentComponentIdKey.
        /// </summary>
        public string ParentComponentIdKey { get; set; }

        /// <summary>
        /// Gets or sets SystemAreaId.
        /// </summary>
        public string SystemAreaId { get; set; }

        /// <summary>
        /// Gets or sets VesselName.
        /// </summary>
        public string VesselName { get; set; }

        /// <summary>
        /// Gets or sets ParentId.
        /// </summary>
        public string ParentId { get; set; }

        /// <summary>
        /// Gets or sets DamageFormLabel.
        /// </summary>
        public string DamageFormLabel { get; set; }

        /// <summary>
        /// Gets or sets DefectWorkOrderId.
        /// </summary>
        public string DefectWorkOrderId { get; set; }

        /// <summary>
        /// Gets or sets IsGuaranteeClaim.
        /// </summary>
        public bool IsGuaranteeClaim { get; set; }

        /// <summary>
        /// Gets or sets IsViewMode.
        /// </summary>
        public bool IsViewMode { get; set; }

        /// <summary>
        /// Gets or sets RankId.
        /// </summary>
        public string RankId { get; set; }

        /// <summary>
        /// Gets or sets DateIssued.
        /// </summary>
        public System.DateTime? DateIssued { get; set; }

        /// <summary>
        /// Gets or sets IsFromBreakInPassage.
        /// </summary>
        public bool IsFromBreakInPassage { get; set; }

        /// <summary>
        /// Gets or sets Rank.
        /// </summary>
        public string Rank { get; set; }

        /// <summary>
        /// Gets or sets DateDue.
        /// </summary>
        public System.DateTime? DateDue { get; set; }

        /// <summary>
        /// Gets or sets HazoccId.
        /// </summary>
        public string HazoccId { get; set; }

        /// <summary>
        /// Gets or sets OnVOIRatingSave.
        /// </summary>
        public System.Action OnVOIRatingSave { get; set; }

        /// <summary>
        /// Gets or sets Description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets FindingsId.
        /// </summary>
        public string FindingsId { get; set; }

        /// <summary>
        /// Gets or sets AssignedTo.
        /// </summary>
        public object AssignedTo { get; set; }

        /// <summary>
        /// Gets or sets IsSelectedCorrectiveActionTab.
        /// </summary>
        public bool IsSelectedCorrectiveActionTab { get; set; }

        /// <summary>
        /// Gets or sets CanAddAttachmentInViewMode.
        /// </summary>
        public bool CanAddAttachmentInViewMode { get; set; }

        /// <summary>
        /// Gets or sets IsEditReopenedDefect.
        /// </summary>
        public bool IsEditReopenedDefect { get; set; }

        /// <summary>
        /// Gets or sets IsFromInspection.
        /// </summary>
        public bool IsFromInspection { get; set; }

        /// <summary>
        /// Gets or sets IsFromReopenDefect.
        /// </summary>
        public bool IsFromReopenDefect { get; set; }

        /// <summary>
        /// Gets or sets IsFromUpdateCausationAction.
        /// </summary>
        public bool IsFromUpdateCausationAction { get; set; }

        /// <summary>
        /// Gets or sets IsNavigateToRiskMappingTab.
        /// </summary>
        public bool IsNavigateToRiskMappingTab { get; set; }

        /// <summary>
        /// Gets or sets AssociationDetail.
        /// </summary>
        public VesModuleAssociationDetail AssociationDetail { get; set; }

        /// <summary>
        /// Gets or sets BreakInPassageEndTime.
        /// </summary>
        public System.DateTime? BreakInPassageEndTime { get; set; }

        /// <summary>
        /// Gets or sets BreakInPassageHeader.
        /// </summary>
        public EvraTo.Framework.Common.Model.Marine.VoyageReporting.BreakInHeaderResponse BreakInPassageHeader { get; set; }

        /// <summary>
        /// Gets or sets BreakInPassageStartTime.
        /// </summary>
        public System.DateTime? BreakInPassageStartTime { get; set; }

        /// <summary>
        /// Gets or sets BreakInPassageTitle.
        /// </summary>
        public string BreakInPassageTitle { get; set; }

        /// <summary>
        /// Gets or sets HdwId.
        /// </summary>
        public string HdwId { get; set; }

        /// <summary>
        /// Gets or sets IsFromPortCallEvent.
        /// </summary>
        public bool IsFromPortCallEvent { get; set; }

        /// <summary>
        /// Gets or sets OffHireIdentifier.
        /// </summary>
        public string OffHireIdentifier { get; set; }

        /// <summary>
        /// Gets or sets PortCallHeader.
        /// </summary>
        public EvraTo.Framework.Common.Model.Marine.VoyageReporting.PortcallHeaderDetailResponse PortCallHeader { get; set; }

        /// <summary>
        /// Gets or sets SeaPassageHeader.
        /// </summary>
        public EvraTo.Framework.Common.Model.Marine.VoyageReporting.SeaPassageHeaderDetailResponse SeaPassageHeader { get; set; }

        /// <summary>
        /// Gets or sets SelectedCorrectiveActionId.
        /// </summary>
        public string SelectedCorrectiveActionId { get; set; }

        /// <summary>
        /// Gets or sets showTags.
        /// </summary>
        public bool showTags { get; set; }

        /// <summary>
        /// Gets or sets showUtc.
        /// </summary>
        public bool showUtc { get; set; }

        /// <summary>
        /// Gets or sets voyageListParameter.
        /// </summary>
        public EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter voyageListParameter { get; set; }

        /// <summary>
        /// Creates an empty parameter.
        /// </summary>
        public AddDefectNavigationViewParameters()
        {
        }

        /// <summary>
        /// Creates the parameter of a defect raised from another record (a report, an inspection finding).
        /// </summary>
        public AddDefectNavigationViewParameters(string systemAreaId, string componentId, string vesselId, string vesselName, string defectWorkOrderId, string damageFormLabel, string parentComponentIdKey, bool isViewMode, string description, string rank, string rankId, object assignedTo, System.DateTime? dateIssued, System.DateTime? dateDue, string findingsId, string parentId)
        {
            SystemAreaId = systemAreaId;
            ComponentId = componentId;
            VesselId = vesselId;
            VesselName = vesselName;
            DefectWorkOrderId = defectWorkOrderId;
            DamageFormLabel = damageFormLabel;
            ParentComponentIdKey = parentComponentIdKey;
            IsViewMode = isViewMode;
            Description = description;
            Rank = rank;
            RankId = rankId;
            AssignedTo = assignedTo;
            DateIssued = dateIssued;
            DateDue = dateDue;
            FindingsId = findingsId;
            ParentId = parentId;
        }
    }
}
