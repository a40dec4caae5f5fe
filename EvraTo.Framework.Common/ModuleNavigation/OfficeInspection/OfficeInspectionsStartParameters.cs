namespace EvraTo.Framework.Common.ModuleNavigation.OfficeInspection
{
    /// <summary>
    /// The values a view of the OfficeInspection area is opened with.
    /// </summary>
    public class OfficeInspectionsStartParameters
    {

        /// <summary>
        /// Creates the parameter of a period, a vessel and (optionally) an inspection.
        /// </summary>
        public OfficeInspectionsStartParameters(System.DateTime? fromDate, System.DateTime? toDate, string vesselId, string inspectionId, EvraTo.DataServices.Shared.Enumerations.Vessel.InspectionsFilter? inspectionFilter, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem filter, string menuType = null, string selectedTab = null)
        {
            FromDate = fromDate;
            ToDate = toDate;
            VesselId = vesselId;
            InspectionId = inspectionId;
            InspectionFilter = inspectionFilter;
            Filter = filter;
            MenuType = menuType;
            SelectedTab = selectedTab;
        }

        /// <summary>
        /// Gets the start of the period.
        /// </summary>
        public System.DateTime? FromDate { get; private set; }

        /// <summary>
        /// Gets the end of the period.
        /// </summary>
        public System.DateTime? ToDate { get; private set; }

        /// <summary>
        /// Gets the vessel.
        /// </summary>
        public string VesselId { get; private set; }

        /// <summary>
        /// Gets the inspection opened.
        /// </summary>
        public string InspectionId { get; private set; }

        /// <summary>
        /// Gets the filter applied.
        /// </summary>
        public EvraTo.DataServices.Shared.Enumerations.Vessel.InspectionsFilter? InspectionFilter { get; private set; }

        /// <summary>
        /// Gets the vessel or fleet chosen.
        /// </summary>
        public EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem Filter { get; private set; }

        /// <summary>
        /// Gets the menu the view was opened from.
        /// </summary>
        public string MenuType { get; private set; }

        /// <summary>
        /// Gets the tab shown first.
        /// </summary>
        public string SelectedTab { get; private set; }
    }
}
