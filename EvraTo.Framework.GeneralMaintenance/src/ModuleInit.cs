/*
 * Declares the GeneralMaintenance module to the shell in two parts: GetModuleInfo gives the
 * module's name, icon and a false layoutAnchorable flag, and RegisterViews adds each screen under
 * the "GeneralMaintenance" group by a string key. Most screens are registered as a view paired
 * with its view model type. The four section start views and the global settings view are
 * registered as views alone. The screens fall into four groups: general settings and invoice
 * paygroups, report maintenance, vessel version packages, and purpose codes with office
 * stakeholders.
 */
using Unity;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GeneralMaintenance
{
    /// <summary>
    /// Registers the GeneralMaintenance module with the shell and declares all of its screens.
    /// </summary>
    public class ModuleInit : BaseModuleInit
    {
        /// <summary>
        /// Builds a new ModuleInfo on each call and holds no state, so repeated calls give equal
        /// but separate objects.
        /// </summary>
        protected override ModuleInfo GetModuleInfo()
        {
            // The icon is named only by the resource key text, so a renamed geometry resource must
            // be renamed here too.
            var designBaseIcon = new ResourceIcon("MaintenanceGeometry");
            // The module name here must match the group name used in RegisterViews, or the views
            // will not appear under this module.
            ModuleInfo moduleInfo = new ModuleInfo("GeneralMaintenance", designBaseIcon, layoutAnchorable: false);
            // Returned as built; the caller decides what to do with the module info.
            return moduleInfo;
        }
        /// <summary>
        /// Every key string below is what navigation code asks for, so renaming one breaks every
        /// caller that uses the old key. Keys must stay unique within the module.
        /// </summary>
        public override void RegisterViews(IModuleService moduleService)
        {
            // Registered with no view model; the view supplies its own data context or works
            // without one.
            moduleService.RegisterView<View.StartView>("GeneralMaintenance", "GeneralMaintenanceStartView");
            // This is the only key that has a space and does not match its view's class name, so
            // callers must ask for "Global Settings" with the space.
            moduleService.RegisterView<View.GlobalSettingsView>("GeneralMaintenance", "Global Settings");
            // In the two-type form, the view model type is the second generic argument; swapping
            // the two would pair the wrong types.
            moduleService.RegisterView<View.InvoiceMaintainer.InvoicePaygroupMaintainerView, ViewModel.InvoiceMaintainer.InvoicePaygroupMaintainerViewModel>("GeneralMaintenance", "InvoicePaygroupMaintainerView");
            moduleService.RegisterView<View.InvoiceMaintainer.AddEditAccountPaygroupView, ViewModel.InvoiceMaintainer.AddEditAccountPaygroupViewModel>("GeneralMaintenance", "AddEditAccountPaygroupView");

            // The report maintenance section starts here, and its start view, like the general
            // start view, has no view model.
            moduleService.RegisterView<View.ReportMaintainerViews.ReportMaintainerStartView>("GeneralMaintenance", "ReportMaintainerStartView");
            moduleService.RegisterView<View.ReportMaintainerViews.ReportMaintainerEditNavigationView, ViewModel.ReportMaintainerViewModels.ReportMaintainerEditNavigationViewModel>("GeneralMaintenance", "ReportMaintainerEditNavigationView");
            moduleService.RegisterView<View.ReportMaintainerViews.ReportMaintainerMapParametersView, ViewModel.ReportMaintainerViewModels.ReportMaintainerMapParametersViewModel>("GeneralMaintenance", "ReportMaintainerMapParametersView");
            moduleService.RegisterView<View.ReportMaintainerViews.ReportAddEditViews.AddReportGroupView, ViewModel.ReportMaintainerViewModels.ReportAddEditViewModel.AddReportGroupViewModel>("GeneralMaintenance", "AddReportGroupView");
            moduleService.RegisterView<View.ReportMaintainerViews.ReportAddEditViews.AddEditReportView, ViewModel.ReportMaintainerViewModels.ReportAddEditViewModel.AddEditReportViewModel>("GeneralMaintenance", "AddEditReportView");
            moduleService.RegisterView<View.ReportMaintainerViews.ReportAddEditViews.SelectReportLocationView, ViewModel.ReportMaintainerViewModels.ReportAddEditViewModel.SelectReportLocationViewModel>("GeneralMaintenance", "SelectReportLocationView");
            // The role and module mapping dialogs come from separate view model namespaces, each
            // with its own dialog view model.
            moduleService.RegisterView<View.ReportMaintainerViews.MapRoleViews.MapRoleDialogView, ViewModel.ReportMaintainerViewModels.MapRolesViewModels.MapRoleDialogViewModel>("GeneralMaintenance", "MapRoleDialogView");
            moduleService.RegisterView<View.ReportMaintainerViews.MapModuleViews.MapModuleDialogView, ViewModel.ReportMaintainerViewModels.MapModulesViewModels.MapModuleDialogViewModel>("GeneralMaintenance", "MapModuleDialogView");
            // The BI report maintainer is keyed in the same group as the report screens, although
            // its view and view model have their own namespaces.
            moduleService.RegisterView<View.BIReportMaintainer.BIReportMaintainerView, ViewModel.BIReportMaintainer.BIReportMaintainerViewModel>("GeneralMaintenance", "BIReportMaintainerView");
            moduleService.RegisterView<View.ReportMaintainerViews.ReportAddEditViews.AddEditReportParameterView, ViewModel.ReportMaintainerViewModels.ReportAddEditViewModel.AddEditReportParameterViewModel>("GeneralMaintenance", "AddEditReportParameterView");
            moduleService.RegisterView<View.ReportMaintainerViews.ReportLogsDialogView, ViewModel.ReportMaintainerViewModels.ReportLogsDialogViewModel>("GeneralMaintenance", "ReportLogsDialogView");
            // The misspelled key "MapReportExportyTypeDialogView" must stay as it is, because
            // callers navigate by this exact text.
            moduleService.RegisterView<View.ReportMaintainerViews.MapExportTypeViews.MapReportExportyTypeDialogView, ViewModel.ReportMaintainerViewModels.MapExportTypeViewModels.MapReportExportTypeDialogViewModel>("GeneralMaintenance", "MapReportExportyTypeDialogView");

            // The vessel version section also starts with a view that has no view model; the
            // package splitter below it has one.
            moduleService.RegisterView<View.VesselVersionMaintainer.VesselVersionMaintainerStartView>("GeneralMaintenance", "VesselVersionMaintainerStartView");
            moduleService.RegisterView<View.VesselVersionMaintainer.DMPackageSplitter.PackageSplitterView, ViewModel.VesselVersionMaintainer.DMPackageSplitter.PackageSplitterViewModel>("GeneralMaintenance", "PackageSplitterView");
            // The fully qualified view model names resolve to the same namespace that the shorter
            // ViewModel prefix reaches elsewhere in this method.
            moduleService.RegisterView<View.PurposeCodeMaintainer.PurposeCodeMaintainerView, EvraTo.Framework.GeneralMaintenance.ViewModel.PurposeCodeMaintainer.PurposeCodeMaintainerViewModel>("GeneralMaintenance", "PurposeCodeMaintainerView");
            moduleService.RegisterView<View.OfficeStakeholdersSetup.OfficeStakeholdersSetupView, EvraTo.Framework.GeneralMaintenance.ViewModel.OfficeStakeholdersSetup.OfficeStakeholdersSetupViewModel>("GeneralMaintenance", "OfficeStakeholdersSetupView");
            // The stakeholder dialog is keyed separately from the setup view, so each can be
            // opened on its own.
            moduleService.RegisterView<View.OfficeStakeholdersSetup.AddStakeholdersDialogView, EvraTo.Framework.GeneralMaintenance.ViewModel.OfficeStakeholdersSetup.AddStakeholdersDialogViewModel>("GeneralMaintenance", "AddStakeholdersDialogView");


        }
    }
}
