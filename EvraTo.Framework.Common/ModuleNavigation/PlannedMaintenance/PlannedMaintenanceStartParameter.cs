namespace EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance
{
    /// <summary>
    /// The values a view of the PlannedMaintenance area is opened with.
    /// </summary>
    public class PlannedMaintenanceStartParameter
    {
        /// <summary>
        /// Gets or sets MenuItem.
        /// </summary>
        public EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem MenuItem { get; set; }

        /// <summary>
        /// Gets or sets EndDate.
        /// </summary>
        public System.DateTime? EndDate { get; set; }

        /// <summary>
        /// Gets or sets StartDate.
        /// </summary>
        public System.DateTime? StartDate { get; set; }

        /// <summary>
        /// Gets or sets ShowCurrentMonthOverdue.
        /// </summary>
        public bool ShowCurrentMonthOverdue { get; set; }

        /// <summary>
        /// Gets or sets ShowDue.
        /// </summary>
        public bool ShowDue { get; set; }

        /// <summary>
        /// Gets or sets ShowPreviousMonthsOverdue.
        /// </summary>
        public bool ShowPreviousMonthsOverdue { get; set; }

        /// <summary>
        /// Gets or sets ShowAllScheduleTask.
        /// </summary>
        public bool ShowAllScheduleTask { get; set; }

        /// <summary>
        /// Gets or sets JobTypeIds.
        /// </summary>
        public System.Collections.Generic.List<string> JobTypeIds { get; set; }

        /// <summary>
        /// Gets or sets RaiseFilterChanged.
        /// </summary>
        public System.Action RaiseFilterChanged { get; set; }

        /// <summary>
        /// Gets or sets StatusIds.
        /// </summary>
        public System.Collections.Generic.List<string> StatusIds { get; set; }

        /// <summary>
        /// Gets or sets ShowCritical.
        /// </summary>
        public bool? ShowCritical { get; set; }

        /// <summary>
        /// Gets or sets WorkOrderIds.
        /// </summary>
        public System.Collections.Generic.List<string> WorkOrderIds { get; set; }

        /// <summary>
        /// Gets or sets ShowCriticalWorkOrder.
        /// </summary>
        public bool? ShowCriticalWorkOrder { get; set; }

        /// <summary>
        /// Gets or sets IsRequestAdditionalInfo.
        /// </summary>
        public bool IsRequestAdditionalInfo { get; set; }

        /// <summary>
        /// Gets or sets ShowJsa.
        /// </summary>
        public bool ShowJsa { get; set; }

        /// <summary>
        /// Gets or sets ShowRoundWorkOrder.
        /// </summary>
        public bool ShowRoundWorkOrder { get; set; }

        /// <summary>
        /// Gets or sets WorkPlanningJobNumber.
        /// </summary>
        public string WorkPlanningJobNumber { get; set; }

        /// <summary>
        /// Gets or sets RiskFactorIds.
        /// </summary>
        public System.Collections.Generic.List<string> RiskFactorIds { get; set; }

        /// <summary>
        /// Gets or sets WorkOrderId.
        /// </summary>
        public string WorkOrderId { get; set; }

        /// <summary>
        /// Gets or sets ShowAllocatedSpareWorkOrder.
        /// </summary>
        public bool ShowAllocatedSpareWorkOrder { get; set; }

        /// <summary>
        /// Gets or sets ShowCertificateAndTrainingRequiredWorkOrders.
        /// </summary>
        public bool ShowCertificateAndTrainingRequiredWorkOrders { get; set; }

        /// <summary>
        /// Gets or sets ShowInRangeWorkOrders.
        /// </summary>
        public bool ShowInRangeWorkOrders { get; set; }

        /// <summary>
        /// Gets or sets ShowOffHireWO.
        /// </summary>
        public bool ShowOffHireWO { get; set; }

        /// <summary>
        /// Gets or sets ShowToolsRequiredWorkOrders.
        /// </summary>
        public bool ShowToolsRequiredWorkOrders { get; set; }

        /// <summary>
        /// Gets or sets MlaId.
        /// </summary>
        public string MlaId { get; set; }

        /// <summary>
        /// Gets or sets ShowReportEformRequiredWorkOrders.
        /// </summary>
        public bool ShowReportEformRequiredWorkOrders { get; set; }

        /// <summary>
        /// Gets or sets ShowServiceReuisitionRequired.
        /// </summary>
        public bool ShowServiceReuisitionRequired { get; set; }

        /// <summary>
        /// Gets or sets PpwId.
        /// </summary>
        public string PpwId { get; set; }

        /// <summary>
        /// Gets or sets PurchaseOrderStatus.
        /// </summary>
        public System.Collections.Generic.List<EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus> PurchaseOrderStatus { get; set; }

        /// <summary>
        /// Gets or sets ShowUnplannedTasks.
        /// </summary>
        public bool ShowUnplannedTasks { get; set; }

        /// <summary>
        /// Gets or sets AuthorityCertificate.
        /// </summary>
        public string AuthorityCertificate { get; set; }

        /// <summary>
        /// Gets or sets LocateComponent.
        /// </summary>
        public bool LocateComponent { get; set; }

        /// <summary>
        /// Gets or sets ShowHistoryWithReportedEform.
        /// </summary>
        public bool ShowHistoryWithReportedEform { get; set; }

        /// <summary>
        /// Gets or sets VesselId.
        /// </summary>
        public string VesselId { get; set; }

        /// <summary>
        /// Gets or sets EpmParentId.
        /// </summary>
        public string EpmParentId { get; set; }

        /// <summary>
        /// Gets or sets IsBeingProcessed.
        /// </summary>
        public bool IsBeingProcessed { get; set; }

        /// <summary>
        /// Gets or sets PgrId.
        /// </summary>
        public string PgrId { get; set; }

        /// <summary>
        /// Gets or sets PtrId.
        /// </summary>
        public string PtrId { get; set; }

        /// <summary>
        /// Releases the objects and callbacks the parameter holds, so that it keeps no view model alive.
        /// </summary>
        public void Cleanup()
        {
            JobTypeIds = null;
            RaiseFilterChanged = null;
            WorkOrderIds = null;
        }

        /// <summary>
        /// Sets the vessel (or fleet) the view is opened for.
        /// </summary>
        public void SetUserMenuItem(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem menuItem)
        {
            MenuItem = menuItem;
        }
    }
}
