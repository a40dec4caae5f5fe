/*
 * Hooks the hotel defect module into the host framework. GetModuleInfo gives the host a name and
 * an icon for the module. RegisterViews pairs each view type with its view-model type under a
 * string key, so the host can build either one by that key. Every registration passes the same
 * "HotelDefectManager" literal that GetModuleInfo uses, plus a key that usually, but not always,
 * repeats the view's class name. RoleRightsBasedAction is a separate holder of GUID-formatted
 * string constants, one per action its summaries name; it has no logic, and RegisterViews never
 * reads it.
 */
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HotelDefectManager
{
    /// <summary>
    /// Supplies the two hooks that BaseModuleInit leaves to each module: the module's identity and
    /// its view table.
    /// </summary>
    public class ModuleInit : BaseModuleInit
    {
        /// <summary>
        /// Builds the metadata on each call rather than caching it; the values are fixed literals,
        /// so every call yields an equal description.
        /// </summary>
        protected override ModuleInfo GetModuleInfo()
        {
            // The icon is given as a resource key wrapped in ResourceIcon rather than as a loaded
            // image, so the key must match a resource the application can resolve.
            return new ModuleInfo("HotelDefectManager", new ResourceIcon("DefectManagerGeometry"));
        }

        /// <summary>
        /// Each call names the view type and the view-model type as generic arguments, then
        /// registers them under a (module name, key) pair. The keys form one flat string space.
        /// Namespaces do not take part, so two views sharing a class name in different folders
        /// would still need distinct keys. Callers must request a view by the exact key string
        /// given here, not by its type.
        /// </summary>
        public override void RegisterViews(IModuleService moduleService)
        {
            // Defect
            moduleService.RegisterView<Framework.HotelDefectManager.View.HotelDefectManagerStartView, ViewModel.HotelDefectManagerStartViewModel>("HotelDefectManager", "HotelDefectManagerStartView");

            // This is the common pattern: the key equals the view's class name, here
            // "HotelDefectCrewTaskView" for View.Start.HotelDefectCrewTaskView.
            moduleService.RegisterView<View.Start.HotelDefectCrewTaskView, ViewModel.Start.HotelDefectCrewTaskViewModel>("HotelDefectManager", "HotelDefectCrewTaskView");

            // The standing work order view keeps its Hdm prefix in the key as well, so lookups
            // must include it.
            moduleService.RegisterView<View.Start.AddStandingWO.HdmStandingWorkOrderNavigationView, ViewModel.Start.AddStandingWO.HdmStandingWorkOrderNavigationViewModel>("HotelDefectManager", "HdmStandingWorkOrderNavigationView");

            // This and the next two registrations share the AddHotelDefect namespace: category
            // selection, the add/edit form and spare mapping. Each is still registered under its
            // bare class name.
            moduleService.RegisterView<View.Start.AddHotelDefect.HotelDefectManagerSelectCategoryNavigationView, ViewModel.Start.AddHotelDefect.HotelDefectManagerSelectCategoryNavigationViewModel>("HotelDefectManager", "HotelDefectManagerSelectCategoryNavigationView");

            moduleService.RegisterView<View.Start.AddHotelDefect.AddEditHotelDefectNavigationView, ViewModel.Start.AddHotelDefect.AddEditHotelDefectNavigationViewModel>("HotelDefectManager", "AddEditHotelDefectNavigationView");

            // The spares-mapping step for defects has its own key; it is distinct from
            // HdmMapSparesDailogView, which is registered further down for components.
            moduleService.RegisterView<View.Start.AddHotelDefect.AddEditHotelDefectMapSparesNavigationView, ViewModel.Start.AddHotelDefect.AddEditHotelDefectMapSparesNavigationViewModel>("HotelDefectManager", "AddEditHotelDefectMapSparesNavigationView");

            // The head-of-department, dashboard and maintenance history views sit directly in
            // View.Start, and their keys repeat their class names.
            moduleService.RegisterView<View.Start.HotelDefectHeadOfDepartmentView, ViewModel.Start.HotelDefectHeadOfDepartmentViewModel>("HotelDefectManager", "HotelDefectHeadOfDepartmentView");

            moduleService.RegisterView<View.Start.HotelDefectDashboardView, ViewModel.Start.HotelDefectDashboardViewModel>("HotelDefectManager", "HotelDefectDashboardView");

            moduleService.RegisterView<View.Start.HotelDefectMaintenanceHistoryView, ViewModel.Start.HotelDefectMaintenanceHistoryViewModel>("HotelDefectManager", "HotelDefectMaintenanceHistoryView");

            // SelectCrewDialogView lives in the AddHotelDefect namespace, but its key carries no
            // trace of that folder.
            moduleService.RegisterView<View.Start.AddHotelDefect.SelectCrewDialogView, ViewModel.Start.AddHotelDefect.SelectCrewDialogViewModel>("HotelDefectManager", "SelectCrewDialogView");

            // Reschedule and approve-reschedule are registered as two separate views with two
            // keys, although both come from the same RescheduleAndApproveReschedule namespace.
            moduleService.RegisterView<View.Start.RescheduleAndApproveReschedule.HotelDefectRescheduleNavigationView, ViewModel.Start.RescheduleAndApproveReschedule.HotelDefectRescheduleNavigationViewModel>("HotelDefectManager", "HotelDefectRescheduleNavigationView");

            moduleService.RegisterView<View.Start.RescheduleAndApproveReschedule.HotelDefectApproveRescheduleNavigationView, ViewModel.Start.RescheduleAndApproveReschedule.HotelDefectApproveRescheduleNavigationViewModel>("HotelDefectManager", "HotelDefectApproveRescheduleNavigationView");

            // The report-work-done key is unprefixed. The job-level wizard registered later under
            // "HotelReportWorkDoneWizardView" is a different view.
            moduleService.RegisterView<View.Start.ReportWorkDone.ReportWorkDoneNavigationView, ViewModel.Start.ReportWorkDone.ReportWorkDoneNavigationViewModel>("HotelDefectManager", "ReportWorkDoneNavigationView");

            // The work order details view and the maintenance-history variant at
            // HdmHistoryWODetailsNavigationView are separate registrations with separate keys.
            moduleService.RegisterView<View.Start.ViewWorkOrderDetails.ViewWODetailsNavigationView, ViewModel.Start.ViewWorkOrderDetails.ViewWODetailsNavigationViewModel>("HotelDefectManager", "ViewWODetailsNavigationView");

            moduleService.RegisterView<View.Start.EditReportWorkDone.EditReportWorkDoneNavigationView, ViewModel.Start.EditReportWorkDone.EditReportWorkDoneNavigationViewModel>("HotelDefectManager", "EditReportWorkDoneNavigationView");

            // Single assignment is registered here; the multi-assignment dialog from the same
            // namespace is registered at the end under its own key.
            moduleService.RegisterView<View.Start.AssignResponsibility.AssignResponsibilityDialogView, ViewModel.Start.AssignResponsibility.AssignResponsibilityDialogViewModel>("HotelDefectManager", "AssignResponsibilityDialogView");

            moduleService.RegisterView<View.Start.Component.HotelDefectComponentView, ViewModel.Start.Component.HotelDefectComponentViewModel>("HotelDefectManager", "HotelDefectComponentView");

            // The hierarchy management start view is registered like the others, keyed by its
            // class name.
            moduleService.RegisterView<View.Start.ManageHierarchy.HdmManageHierarchyStartView, ViewModel.Start.ManageHierarchy.HdmManageHierarchyStartViewModel>("HotelDefectManager", "HdmManageHierarchyStartView");

            moduleService.RegisterView<View.Start.AddEditComponent.AddEditHotelDefectComponentNavigationView, ViewModel.Start.AddEditComponent.AddEditHotelDefectComponentNavigationViewModel>("HotelDefectManager", "AddEditHotelDefectComponentNavigationView");

            // The copy and retrieve component views share the Component namespace with
            // HotelDefectComponentView but each has its own key.
            moduleService.RegisterView<View.Start.Component.HotelDefectCopyComponentView, ViewModel.Start.Component.HotelDefectCopyComponentViewModel>("HotelDefectManager", "HotelDefectCopyComponentView");

            moduleService.RegisterView<View.Start.Component.HotelDefectRetrieveComponentView, ViewModel.Start.Component.HotelDefectRetrieveComponentViewModel>("HotelDefectManager", "HotelDefectRetrieveComponentView");

            moduleService.RegisterView<View.Start.SystemArea.HotelDefectComponentCategorySystemAreaTreeView, ViewModel.Start.SystemArea.HotelDefectComponentCategorySystemAreaTreeViewModel>("HotelDefectManager", "HotelDefectComponentCategorySystemAreaTreeView");

            // The jobs list and HdmRetrieveJobsView, registered later, both come from the Jobs
            // namespace.
            moduleService.RegisterView<View.Start.Jobs.HdmJobsView, ViewModel.Start.Jobs.HdmJobsViewModel>("HotelDefectManager", "HdmJobsView");

            //Job Report Work Done
            moduleService.RegisterView<View.Start.ReportWorkDone.JobReportWorkDone.HotelReportWorkDoneWizardView, ViewModel.Start.ReportWorkDone.JobReportWorkDone.HotelReportWorkDoneWizardViewModel>("HotelDefectManager", "HotelReportWorkDoneWizardView");

            // The job add/edit navigation view shares the AddEditJobs namespace with the mapping,
            // system area tree, description copy and resource clone dialogs below.
            moduleService.RegisterView<View.Start.AddEditJobs.HdmAddEditJobNavigationView, ViewModel.Start.AddEditJobs.HdmAddEditJobNavigationViewModel>("HotelDefectManager", "HdmAddEditJobNavigationView");

            // This key differs from the class name: HdmMapComponentDialogView is requested as
            // "HdmComponentMappingTabView". A lookup by the class name would not find it.
            moduleService.RegisterView<View.Start.AddEditJobs.HdmMapComponentDialogView, ViewModel.Start.AddEditJobs.HdmMapComponentDialogViewModel>("HotelDefectManager", "HdmComponentMappingTabView");

            moduleService.RegisterView<View.Start.HDMAddDeleteRejectCommentView, ViewModel.Start.HDMAddDeleteRejectCommentViewModel>("HotelDefectManager", "HDMAddDeleteRejectCommentView");

            // A system area tree dialog for jobs, separate from the component category system area
            // tree registered above.
            moduleService.RegisterView<View.Start.AddEditJobs.HdmSystemAreaTreeDialogView, ViewModel.Start.AddEditJobs.HdmSystemAreaTreeDialogViewModel>("HotelDefectManager", "HdmSystemAreaTreeDialogView");

            // HdmMapJobsDialogView sits in the AddEditComponent namespace, but its key is the bare
            // class name like the rest.
            moduleService.RegisterView<View.Start.AddEditComponent.HdmMapJobsDialogView, ViewModel.Start.AddEditComponent.HdmMapJobsDialogViewModel>("HotelDefectManager", "HdmMapJobsDialogView");

            moduleService.RegisterView<View.Start.ViewWorkOrderDetails.MaintenanceHistory.HdmHistoryWODetailsNavigationView, ViewModel.Start.ViewWorkOrderDetails.MaintenanceHistory.HdmHistoryWODetailsNavigationViewModel>("HotelDefectManager", "HdmHistoryWODetailsNavigationView");

            moduleService.RegisterView<View.Start.Jobs.HdmRetrieveJobsView, ViewModel.Start.Jobs.HdmRetrieveJobsViewModel>("HotelDefectManager", "HdmRetrieveJobsView");

            // The rounds work order views mix prefixes: this one and HdmViewRoundWODialogView use
            // Hdm, and HmmRoundsEditRwdNavigationView uses Hmm. Each key keeps its own prefix
            // exactly.
            moduleService.RegisterView<View.Start.RoundWorkOrder.HdmRoundsReportWorkDoneView, ViewModel.Start.RoundWorkOrder.HdmRoundsReportWorkDoneViewModel>("HotelDefectManager", "HdmRoundsReportWorkDoneView");

            moduleService.RegisterView<View.Start.SideDetails.HdmWOJobDetailsView, ViewModel.Start.SideDetails.HdmWOJobDetailsViewModel>("HotelDefectManager", "HdmWOJobDetailsView");

            // HdmWOJobDetailsView and HdmSparesNavigationView both come from the SideDetails
            // namespace.
            moduleService.RegisterView<View.Start.SideDetails.HdmSparesNavigationView, ViewModel.Start.SideDetails.HdmSparesNavigationViewModel>("HotelDefectManager", "HdmSparesNavigationView");

            moduleService.RegisterView<View.Start.AddEditJobs.HdmCopyDescriptionDialogView, ViewModel.Start.AddEditJobs.HdmCopyDescriptionDialogViewModel>("HotelDefectManager", "HdmCopyDescriptionDialogView");

            moduleService.RegisterView<View.Start.AddEditJobs.HdmCloneResourceView, ViewModel.Start.AddEditJobs.HdmCloneResourceViewModel>("HotelDefectManager", "HdmCloneResourceView");

            moduleService.RegisterView<View.Start.RoundWorkOrder.HdmViewRoundWODialogView, ViewModel.Start.RoundWorkOrder.HdmViewRoundWODialogViewModel>("HotelDefectManager", "HdmViewRoundWODialogView");

            moduleService.RegisterView<View.Start.RoundWorkOrder.HmmRoundsEditRwdNavigationView, ViewModel.Start.RoundWorkOrder.HmmRoundsEditRwdNavigationViewModel>("HotelDefectManager", "HmmRoundsEditRwdNavigationView");

            // HMMWorkOrderView and HMMReopenWOView keep their upper-case prefix in the key, and
            // key matching uses that exact spelling.
            moduleService.RegisterView<View.Start.ViewWorkOrderDetails.HMMWorkOrderView, ViewModel.Start.ViewWorkOrderDetails.HMMWorkOrderViewModel>("HotelDefectManager", "HMMWorkOrderView");

            moduleService.RegisterView<View.Start.HMMReopenWOView, ViewModel.Start.HMMReopenWOViewModel>("HotelDefectManager", "HMMReopenWOView");

            moduleService.RegisterView<View.Start.RescheduleHistoryView, ViewModel.Start.RescheduleHistoryViewModel>("HotelDefectManager", "RescheduleHistoryView");

            // The change-responsibility and close-work-order dialogs use the Hmm prefix in both
            // class and key.
            moduleService.RegisterView<View.Start.ChangeResponsibility.HmmChangeResponsibilityDialogView, ViewModel.Start.ChangeResponsibility.HmmChangeResponsibilityDialogViewModel>("HotelDefectManager", "HmmChangeResponsibilityDialogView");

            moduleService.RegisterView<View.Start.CloseWorkOrder.HmmCloseWorkOrderDialogView, ViewModel.Start.CloseWorkOrder.HmmCloseWorkOrderDialogViewModel>("HotelDefectManager", "HmmCloseWorkOrderDialogView");

            // Both registrations from the HDMJobDescription namespace use their bare class names
            // as keys.
            moduleService.RegisterView<View.Start.HDMJobDescription.HdmUpdateWorkOrderDescriptionView, ViewModel.Start.HDMJobDescription.HdmUpdateWorkOrderDescriptionViewModel>("HotelDefectManager", "HdmUpdateWorkOrderDescriptionView");

            moduleService.RegisterView<View.Start.HDMJobDescription.EditVesselGuidelinesDialogView, ViewModel.Start.HDMJobDescription.EditVesselGuidelinesDialogViewModel>("HotelDefectManager", "EditVesselGuidelinesDialogView");

            // The view and view-model come from Common.Module but are registered under this
            // module's name. The key follows the view's class name,
            // "CommonCounterNotUpdatedDialogView", not the view-model's, which is spelled
            // CommonCounterNotUpdateDialogViewModel.
            moduleService.RegisterView<Common.Module.View.ComponentCounter.CommonCounterNotUpdatedDialogView, Common.Module.ViewModel.ComponentCounter.CommonCounterNotUpdateDialogViewModel>("HotelDefectManager", "CommonCounterNotUpdatedDialogView");

            // The key repeats the class name "HdmMapSparesDailogView" letter for letter, so any
            // request for this view must use that same spelling.
            moduleService.RegisterView<View.Start.AddEditComponent.SubTabView.HdmMapSparesDailogView, ViewModel.Start.AddEditComponent.SubTabViewModel.HdmMapSparesDailogViewModel>("HotelDefectManager", "HdmMapSparesDailogView");
            // The inventory location view from ManageLocation follows the class-name key pattern.
            moduleService.RegisterView<View.Start.ManageLocation.HdmAddInventoryLocationView, ViewModel.Start.ManageLocation.HdmAddInventoryLocationViewModel>("HotelDefectManager", "HdmAddInventoryLocationView");

            // The defect search dialog is keyed by its class name.
            moduleService.RegisterView<View.Start.SearchDefects.SearchDefectsDialogView, ViewModel.Start.SearchDefects.SearchDefectsDialogViewModel>("HotelDefectManager", "SearchDefectsDialogView");

            ////Auto Assign Department

            moduleService.RegisterView<View.AutoAssignDepartmentListView, ViewModel.AutoAssignDepartmentListViewModel>("HotelDefectManager", "AutoAssignDepartmentListView");

            // The namespace is CopyHDMComponentsToCabins, but the key is the class name
            // "CopyComponentsAcrossCabinAreaView".
            moduleService.RegisterView<View.Start.CopyHDMComponentsToCabins.CopyComponentsAcrossCabinAreaView, ViewModel.Start.CopyHDMComponentsToCabins.CopyComponentsAcrossCabinAreaViewModel>("HotelDefectManager", "CopyComponentsAcrossCabinAreaView");

            // The cabin-wide remove dialog sits in the Component namespace and is keyed by its
            // class name.
            moduleService.RegisterView<View.Start.Component.RemoveComponentAcrossCabinDialogView, ViewModel.Start.Component.RemoveComponentAcrossCabinDialogViewModel>("HotelDefectManager", "RemoveComponentAcrossCabinDialogView");

            // Copy Multiple Components
            moduleService.RegisterView<View.Start.CopyMultipleComponents.CopyMultipleComponentsWizardView, ViewModel.Start.CopyMultipleComponents.CopyMultipleComponentsWizardViewModel>("HotelDefectManager", "CopyMultipleComponentsWizardView");

            // Assign Multiple Responsibilities
            moduleService.RegisterView<Framework.HotelDefectManager.View.Start.AssignResponsibility.AssignMultipleResponsibilityDialogView, Framework.HotelDefectManager.ViewModel.Start.AssignResponsibility.AssignMultipleResponsibilityDialogViewModel>("HotelDefectManager", "AssignMultipleResponsibilityDialogView");
        }
    }

    /// <summary>
    /// Holds only const strings, each a GUID-formatted identifier for one action named in its
    /// summary. C# bakes const values into every assembly that references them at compile time.
    /// Changing one value therefore only reaches code that is recompiled against the new value.
    /// These values are identifiers: they must stay exactly as written for anything that compares
    /// against them.
    /// </summary>
    public class RoleRightsBasedAction
    {
        /// <summary>
        /// to add a hotel defect
        /// </summary>
        public const string AddHotelDefect = "FCA865ED-00A2-4947-B7A9-77F52D112E8E";
        /// <summary>
        /// to add a standing work order
        /// </summary>
        public const string AddStandingWorkOrder = "A60A1CAE-A7D2-4B15-B4E0-2D22B2D5ECDD";

        /// <summary>
        /// to edit a hotel defect
        /// </summary>
        public const string EditHotelDefect = "84ECECED-BF71-4276-832E-A6E571886FA1";

        /// <summary>
        /// to report work done to a hotel defect
        /// </summary>
        public const string ReportWorkDone = "01C9FA21-6082-42ED-8BA6-4E947C620FED";

        /// <summary>
        /// to assign responsibility to a hotel defect/work order
        /// </summary>
        public const string AssignResponsibility = "C3B33EBC-DC09-4ADD-A85A-D0423D8F6E57";

        /// <summary>
        /// to reopen a completed or close hotel work order
        /// </summary>
        public const string ReopenWorkOrder = "89190A3E-D04B-4257-A74A-FF8B8FF162AF";

        /// <summary>
        /// to complete a hotel work order
        /// </summary>
        public const string CompleteWorkOrder = "AD257C39-46A7-4CD3-A27D-9FA50DC2F42A";

        /// <summary>
        /// to close a hotel work order
        /// </summary>
        public const string CloseWorkOrder = "D6116394-1EA9-41E1-832E-5BD514D9775F";

        /// <summary>
        /// to reject a hotel defect
        /// </summary>
        public const string RejectDefect = "F88F9BA1-0FC3-4E8C-B302-96DCF97C2B26";

        /// <summary>
        /// to delete hotel defect/work order
        /// </summary>
        public const string DeleteDefect = "C583D3D4-A77B-405F-9E68-6BEBCD50C54F";

        /// <summary>
        /// to reschedule/close close hotel defect by requestor
        /// </summary>
        public const string RescheduleDefect = "13D006B6-A921-49C7-85F0-010EEC8198A8";

        /// <summary>
        /// approve/close close hotel defect by HOD
        /// </summary>
        public const string ApproveRescheduleDefect = "9FD7B91A-587E-49E6-ABEB-238B20A248C1";

        /// <summary>
        /// to edit Report Work Done in hotel
        /// </summary>
        public const string EditReportWorkDone = "A91EF71E-D767-4E22-AD3F-F77CEE3F0A2F";

        #region Common Features

        /// <summary>
        /// To be able to view approval required defect and work order
        /// </summary>
        public const string ApprovalRequired = "8F82884C-AEF8-47BE-A56F-C286EFB64E64";

        /// <summary>
        /// To be Able to Fix Equipment Code Count Property
        /// </summary>
        public const string FixEquipmentCodeCount = "17B7355C-0C96-4B70-8741-65E75444DDBD";

        /// <summary>
        /// To be Able to Change System Area In Component #69201
        /// </summary>
        public const string ChangeSystemAreaInComponent = "709C1A1F-E1F0-486F-95A0-B264742BA651";

        /// <summary>
        /// To be Able to Copy HDM Component To Multiple Cabins  #69203
        /// </summary>
        public const string CopyMultipleHDMComponent = "AA903916-5CD5-4740-A91B-387F5BDE6A1F";

        /// <summary>
        /// To be Able to Delete Duplicates Components Across Cabin #69202
        /// </summary>
        public const string DeleteComponentAcrossCabin = "47B019CE-21CD-4536-B0FB-39030D4B44CF";

        #region Requisition

        /// <summary>
        /// HDM Requisition
        /// </summary>
        public const string CreateHDMRequisition = "DDFEE7D2-A8E5-4FE0-B71E-766A382BC7DB";

        /// <summary>
        /// Edit/Delete Requisition
        /// </summary>
        public const string EditHDMRequisition = "34DAD2BF-5598-4865-AF6D-15832E796083";

        /// <summary>
        /// Link Requisition
        /// </summary>
        public const string LinkHDMRequisition = "72FABDAA-22FE-424C-B1DE-282E351386CC";

        /// <summary>
        /// Unlink Requisition
        /// </summary>
        public const string UnlinkHDMRequisition = "D8581940-24A3-4C5B-8FAA-9AF309ED3760";

        #endregion

        #region Technical Defect Request

        /// <summary>
        /// Create New Technical Defect Request
        /// </summary>
        public const string CreateTechnicalDefect = "10C8B77E-02EF-4D76-B54D-351D936A49DA";

        /// <summary>
        /// Cancel Technical Defect Request
        /// </summary>
        public const string CancelTechnicalDefectRequest = "62C59002-AA04-41F6-9960-42455DF67E0D";

        #endregion

        #region PMS Link

        /// <summary>
        /// /To be able to link PMS Component Across Hotel Cabins #234173
        /// </summary>
        public const string LinkPMSComponents = "5EBD9DD2-E2B1-49F1-99E2-37A44F7F6486";

        /// <summary>
        /// To be able to copy multiple components #355686
        /// </summary>
        public const string CopyMultipleComponents = "4E3D7A90-531F-4BB1-A8F0-70944167AD1F";

        #endregion

        #endregion

        #region Hod Overview View and Maintenance History

        /// <summary>
        /// This constant and the one after it have no summaries; only the region title groups them
        /// with the head-of-department overview and maintenance history.
        /// </summary>
        public const string OpenHODOverview = "2509E74A-43B4-43F7-88F1-5827ECEAA77B";
        public const string OpenHotelMaintenanceHistory = "B0B1F907-78A2-42A0-B9ED-3B3FCD2A9D08";

        #endregion
    }
}
