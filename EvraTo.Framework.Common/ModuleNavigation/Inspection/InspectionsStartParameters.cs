namespace EvraTo.Framework.Common.ModuleNavigation.Inspection
{
    /// <summary>
    /// The values a view of the Inspection area is opened with.
    /// </summary>
    public class InspectionsStartParameters
    {
        /// <summary>
        /// Gets or sets InspectionTypeList.
        /// </summary>
        public System.Collections.Generic.List<string> InspectionTypeList { get; set; }

        /// <summary>
        /// Gets or sets InspectionFilter.
        /// </summary>
        public EvraTo.DataServices.Shared.Enumerations.Vessel.InspectionsFilter? InspectionFilter { get; set; }

        /// <summary>
        /// Gets or sets VesselId.
        /// </summary>
        public string VesselId { get; set; }

        /// <summary>
        /// Gets or sets IsFindingTabSelected.
        /// </summary>
        public bool? IsFindingTabSelected { get; set; }

        /// <summary>
        /// Gets or sets InspectionId.
        /// </summary>
        public string InspectionId { get; set; }

        /// <summary>
        /// Gets or sets IsDue.
        /// </summary>
        public bool? IsDue { get; set; }

        /// <summary>
        /// Gets or sets Filter.
        /// </summary>
        public EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem Filter { get; set; }

        /// <summary>
        /// Gets or sets IsOverDue.
        /// </summary>
        public bool? IsOverDue { get; set; }

        /// <summary>
        /// Gets or sets ToDate.
        /// </summary>
        public System.DateTime? ToDate { get; set; }

        /// <summary>
        /// Gets or sets FromDate.
        /// </summary>
        public System.DateTime? FromDate { get; set; }

        /// <summary>
        /// Gets or sets InspectionFilterList.
        /// </summary>
        public System.Collections.Generic.List<EvraTo.DataServices.Shared.Enumerations.Vessel.InspectionsFilter> InspectionFilterList { get; set; }

        /// <summary>
        /// Gets or sets FindingId.
        /// </summary>
        public string FindingId { get; set; }

        /// <summary>
        /// Gets or sets IsInspection.
        /// </summary>
        public bool? IsInspection { get; set; }

        /// <summary>
        /// Gets or sets InDays.
        /// </summary>
        public int? InDays { get; set; }

        /// <summary>
        /// Gets or sets SelectedTab.
        /// </summary>
        public string SelectedTab { get; set; }

        /// <summary>
        /// Gets or sets InspectionTypeId.
        /// </summary>
        public string InspectionTypeId { get; set; }

        /// <summary>
        /// Gets or sets IsManageActionsSelected.
        /// </summary>
        public bool IsManageActionsSelected { get; set; }

        /// <summary>
        /// Gets or sets FleetId.
        /// </summary>
        public string FleetId { get; set; }

        /// <summary>
        /// Gets or sets IsFromVesselDashBoard.
        /// </summary>
        public bool IsFromVesselDashBoard { get; set; }

        /// <summary>
        /// Gets or sets SelectedFindingFilter.
        /// </summary>
        public int? SelectedFindingFilter { get; set; }

        /// <summary>
        /// Gets or sets IsInspectionDeleted.
        /// </summary>
        public bool? IsInspectionDeleted { get; set; }

        /// <summary>
        /// Gets or sets MenuType.
        /// </summary>
        public string MenuType { get; set; }

        /// <summary>
        /// Gets or sets PosId.
        /// </summary>
        public string PosId { get; set; }

        /// <summary>
        /// Gets or sets IsExpiredCOC.
        /// </summary>
        public bool IsExpiredCOC { get; set; }

        /// <summary>
        /// Gets or sets IsOpenCOC.
        /// </summary>
        public bool IsOpenCOC { get; set; }

        /// <summary>
        /// Gets or sets IsVesselClicked.
        /// </summary>
        public bool IsVesselClicked { get; set; }

        /// <summary>
        /// Gets or sets OpenAddInspectionDialog.
        /// </summary>
        public bool OpenAddInspectionDialog { get; set; }

        /// <summary>
        /// Gets or sets IsClosedCOC.
        /// </summary>
        public bool IsClosedCOC { get; set; }

        /// <summary>
        /// Gets or sets IsNeverDone.
        /// </summary>
        public bool IsNeverDone { get; set; }

        /// <summary>
        /// Gets or sets MenuItem.
        /// </summary>
        public EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem MenuItem { get; set; }

        /// <summary>
        /// Gets or sets OMAId.
        /// </summary>
        public object OMAId { get; set; }

        /// <summary>
        /// Gets or sets ActionCode.
        /// </summary>
        public object ActionCode { get; set; }

        /// <summary>
        /// Gets or sets InspectionFindingLocation.
        /// </summary>
        public string InspectionFindingLocation { get; set; }

        /// <summary>
        /// Gets or sets IsFromPortPlanning.
        /// </summary>
        public bool IsFromPortPlanning { get; set; }

        /// <summary>
        /// Gets or sets IsShowDetained.
        /// </summary>
        public bool IsShowDetained { get; set; }

        /// <summary>
        /// Gets or sets OpenPanningDialog.
        /// </summary>
        public bool OpenPanningDialog { get; set; }

        /// <summary>
        /// Gets or sets InspectionDate.
        /// </summary>
        public object InspectionDate { get; set; }

        /// <summary>
        /// Gets or sets SelectedId.
        /// </summary>
        public string SelectedId { get; set; }

        /// <summary>
        /// Gets or sets TechOfficeId.
        /// </summary>
        public object TechOfficeId { get; set; }

        /// <summary>
        /// Gets or sets showTags.
        /// </summary>
        public bool showTags { get; set; }

        /// <summary>
        /// Gets or sets showUtc.
        /// </summary>
        public bool showUtc { get; set; }

        /// <summary>
        /// Releases the objects and callbacks the parameter holds, so that it keeps no view model alive.
        /// </summary>
        public void Cleanup()
        {
            IsInspectionDeleted = null;
            OMAId = null;
            ActionCode = null;
            InspectionDate = null;
            TechOfficeId = null;
        }

        /// <summary>
        /// Creates an empty parameter.
        /// </summary>
        public InspectionsStartParameters()
        {
        }

        /// <summary>
        /// Creates the parameter of a period, a vessel and (optionally) an inspection, with the tab
        /// (by its view model's class name) and the finding the inspection screen opens on. The menu
        /// item the screen selects is <paramref name="filter"/>, or else the vessel's
        /// <paramref name="parentUserMenuItem"/>.
        /// </summary>
        public InspectionsStartParameters(System.DateTime? fromDate, System.DateTime? toDate, string vesselId, string inspectionId, EvraTo.DataServices.Shared.Enumerations.Vessel.InspectionsFilter? inspectionFilter, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem filter = null, string navigateSubItemViewModelName = null, string findingId = null, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem parentUserMenuItem = null)
        {
            FromDate = fromDate;
            ToDate = toDate;
            VesselId = vesselId;
            InspectionId = inspectionId;
            InspectionFilter = inspectionFilter;
            Filter = filter ?? parentUserMenuItem;
            SelectedTab = navigateSubItemViewModelName;
            FindingId = findingId;
        }

        /// <summary>
        /// Creates the parameter of a period and a vessel, with the menu item the inspections
        /// screen selects.
        /// </summary>
        public InspectionsStartParameters(System.DateTime? startDate, System.DateTime? endDate, string vesselId, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem)
        {
            FromDate = startDate;
            ToDate = endDate;
            VesselId = vesselId;
            Filter = userMenuItem;
        }
    }
}
