using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance
{
    /// <summary>
    /// The navigation of the MarineMaintenance area: each method opens the registered view its name stands for.
    /// </summary>
    public class MarineMaintenanceNavigation : BaseModuleNavigation, IMarineMaintenanceNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public MarineMaintenanceNavigation(IModuleService moduleService)
            : base("MarineMaintenance", moduleService)
        {
        }

        /// <inheritdoc />
        public void MOCLTaskAddEditPermitView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(MOCLTaskAddEditPermitView), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateAddEditComponent(EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.PMSLibraryNavigationParameter parameter)
        {
            Navigate(nameof(NavigateAddEditComponent), parameter);
        }

        /// <inheritdoc />
        public void NavigateAddEditInspectionType(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            Navigate(nameof(NavigateAddEditInspectionType), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddEditJobsMaintainer(string text, string text2, object value, bool flag, bool flag2, EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(NavigateAddEditJobsMaintainer), text, text2, value, flag, flag2, navigationContext);
        }

        /// <inheritdoc />
        public void NavigateAddEditSpare(EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.PMSLibraryNavigationParameter parameter)
        {
            Navigate(nameof(NavigateAddEditSpare), parameter);
        }

        /// <inheritdoc />
        public void NavigateGenericCopyDescriptionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateGenericCopyDescriptionDialog), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateInspectionMappedVesselTypeView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            Navigate(nameof(NavigateInspectionMappedVesselTypeView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateJobsMaintainer(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(NavigateJobsMaintainer), navigationContext);
        }

        /// <inheritdoc />
        public void NavigateMOCLChecklistDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateMOCLChecklistDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateMapComponentToJobDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateMapComponentToJobDialog), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateMultiSelectHierarchyView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.InspectionMaintainerNavigationParameter parameter)
        {
            Navigate(nameof(NavigateMultiSelectHierarchyView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditCIICorrectionSetupDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            Navigate(nameof(NavigateToAddEditCIICorrectionSetupDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditEnvironmentalManagementWorkflowView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            Navigate(nameof(NavigateToAddEditEnvironmentalManagementWorkflowView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditHazOccWorkflowView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            Navigate(nameof(NavigateToAddEditHazOccWorkflowView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditInspectionTemplateView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            Navigate(nameof(NavigateToAddEditInspectionTemplateView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditInspectionWorkflowView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            Navigate(nameof(NavigateToAddEditInspectionWorkflowView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditJSAWorkflowView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            Navigate(nameof(NavigateToAddEditJSAWorkflowView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditMOCWorkflowView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            Navigate(nameof(NavigateToAddEditMOCWorkflowView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditOfficeHazOccWorkflowView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            Navigate(nameof(NavigateToAddEditOfficeHazOccWorkflowView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditOfficeMOCWorkflowView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            Navigate(nameof(NavigateToAddEditOfficeMOCWorkflowView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditPurchasingWorkflowView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            Navigate(nameof(NavigateToAddEditPurchasingWorkflowView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditSEEMPWorkflowView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            Navigate(nameof(NavigateToAddEditSEEMPWorkflowView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditVoyageReportingWorkflowView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            Navigate(nameof(NavigateToAddEditVoyageReportingWorkflowView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditWeeklyMinutesWorkflowView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            Navigate(nameof(NavigateToAddEditWeeklyMinutesWorkflowView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditYardBerthDetailView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            Navigate(nameof(NavigateToAddEditYardBerthDetailView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddProjectDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            Navigate(nameof(NavigateToAddProjectDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToComponentExplorerSearchView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.PMSLibraryNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToComponentExplorerSearchView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCreateJSALibraryWizardView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            Navigate(nameof(NavigateToCreateJSALibraryWizardView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToEditEPermitDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            Navigate(nameof(NavigateToEditEPermitDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToInspectionTypeMappedRolesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            Navigate(nameof(NavigateToInspectionTypeMappedRolesDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLinkedOrderDefectNavigateView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            Navigate(nameof(NavigateToLinkedOrderDefectNavigateView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMakerModelUsageDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateToMakerModelUsageDialog), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToMapAddtionalDetailsWithAnswerTypeDetailsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateToMapAddtionalDetailsWithAnswerTypeDetailsDialog), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToMapResponsibleOfficeNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            Navigate(nameof(NavigateToMapResponsibleOfficeNavigationView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMappedAdditionalDetailsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateToMappedAdditionalDetailsDialog), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToMappedEventsWithAdditionalDetailsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateToMappedEventsWithAdditionalDetailsDialog), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToModelMaintainerView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, bool flag)
        {
            Navigate(nameof(NavigateToModelMaintainerView), navigationContext, flag);
        }

        /// <inheritdoc />
        public void NavigateToUpdateCrewMeetingGuidelinesView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineDocumentMaintainerNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToUpdateCrewMeetingGuidelinesView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateUnmapComponentFromVesselDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, bool flag)
        {
            Navigate(nameof(NavigateUnmapComponentFromVesselDialog), navigationContext, value, flag);
        }

        /// <inheritdoc />
        public void NavigateViewMappedQuestionsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            Navigate(nameof(NavigateViewMappedQuestionsDialogView), navigationContext, parameter);
        }
    }
}
