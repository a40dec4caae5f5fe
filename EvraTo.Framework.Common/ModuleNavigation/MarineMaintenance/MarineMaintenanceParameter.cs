namespace EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance
{
    /// <summary>
    /// The values a view of the MarineMaintenance area is opened with.
    /// </summary>
    public class MarineMaintenanceParameter
    {
        /// <summary>
        /// Gets or sets ParentId.
        /// </summary>
        public string ParentId { get; set; }

        /// <summary>
        /// Gets or sets IsInViewMode.
        /// </summary>
        public bool IsInViewMode { get; set; }

        /// <summary>
        /// Gets or sets SharedObject.
        /// </summary>
        public object SharedObject { get; set; }

        /// <summary>
        /// Gets or sets ExistingIds.
        /// </summary>
        public System.Collections.Generic.List<string> ExistingIds { get; set; }

        /// <summary>
        /// Gets or sets VesselId.
        /// </summary>
        public string VesselId { get; set; }

        /// <summary>
        /// Gets or sets YardId.
        /// </summary>
        public string YardId { get; set; }

        /// <summary>
        /// Gets or sets SubFoldersRoleMappingDetail.
        /// </summary>
        public object SubFoldersRoleMappingDetail { get; set; }

        /// <summary>
        /// Gets or sets VrpId.
        /// </summary>
        public string VrpId { get; set; }

        /// <summary>
        /// Gets or sets ProjectId.
        /// </summary>
        public string ProjectId { get; set; }

        /// <summary>
        /// Gets or sets AddLinkedEPermitItemAction.
        /// </summary>
        public object AddLinkedEPermitItemAction { get; set; }

        /// <summary>
        /// Gets or sets EPermitId.
        /// </summary>
        public string EPermitId { get; set; }

        /// <summary>
        /// Gets or sets IsFromAttach.
        /// </summary>
        public bool IsFromAttach { get; set; }

        /// <summary>
        /// Gets or sets IsMapVesselOnly.
        /// </summary>
        public bool IsMapVesselOnly { get; set; }

        /// <summary>
        /// Gets or sets JobId.
        /// </summary>
        public string JobId { get; set; }

        /// <summary>
        /// Gets or sets OnAddAction.
        /// </summary>
        public System.Action<object> OnAddAction { get; set; }

        /// <summary>
        /// Gets or sets ShowVesselMappingTabSelected.
        /// </summary>
        public bool ShowVesselMappingTabSelected { get; set; }

        /// <summary>
        /// Gets or sets VesselMappingEnabled.
        /// </summary>
        public bool VesselMappingEnabled { get; set; }

        /// <summary>
        /// Gets or sets CloseAction.
        /// </summary>
        public System.Action<bool> CloseAction { get; set; }

        /// <summary>
        /// Gets or sets IsEdit.
        /// </summary>
        public bool IsEdit { get; set; }

        /// <summary>
        /// Gets or sets IsShowRolesGrid.
        /// </summary>
        public bool IsShowRolesGrid { get; set; }

        /// <summary>
        /// Gets or sets RoleIds.
        /// </summary>
        public System.Collections.Generic.List<string> RoleIds { get; set; }

        /// <summary>
        /// Gets or sets StatusName.
        /// </summary>
        public string StatusName { get; set; }

        /// <summary>
        /// Gets or sets BerthDetail.
        /// </summary>
        public object BerthDetail { get; set; }

        /// <summary>
        /// Gets or sets InspectionTemplateId.
        /// </summary>
        public string InspectionTemplateId { get; set; }

        /// <summary>
        /// Gets or sets IsLinkedDefect.
        /// </summary>
        public bool IsLinkedDefect { get; set; }

        /// <summary>
        /// Gets or sets IsLinkedInvoice.
        /// </summary>
        public bool IsLinkedInvoice { get; set; }

        /// <summary>
        /// Gets or sets IsLinkedOrder.
        /// </summary>
        public bool IsLinkedOrder { get; set; }

        /// <summary>
        /// Gets or sets MapCompanyList.
        /// </summary>
        public System.Collections.Generic.List<string> MapCompanyList { get; set; }

        /// <summary>
        /// Gets or sets ReferenceModuleId.
        /// </summary>
        public string ReferenceModuleId { get; set; }

        /// <summary>
        /// Gets or sets SaveConfirmationMsg.
        /// </summary>
        public string SaveConfirmationMsg { get; set; }

        /// <summary>
        /// Gets or sets SelectedCompanyOnPort.
        /// </summary>
        public EvraTo.Framework.Common.Model.Port.CompanyPortMapResponse SelectedCompanyOnPort { get; set; }

        /// <summary>
        /// Gets or sets ShowSaveConfirmation.
        /// </summary>
        public bool ShowSaveConfirmation { get; set; }

        /// <summary>
        /// Gets or sets ShowSubFolderRoleMissingAlertMsg.
        /// </summary>
        public bool ShowSubFolderRoleMissingAlertMsg { get; set; }

        /// <summary>
        /// Gets or sets VesselName.
        /// </summary>
        public object VesselName { get; set; }

        /// <summary>
        /// Gets or sets WorkflowModuleId.
        /// </summary>
        public string WorkflowModuleId { get; set; }

        /// <summary>
        /// Gets or sets WorkflowModuleName.
        /// </summary>
        public string WorkflowModuleName { get; set; }
    }
}
