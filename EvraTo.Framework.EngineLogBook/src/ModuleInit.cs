/*
 * Plugs the Engine Log Book module into the framework's module system by overriding two
 * BaseModuleInit hooks. GetModuleInfo describes the module with its name, an icon and a boolean
 * flag. RegisterViews gives the IModuleService a list of view types, most of them paired with a
 * view model type, and files each one under the module name and a string key. When these hooks run
 * is decided by the base class and the host, not here. The keys are plain strings with no
 * compile-time link to the view types.
 */
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EngineLogBook.View.Start;
using EvraTo.Framework.EngineLogBook.View.Start.EngineLogBook;
using EvraTo.Framework.EngineLogBook.View.Start.EngineLogBook.AcquireData;
using EvraTo.Framework.EngineLogBook.View.Start.EngineLogBook.ELBReport;
using EvraTo.Framework.EngineLogBook.View.Start.EngineLogBook.ManageParameters;
using EvraTo.Framework.EngineLogBook.View.Start.EngineLogBook.Remarks;
using EvraTo.Framework.EngineLogBook.View.Start.EngineLogBook.TanksAndDischarge;
using EvraTo.Framework.EngineLogBook.View.Start.SetupLogBook;
using EvraTo.Framework.EngineLogBook.ViewModel.Start.EngineLogBook;
using EvraTo.Framework.EngineLogBook.ViewModel.Start.EngineLogBook.AcquireData;
using EvraTo.Framework.EngineLogBook.ViewModel.Start.EngineLogBook.ELBReport;
using EvraTo.Framework.EngineLogBook.ViewModel.Start.EngineLogBook.ManageParameters;
using EvraTo.Framework.EngineLogBook.ViewModel.Start.EngineLogBook.Remarks;
using EvraTo.Framework.EngineLogBook.ViewModel.Start.EngineLogBook.TanksAndDischarge;
using EvraTo.Framework.EngineLogBook.ViewModel.Start.SetupLogBook;

namespace EvraTo.Framework.EngineLogBook
{
    /// <summary>
    /// Responsible for initialising the module 
    /// </summary>
    public class ModuleInit : BaseModuleInit
    {
        /// <summary>
        /// GetModuleInfo()
        /// </summary>
        /// <returns></returns>
        protected override ModuleInfo GetModuleInfo()
        {
            // The module name EngineLogBook is repeated as a literal in every RegisterView call
            // below, so renaming the module means changing all of them together. The icon is
            // identified only by the string AlertGeometry.
            return new ModuleInfo("EngineLogBook", new ResourceIcon("AlertGeometry"), false);
        }

        /// <summary>
        /// Registers the views.
        /// </summary>
        /// <param name="moduleService">The module service.</param>
        public override void RegisterViews(IModuleService moduleService)
        {
            // The start view is the only registration with a single type argument, so no view
            // model type is paired with it here.
            moduleService.RegisterView<EngineLogBookStartView>("EngineLogBook", "EngineLogBookStartView");
            // Two type arguments pair each view with its view model. In all registrations but one,
            // the key string is the same as the view class name.
            moduleService.RegisterView<EngineLogBookEngineConditionView, EngineLogBookEngineConditionViewModel>("EngineLogBook", "EngineLogBookEngineConditionView");
            moduleService.RegisterView<AcquireDataView, AcquireDataViewModel>("EngineLogBook", "AcquireDataView");
            moduleService.RegisterView<ELBManageParametersView, ELBManageParametersViewModel>("EngineLogBook", "ELBManageParametersView");
            moduleService.RegisterView<SetupEngineLogBookStartView, SetupEngineLogBookStartViewModel>("EngineLogBook", "SetupEngineLogBookStartView");
            moduleService.RegisterView<AddOilyWaterSeparatorDialogView, AddOilyWaterSeparatorDialogViewModel>("EngineLogBook", "AddOilyWaterSeparatorDialogView");
            moduleService.RegisterView<AddIncineratorDailogView, AddIncineratorDailogViewModel>("EngineLogBook", "AddIncineratorDailogView");
            moduleService.RegisterView<PropulsionTypeDialogView, PropulsionTypeDialogViewModel>("EngineLogBook", "PropulsionTypeDialogView");
            moduleService.RegisterView<InitiateLogbookView, InitiateLogbookViewModel>("EngineLogBook", "InitiateLogbookView");
            moduleService.RegisterView<MapEnvironmentSludgeBilgeEventView, MapEnvironmentSludgeBilgeEventViewModel>("EngineLogBook", "MapEnvironmentSludgeBilgeEventView");
            moduleService.RegisterView<MapELBDrillCampaignDetailView, MapELBDrillCampaignDetailViewModel>("EngineLogBook", "MapELBDrillCampaignDetailView");
            moduleService.RegisterView<UpdateCommentView, UpdateCommentViewModel>("EngineLogBook", "UpdateCommentView");
            moduleService.RegisterView<NotedConditionView, NotedConditionViewModel>("EngineLogBook", "NotedConditionView");
            moduleService.RegisterView<ELBReportedTestDetailView, ELBReportedTestDetailViewModel>("EngineLogBook", "ELBReportedTestDetailView");
            // The key here is AddEditTestView, not the class name ELBAddEditTestView, so this view
            // has to be requested by that shorter key.
            moduleService.RegisterView<ELBAddEditTestView, ELBAddEditTestViewModel>("EngineLogBook", "AddEditTestView");
            // The report download view is the last of the sixteen registrations in this method.
            moduleService.RegisterView<DownloadEngineLogBookReportsView, DownloadEngineLogBookReportsViewModel>("EngineLogBook", "DownloadEngineLogBookReportsView");
        }
    }
}
