/*
 * Sets up the CrewHOB module. GetModuleInfo gives the module key, an icon taken from a geometry
 * resource name, and a flag passed as false. RegisterViews then records each screen and dialog
 * with the module service under that same key, along with a name string. The views cover system
 * maintenance, rule management, crew reports, report management and group sync, all registered in
 * one sequence of calls.
 */
using Unity;
using CommonServiceLocator;
using EvraTo.Framework.CrewHOB.View;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
//HOBSystemMaintainer
using EvraTo.Framework.CrewHOB.ViewModel.Start.HOBSystemMaintainer;
using EvraTo.Framework.CrewHOB.View.Start.HOBSystemMaintainer;
//HOBCrewReport
using EvraTo.Framework.CrewHOB.View.Start.HOBCrewReport;
using EvraTo.Framework.CrewHOB.ViewModel.Start.HOBCrewReport;

//HOBReportManager
using EvraTo.Framework.CrewHOB.View.Start.HOBReportManager;
using EvraTo.Framework.CrewHOB.ViewModel.Start.HOBReportManager;

namespace EvraTo.Framework.CrewHOB
{
    public class ModuleInit : BaseModuleInit
    {
        /// <summary>
        /// The icon is named by a resource key string, so the module's icon depends on a geometry
        /// resource with that name being available.
        /// </summary>
        protected override ModuleInfo GetModuleInfo()
        {
            // The module key has to match the "CrewHOB" string passed to every RegisterView call
            // below, or the views land under a different module.
            return new ModuleInfo("CrewHOB", new ResourceIcon("SelectForPaymentGeometry"), false);
        }

        /// <summary>
        /// Each call gives the module key, the view type, optionally a view model type as the
        /// second type argument, and the name string for that view.
        /// </summary>
        public override void RegisterViews(IModuleService moduleService)
        {
            // The start view is registered without a view model, so its DataContext is not
            // supplied by this registration.
            moduleService.RegisterView<StartView>("CrewHOB", "CrewHOBStartView");
            // From here on, every registration pairs its view with a view model type, unlike the
            // start view above.
            moduleService.RegisterView<HOBSystemMaintainerStartView, HOBSystemMaintainerStartViewModel>("CrewHOB", "HOBSystemMaintainerStartView");
            moduleService.RegisterView<AddEditHOBGroupDialogView, AddEditHOBGroupDialogViewModel>("CrewHOB", "AddEditHOBGroupDialogView");

            //Manage Rules
            moduleService.RegisterView<HOBManageRulesView, HOBManageRulesViewModel>("CrewHOB", "HOBManageRulesView");
            moduleService.RegisterView<AddEditHOBManageRulesDialogView, AddEditHOBManageRulesDialogViewModel>("CrewHOB", "AddEditHOBManageRulesDialogView");
            // As in most calls here, the name string repeats the view's class name.
            moduleService.RegisterView<MapHOBGroupVesselRulesDialogView, MapHOBGroupVesselRulesDialogViewModel>("CrewHOB", "MapHOBGroupVesselRulesDialogView");

            //Crew Report
            moduleService.RegisterView<HOBReportCrewDetailsStartView, HOBReportCrewDetailsStartViewModel>("CrewHOB", "HOBReportCrewDetailsStartView");

            //Report Manager
            moduleService.RegisterView<AddEditHOBReportDialogView, AddEditHOBReportDialogViewModel>("CrewHOB", "AddEditHOBReportDialogView");
            moduleService.RegisterView<HOBReportManagerStartView, HOBReportManagerStartViewModel>("CrewHOB", "HOBReportManagerStartView");
            // The confirmation view and its view model are registered as a pair under the report
            // manager group.
            moduleService.RegisterView<RemoveVesselFromActiveHobReportConfirmationView, RemoveVesselFromActiveHobReportConfirmationViewModel>("CrewHOB", "RemoveVesselFromActiveHobReportConfirmationView");

            //Hob Group Sync             
            moduleService.RegisterView<SyncActiveHobGroupDetailsUserConfirmationView, SyncActiveHobGroupDetailsUserConfirmationViewModel>("CrewHOB", "SyncActiveHobGroupDetailsUserConfirmationViewModel");

        }
    }
}
