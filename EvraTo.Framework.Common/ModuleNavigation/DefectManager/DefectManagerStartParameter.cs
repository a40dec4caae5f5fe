namespace EvraTo.Framework.Common.ModuleNavigation.DefectManager
{
    /// <summary>
    /// The values a view of the DefectManager area is opened with.
    /// </summary>
    public class DefectManagerStartParameter
    {
        /// <summary>
        /// Gets or sets VesselId.
        /// </summary>
        public string VesselId { get; set; }

        /// <summary>
        /// Gets or sets StartDate.
        /// </summary>
        public System.DateTime? StartDate { get; set; }

        /// <summary>
        /// Gets or sets DwoId.
        /// </summary>
        public string DwoId { get; set; }

        /// <summary>
        /// Gets or sets ShowAllDefects.
        /// </summary>
        public bool ShowAllDefects { get; set; }

        /// <summary>
        /// Gets or sets DefectCategories.
        /// </summary>
        public System.Collections.Generic.List<string> DefectCategories { get; set; }

        /// <summary>
        /// Gets or sets DefectSystemAreaIds.
        /// </summary>
        public System.Collections.Generic.List<string> DefectSystemAreaIds { get; set; }

        /// <summary>
        /// Gets or sets MarineCorrectiveAction.
        /// </summary>
        public object MarineCorrectiveAction { get; set; }

        /// <summary>
        /// Gets or sets ShowDue.
        /// </summary>
        public bool ShowDue { get; set; }

        /// <summary>
        /// Gets or sets ShowOverdue.
        /// </summary>
        public bool ShowOverdue { get; set; }

        /// <summary>
        /// Gets or sets AddeddInDamageForm.
        /// </summary>
        public bool AddeddInDamageForm { get; set; }

        /// <summary>
        /// Gets or sets DefectStatuses.
        /// </summary>
        public System.Collections.Generic.List<string> DefectStatuses { get; set; }

        /// <summary>
        /// Gets or sets EndDate.
        /// </summary>
        public System.DateTime? EndDate { get; set; }

        /// <summary>
        /// Gets or sets IsGuaranteeClaim.
        /// </summary>
        public bool IsGuaranteeClaim { get; set; }

        /// <summary>
        /// Gets or sets ComponentId.
        /// </summary>
        public string ComponentId { get; set; }

        /// <summary>
        /// Gets or sets NewReportedDate.
        /// </summary>
        public System.DateTime? NewReportedDate { get; set; }

        /// <summary>
        /// Gets or sets IsDefect.
        /// </summary>
        public bool IsDefect { get; set; }

        /// <summary>
        /// Gets or sets CategoryId.
        /// </summary>
        public string CategoryId { get; set; }

        /// <summary>
        /// Gets or sets IsCritical.
        /// </summary>
        public bool IsCritical { get; set; }

        /// <summary>
        /// Gets or sets IsOffHire.
        /// </summary>
        public bool IsOffHire { get; set; }

        /// <summary>
        /// Gets or sets IsShowApprovedCoc.
        /// </summary>
        public bool IsShowApprovedCoc { get; set; }

        /// <summary>
        /// Gets or sets IsShowOpenCoc.
        /// </summary>
        public bool IsShowOpenCoc { get; set; }

        /// <summary>
        /// Gets or sets IsShowRescheduled.
        /// </summary>
        public bool IsShowRescheduled { get; set; }

        /// <summary>
        /// Gets or sets DefectPlannedFor.
        /// </summary>
        public System.Collections.Generic.List<string> DefectPlannedFor { get; set; }

        /// <summary>
        /// Gets or sets MenuItem.
        /// </summary>
        public EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem MenuItem { get; set; }

        /// <summary>
        /// Gets or sets OnSaveChanged.
        /// </summary>
        public System.Action<object> OnSaveChanged { get; set; }

        /// <summary>
        /// Gets or sets ParentComponentId.
        /// </summary>
        public string ParentComponentId { get; set; }

        /// <summary>
        /// Gets or sets ParentId.
        /// </summary>
        public string ParentId { get; set; }

        /// <summary>
        /// Gets or sets SystemId.
        /// </summary>
        public string SystemId { get; set; }

        /// <summary>
        /// Gets or sets DamageFormLabel.
        /// </summary>
        public string DamageFormLabel { get; set; }

        /// <summary>
        /// Gets or sets IsShowApprovedFlag.
        /// </summary>
        public bool IsShowApprovedFlag { get; set; }

        /// <summary>
        /// Gets or sets IsShowOpenFlag.
        /// </summary>
        public bool IsShowOpenFlag { get; set; }

        /// <summary>
        /// Gets or sets OnSaveContinueChanged.
        /// </summary>
        public System.Action<object> OnSaveContinueChanged { get; set; }

        /// <summary>
        /// Gets or sets IsSelectAllStatus.
        /// </summary>
        public object IsSelectAllStatus { get; set; }

        /// <summary>
        /// Gets or sets IsViewMode.
        /// </summary>
        public bool IsViewMode { get; set; }

        /// <summary>
        /// Gets or sets VesselName.
        /// </summary>
        public string VesselName { get; set; }

        /// <summary>
        /// Gets or sets RaiseFilterChanged.
        /// </summary>
        public System.Action RaiseFilterChanged { get; set; }

        /// <summary>
        /// Gets or sets SelectedVessel.
        /// </summary>
        public EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem SelectedVessel { get; set; }

        /// <summary>
        /// Gets or sets FleetId.
        /// </summary>
        public string FleetId { get; set; }

        /// <summary>
        /// Gets or sets IsEditMode.
        /// </summary>
        public bool IsEditMode { get; set; }

        /// <summary>
        /// Gets or sets IsFromDashboard.
        /// </summary>
        public bool IsFromDashboard { get; set; }

        /// <summary>
        /// Gets or sets IsSaveContinue.
        /// </summary>
        public bool IsSaveContinue { get; set; }

        /// <summary>
        /// Gets or sets PosId.
        /// </summary>
        public string PosId { get; set; }

        /// <summary>
        /// Gets or sets UserMenuType.
        /// </summary>
        public string UserMenuType { get; set; }

        /// <summary>
        /// Gets or sets VoiRatingIds.
        /// </summary>
        public System.Collections.Generic.List<string> VoiRatingIds { get; set; }

        /// <summary>
        /// Releases the objects and callbacks the parameter holds, so that it keeps no view model alive.
        /// </summary>
        public void Cleanup()
        {
            MarineCorrectiveAction = null;
            OnSaveChanged = null;
            OnSaveContinueChanged = null;
            IsSelectAllStatus = null;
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
