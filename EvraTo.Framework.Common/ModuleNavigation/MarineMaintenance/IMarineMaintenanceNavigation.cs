namespace EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance
{
    /// <summary>
    /// Opens the views of the MarineMaintenance area.
    /// </summary>
    public interface IMarineMaintenanceNavigation
    {
        /// <summary>
        /// Opens the view MOCLTaskAddEditPermitView stands for.
        /// </summary>
        void MOCLTaskAddEditPermitView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateAddEditComponent stands for.
        /// </summary>
        void NavigateAddEditComponent(EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.PMSLibraryNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateAddEditInspectionType stands for.
        /// </summary>
        void NavigateAddEditInspectionType(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter);

        /// <summary>
        /// Opens the view NavigateAddEditJobsMaintainer stands for.
        /// </summary>
        void NavigateAddEditJobsMaintainer(string linkedJobId, string pgrId, object value, bool flag, bool flag2, EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateAddEditSpare stands for.
        /// </summary>
        void NavigateAddEditSpare(EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.PMSLibraryNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateGenericCopyDescriptionDialog stands for.
        /// </summary>
        void NavigateGenericCopyDescriptionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateInspectionMappedVesselTypeView stands for.
        /// </summary>
        void NavigateInspectionMappedVesselTypeView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter);

        /// <summary>
        /// Opens the view NavigateJobsMaintainer stands for.
        /// </summary>
        void NavigateJobsMaintainer(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateMOCLChecklistDialogView stands for.
        /// </summary>
        void NavigateMOCLChecklistDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateMapComponentToJobDialog stands for.
        /// </summary>
        void NavigateMapComponentToJobDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateMultiSelectHierarchyView stands for.
        /// </summary>
        void NavigateMultiSelectHierarchyView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.InspectionMaintainerNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditCIICorrectionSetupDialogView stands for.
        /// </summary>
        void NavigateToAddEditCIICorrectionSetupDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditEnvironmentalManagementWorkflowView stands for.
        /// </summary>
        void NavigateToAddEditEnvironmentalManagementWorkflowView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditHazOccWorkflowView stands for.
        /// </summary>
        void NavigateToAddEditHazOccWorkflowView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditInspectionTemplateView stands for.
        /// </summary>
        void NavigateToAddEditInspectionTemplateView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditInspectionWorkflowView stands for.
        /// </summary>
        void NavigateToAddEditInspectionWorkflowView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditJSAWorkflowView stands for.
        /// </summary>
        void NavigateToAddEditJSAWorkflowView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditMOCWorkflowView stands for.
        /// </summary>
        void NavigateToAddEditMOCWorkflowView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditOfficeHazOccWorkflowView stands for.
        /// </summary>
        void NavigateToAddEditOfficeHazOccWorkflowView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditOfficeMOCWorkflowView stands for.
        /// </summary>
        void NavigateToAddEditOfficeMOCWorkflowView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditPurchasingWorkflowView stands for.
        /// </summary>
        void NavigateToAddEditPurchasingWorkflowView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditSEEMPWorkflowView stands for.
        /// </summary>
        void NavigateToAddEditSEEMPWorkflowView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditVoyageReportingWorkflowView stands for.
        /// </summary>
        void NavigateToAddEditVoyageReportingWorkflowView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditWeeklyMinutesWorkflowView stands for.
        /// </summary>
        void NavigateToAddEditWeeklyMinutesWorkflowView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditYardBerthDetailView stands for.
        /// </summary>
        void NavigateToAddEditYardBerthDetailView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddProjectDialogView stands for.
        /// </summary>
        void NavigateToAddProjectDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter);

        /// <summary>
        /// Opens the view NavigateToComponentExplorerSearchView stands for.
        /// </summary>
        void NavigateToComponentExplorerSearchView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.PMSLibraryNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToCreateJSALibraryWizardView stands for.
        /// </summary>
        void NavigateToCreateJSALibraryWizardView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter);

        /// <summary>
        /// Opens the view NavigateToEditEPermitDialog stands for.
        /// </summary>
        void NavigateToEditEPermitDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter);

        /// <summary>
        /// Opens the view NavigateToInspectionTypeMappedRolesDialog stands for.
        /// </summary>
        void NavigateToInspectionTypeMappedRolesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter);

        /// <summary>
        /// Opens the view NavigateToLinkedOrderDefectNavigateView stands for.
        /// </summary>
        void NavigateToLinkedOrderDefectNavigateView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter);

        /// <summary>
        /// Opens the view NavigateToMakerModelUsageDialog stands for.
        /// </summary>
        void NavigateToMakerModelUsageDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object designer);

        /// <summary>
        /// Opens the view NavigateToMapAddtionalDetailsWithAnswerTypeDetailsDialog stands for.
        /// </summary>
        void NavigateToMapAddtionalDetailsWithAnswerTypeDetailsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateToMapResponsibleOfficeNavigationView stands for.
        /// </summary>
        void NavigateToMapResponsibleOfficeNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter);

        /// <summary>
        /// Opens the view NavigateToMappedAdditionalDetailsDialog stands for.
        /// </summary>
        void NavigateToMappedAdditionalDetailsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateToMappedEventsWithAdditionalDetailsDialog stands for.
        /// </summary>
        void NavigateToMappedEventsWithAdditionalDetailsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateToModelMaintainerView stands for.
        /// </summary>
        void NavigateToModelMaintainerView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, bool flag);

        /// <summary>
        /// Opens the view NavigateToUpdateCrewMeetingGuidelinesView stands for.
        /// </summary>
        void NavigateToUpdateCrewMeetingGuidelinesView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineDocumentMaintainerNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateUnmapComponentFromVesselDialog stands for.
        /// </summary>
        void NavigateUnmapComponentFromVesselDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedVessel, bool flag);

        /// <summary>
        /// Opens the view NavigateViewMappedQuestionsDialogView stands for.
        /// </summary>
        void NavigateViewMappedQuestionsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter);
    }
}
