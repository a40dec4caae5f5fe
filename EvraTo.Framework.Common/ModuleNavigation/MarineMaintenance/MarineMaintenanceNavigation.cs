/*
 * Opens the views of the MarineMaintenance area by name. Each public method forwards to the
 * inherited NavigateToView, passing the area name "MarineMaintenance", a fixed view name and its
 * own arguments in the order it received them. No method reads, checks or changes those arguments.
 * The same area name also goes to the base constructor with the module service, so any state the
 * navigation shares sits in the base class. Which NavigateToView overload is picked depends on the
 * argument list: most methods pass a navigation context and one parameter object, two pass only a
 * PMSLibraryNavigationParameter, and the rest pass only a context, several values or a bool.
 */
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
        public void MOCLTaskAddEditPermitView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // This method lacks the Navigate prefix the others use but forwards the same way. The
            // Dictionary is handed on as a single object, so its keys and values are whatever the
            // caller put in.
            NavigateToView("MarineMaintenance", "MOCLTaskAddEditPermitView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddEditComponent(EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.PMSLibraryNavigationParameter parameter)
        {
            // No navigation context is passed here, so a different NavigateToView overload is
            // chosen than for the context-taking methods. The PMSLibraryNavigationParameter is
            // forwarded as it is.
            NavigateToView("MarineMaintenance", "AddEditComponentView", parameter);
        }

        /// <inheritdoc />
        public void NavigateAddEditInspectionType(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            // The MarineMaintenanceParameter is a class, so its reference is passed on. Any
            // delegates it holds, such as CloseAction or OnAddAction, travel with the ids to the
            // opened view.
            NavigateToView("MarineMaintenance", "AddEditInspectionTypeView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddEditJobsMaintainer(string linkedJobId, string pgrId, object value, bool flag, bool flag2, EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            // The six arguments are forwarded positionally, with the context last rather than
            // first as in most methods. Swapping flag and flag2 would still compile, since both
            // are bool, but would change what the view receives.
            NavigateToView("MarineMaintenance", "AddEditJobsMaintainerView", linkedJobId, pgrId, value, flag, flag2, navigationContext);
        }

        /// <inheritdoc />
        public void NavigateAddEditSpare(EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.PMSLibraryNavigationParameter parameter)
        {
            // This has the same shape as the component call above: no context and a
            // PMSLibraryNavigationParameter. Only the view-name literal differs, so the two share
            // a parameter type but open different views.
            NavigateToView("MarineMaintenance", "AddEditSpareView", parameter);
        }

        /// <inheritdoc />
        public void NavigateGenericCopyDescriptionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The dictionary goes on as one argument, not spread into separate values. An empty or
            // null dictionary is forwarded just the same, since nothing here checks it.
            NavigateToView("MarineMaintenance", "GenericCopyDescriptionDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateInspectionMappedVesselTypeView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            // Callers fill MarineMaintenanceParameter selectively. Any property they leave unset
            // arrives with its default: null for strings, lists, objects and delegates, and false
            // for each bool.
            NavigateToView("MarineMaintenance", "InspectionMappedVesselTypeView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateJobsMaintainer(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            // Only the context is passed, so this call gives the view no parameter object at all.
            NavigateToView("MarineMaintenance", "JobsMaintainerView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateMOCLChecklistDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The MOCL checklist dialog takes the same context-plus-dictionary arguments as the
            // MOCL task permit view above. The two differ only in the view name.
            NavigateToView("MarineMaintenance", "MOCLChecklistDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateMapComponentToJobDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // The parameter is typed as object, so any value compiles here, and nothing in this
            // method checks its type.
            NavigateToView("MarineMaintenance", "MapComponentToJobDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateMultiSelectHierarchyView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.InspectionMaintainerNavigationParameter parameter)
        {
            // This passes an InspectionMaintainerNavigationParameter. Its MappedQuestionIds list
            // and MappedSystemAreaIds object go on as the same instances, with no copy made in
            // this method.
            NavigateToView("MarineMaintenance", "MultiSelectHierarchyView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditCIICorrectionSetupDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            NavigateToView("MarineMaintenance", "AddEditCIICorrectionSetupDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditEnvironmentalManagementWorkflowView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            // From here the AddEdit workflow methods differ only in the view-name literal. A typo
            // in that string still compiles, so it has to be checked by hand whenever a view is
            // renamed.
            NavigateToView("MarineMaintenance", "AddEditEnvironmentalManagementWorkflowView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditHazOccWorkflowView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            NavigateToView("MarineMaintenance", "AddEditHazOccWorkflowView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditInspectionTemplateView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            NavigateToView("MarineMaintenance", "AddEditInspectionTemplateView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditInspectionWorkflowView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            NavigateToView("MarineMaintenance", "AddEditInspectionWorkflowView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditJSAWorkflowView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            NavigateToView("MarineMaintenance", "AddEditJSAWorkflowView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditMOCWorkflowView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            NavigateToView("MarineMaintenance", "AddEditMOCWorkflowView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditOfficeHazOccWorkflowView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            // The Office variants name their own views, separate from the HazOcc and MOC ones,
            // even though the parameter type and call shape are identical.
            NavigateToView("MarineMaintenance", "AddEditOfficeHazOccWorkflowView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditOfficeMOCWorkflowView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            NavigateToView("MarineMaintenance", "AddEditOfficeMOCWorkflowView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditPurchasingWorkflowView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            NavigateToView("MarineMaintenance", "AddEditPurchasingWorkflowView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditSEEMPWorkflowView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            // The SEEMP workflow view is opened with the same MarineMaintenanceParameter as the
            // other workflows. Which of its many properties matter depends on the receiving view,
            // not on this method.
            NavigateToView("MarineMaintenance", "AddEditSEEMPWorkflowView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditVoyageReportingWorkflowView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            NavigateToView("MarineMaintenance", "AddEditVoyageReportingWorkflowView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditWeeklyMinutesWorkflowView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            NavigateToView("MarineMaintenance", "AddEditWeeklyMinutesWorkflowView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditYardBerthDetailView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            NavigateToView("MarineMaintenance", "AddEditYardBerthDetailView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddProjectDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            // The add-project dialog gets the parameter unchanged. Properties such as ProjectId or
            // YardId reach it only if the caller set them.
            NavigateToView("MarineMaintenance", "AddProjectDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToComponentExplorerSearchView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.PMSLibraryNavigationParameter parameter)
        {
            // Unlike the component and spare calls, this one also passes a context along with the
            // PMSLibraryNavigationParameter, so it matches the context-taking overload.
            NavigateToView("MarineMaintenance", "ComponentExplorerSearchView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCreateJSALibraryWizardView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            NavigateToView("MarineMaintenance", "CreateJSALibraryWizardView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToEditEPermitDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            // The EPermit dialog receives the whole MarineMaintenanceParameter, including
            // EPermitId and the AddLinkedEPermitItemAction delegate if the caller set them.
            NavigateToView("MarineMaintenance", "EditEPermitDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToInspectionTypeMappedRolesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            // RoleIds and IsShowRolesGrid, if set on the parameter, reach the roles dialog
            // unchanged.
            NavigateToView("MarineMaintenance", "InspectionTypeMappedRolesDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLinkedOrderDefectNavigateView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            // The linked order and defect view gets the parameter with its IsLinkedOrder,
            // IsLinkedDefect and IsLinkedInvoice flags as the caller left them, each false unless
            // set.
            NavigateToView("MarineMaintenance", "LinkedOrderDefectNavigateView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMakerModelUsageDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object designer)
        {
            // The parameter is named designer but is typed object and forwarded like the other
            // object parameters, with no check on its type.
            NavigateToView("MarineMaintenance", "MakerModelUsageDialogView", navigationContext, designer);
        }

        /// <inheritdoc />
        public void NavigateToMapAddtionalDetailsWithAnswerTypeDetailsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            NavigateToView("MarineMaintenance", "MapAddtionalDetailsWithAnswerTypeDetailsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMapResponsibleOfficeNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            NavigateToView("MarineMaintenance", "MapResponsibleOfficeNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMappedAdditionalDetailsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // Typed as object like the neighbouring additional-details dialogs. Each of these
            // methods passes its value straight through with a different view name.
            NavigateToView("MarineMaintenance", "MappedAdditionalDetailsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMappedEventsWithAdditionalDetailsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            NavigateToView("MarineMaintenance", "MappedEventsWithAdditionalDetailsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToModelMaintainerView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, bool flag)
        {
            // A bare bool is the only data this view is given. True and false both pass through
            // untouched.
            NavigateToView("MarineMaintenance", "ModelMaintainerView", navigationContext, flag);
        }

        /// <inheritdoc />
        public void NavigateToUpdateCrewMeetingGuidelinesView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineDocumentMaintainerNavigationParameter parameter)
        {
            // This passes a MarineDocumentMaintainerNavigationParameter, which carries an
            // UpdateAction delegate alongside its document data and flags.
            NavigateToView("MarineMaintenance", "UpdateCrewMeetingGuidelinesView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateUnmapComponentFromVesselDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedVessel, bool flag)
        {
            // The vessel and the flag follow the context in that order. selectedVessel is an
            // object, so its type is not checked here.
            NavigateToView("MarineMaintenance", "UnmapComponentFromVesselDialogView", navigationContext, selectedVessel, flag);
        }

        /// <inheritdoc />
        public void NavigateViewMappedQuestionsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceParameter parameter)
        {
            // Like every method in this class, this one ends with the NavigateToView call and
            // returns nothing, so callers get no result or status back.
            NavigateToView("MarineMaintenance", "ViewMappedQuestionsDialogView", navigationContext, parameter);
        }
    }
}
