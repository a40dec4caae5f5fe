namespace EvraTo.Framework.Common.ModuleNavigation.HotelDefectManager
{
    /// <summary>
    /// The values a view of the HotelDefectManager area is opened with.
    /// </summary>
    public class HotelDefectManagerStartParameter
    {
        /// <summary>
        /// Gets or sets DefectStatuses.
        /// </summary>
        public System.Collections.Generic.List<string> DefectStatuses { get; set; }

        /// <summary>
        /// Gets or sets HdwId.
        /// </summary>
        public string HdwId { get; set; }

        /// <summary>
        /// Gets or sets ShowAllDefects.
        /// </summary>
        public bool ShowAllDefects { get; set; }

        /// <summary>
        /// Gets or sets StartDate.
        /// </summary>
        public System.DateTime? StartDate { get; set; }

        /// <summary>
        /// Gets or sets EndDate.
        /// </summary>
        public System.DateTime? EndDate { get; set; }

        /// <summary>
        /// Gets or sets StatusId.
        /// </summary>
        public string StatusId { get; set; }

        /// <summary>
        /// Gets or sets IsCritical.
        /// </summary>
        public bool IsCritical { get; set; }

        /// <summary>
        /// Gets or sets ShowDue.
        /// </summary>
        public bool ShowDue { get; set; }

        /// <summary>
        /// Gets or sets ShowOverdue.
        /// </summary>
        public bool ShowOverdue { get; set; }

        /// <summary>
        /// Gets or sets IsTemporaryFix.
        /// </summary>
        public bool IsTemporaryFix { get; set; }

        /// <summary>
        /// Gets or sets AssignedToMe.
        /// </summary>
        public bool AssignedToMe { get; set; }

        /// <summary>
        /// Gets or sets ReportedByMe.
        /// </summary>
        public bool ReportedByMe { get; set; }

        /// <summary>
        /// Gets or sets ShowTechnicalDefect.
        /// </summary>
        public bool ShowTechnicalDefect { get; set; }

        /// <summary>
        /// Gets or sets Unassigned.
        /// </summary>
        public bool Unassigned { get; set; }

        /// <summary>
        /// Gets or sets IsFromCrewTask.
        /// </summary>
        public bool IsFromCrewTask { get; set; }

        /// <summary>
        /// Gets or sets IsFromDashBoard.
        /// </summary>
        public bool IsFromDashBoard { get; set; }

        /// <summary>
        /// Gets or sets ShowRequireTechnicalDefect.
        /// </summary>
        public bool ShowRequireTechnicalDefect { get; set; }

        /// <summary>
        /// Gets or sets MenuItem.
        /// </summary>
        public EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem MenuItem { get; set; }

        /// <summary>
        /// Gets or sets DefectCategories.
        /// </summary>
        public System.Collections.Generic.List<string> DefectCategories { get; set; }

        /// <summary>
        /// Gets or sets HasDeletedDefects.
        /// </summary>
        public bool HasDeletedDefects { get; set; }

        /// <summary>
        /// Gets or sets ComponentHierarchy.
        /// </summary>
        public object ComponentHierarchy { get; set; }

        /// <summary>
        /// Gets or sets DefectDescription.
        /// </summary>
        public object DefectDescription { get; set; }

        /// <summary>
        /// Gets or sets HotelDefectNumber.
        /// </summary>
        public object HotelDefectNumber { get; set; }

        /// <summary>
        /// Gets or sets RaiseFilterChanged.
        /// </summary>
        public System.Action RaiseFilterChanged { get; set; }

        /// <summary>
        /// Releases the objects and callbacks the parameter holds, so that it keeps no view model alive.
        /// </summary>
        public void Cleanup()
        {
            DefectCategories = null;
            ComponentHierarchy = null;
            DefectDescription = null;
            HotelDefectNumber = null;
            RaiseFilterChanged = null;
        }

        /// <summary>
        /// Sets the period shown; a missing date keeps the current one.
        /// </summary>
        public void SetDates(System.DateTime? startDate, System.DateTime? endDate)
        {
            if (startDate.HasValue)
            {
                StartDate = startDate.Value;
            }

            if (endDate.HasValue)
            {
                EndDate = endDate.Value;
            }
        }
    }
}
