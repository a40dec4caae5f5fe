/*
 * Describes the Insurance module to the host framework and pairs each of its ten view types with a
 * view model. GetModuleInfo supplies the module's name, icon and a flag, and RegisterViews hands
 * the view/view-model pairs to the supplied module service. The only shared state is the static
 * VesselId list, which any code in the process can read or change.
 */
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Insurance.View.Start;
using EvraTo.Framework.Insurance.View.Start.Actions;
using EvraTo.Framework.Insurance.View.Start.Attachment;
using EvraTo.Framework.Insurance.View.Start.Claims;
using EvraTo.Framework.Insurance.View.Start.DamageReport;
using EvraTo.Framework.Insurance.View.Start.InsuranceMaintainer;
using EvraTo.Framework.Insurance.ViewModel.Start;
using EvraTo.Framework.Insurance.ViewModel.Start.Actions;
using EvraTo.Framework.Insurance.ViewModel.Start.Attachment;
using EvraTo.Framework.Insurance.ViewModel.Start.Claims;
using EvraTo.Framework.Insurance.ViewModel.Start.DamageReport;
using EvraTo.Framework.Insurance.ViewModel.Start.InsuranceMaintainer;
using System.Collections.Generic;

namespace EvraTo.Framework.Insurance
{
    /// <summary>
    /// Module entry point; the base class decides when the two overrides are called.
    /// </summary>
    public class ModuleInit : BaseModuleInit
    {
        /// <summary>
        /// The name here matches the first argument of every RegisterView call below.
        /// </summary>
        protected override ModuleInfo GetModuleInfo()
        {
            // The icon is looked up by resource key, so that key must exist among the loaded
            // resources.
            return new ModuleInfo("Insurance", new ResourceIcon("InsuranceClaimGeometry"), false);
        }
        /// <summary>
        /// Public, static and mutable, so one list with a single entry is shared by every instance
        /// and by any caller that adds to or clears it.
        /// </summary>
        public static List<string> VesselId = new List<string> { "GLAS00001546" };

        /// <summary>
        /// Each call passes the view type, then its view model type, then a string key under the
        /// "Insurance" group.
        /// </summary>
        public override void RegisterViews(IModuleService moduleService)
        {
            // The key differs from the type name, so anything asking for this view by key must use
            // "InsuranceStartView" rather than "StartView".
            moduleService.RegisterView<StartView, StartViewModel>("Insurance", "InsuranceStartView");
            moduleService.RegisterView<ClaimsDialogView, ClaimsDialogViewModel>("Insurance", "ClaimsDialogView");
            moduleService.RegisterView<AddEditDamageReportDialogView, AddEditDamageReportDialogViewModel>("Insurance", "AddEditDamageReportDialogView");
            moduleService.RegisterView<AddEditSurveysDialogView, AddEditSurveysDialogViewModel>("Insurance", "AddEditSurveysDialogView");
            moduleService.RegisterView<ActionsAddEditView, ActionsAddEditViewModel>("Insurance", "ActionsAddEditView");
            moduleService.RegisterView<InsuranceDocumentNavigationView, InsuranceDocumentNavigationViewModel>("Insurance", "InsuranceDocumentNavigationView");
            moduleService.RegisterView<InsuranceMaintainerStartView, InsuranceMaintainerStartViewModel>("Insurance", "InsuranceMaintainerStartView");
            moduleService.RegisterView<AddEditInsuranceDetailsView, AddEditInsuranceDetailsViewModel>("Insurance", "AddEditInsuranceDetailsView");
            moduleService.RegisterView<InsuranceMaintainerInitialScreenView, InsuranceMaintainerInitialScreenViewModel>("Insurance", "InsuranceMaintainerInitialScreenView");
            // Unlike the start view, each of these keys equals its view's type name.
            moduleService.RegisterView<CopyInsuranceDetailsView, CopyInsuranceDetailsViewModel>("Insurance", "CopyInsuranceDetailsView");  
        }
    }
}
