/*
 * Hosts the compliance template maintainer screen and picks, at start-up, which list-detail
 * implementation to show. Initialise asks ComplianceApiRouter whether the new API is in use,
 * creates the new or the old start view model to match, and exposes it through CurrentViewModel.
 * Cleanup cleans up whichever one was created and drops it.
 */
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.ComplianceTemplateMaintainer;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.CrewComplianceTemplateMaintainer;
using EvraTo.Framework.Common.Helpers;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ComplianceTemplateMaintainer
{
    public class ComplianceTemplateMaintainerStartViewModel : BaseNavigationViewModel
    {
        #region Properties
        private ListDetailViewModel<ComplianceTemplateSummaryViewModel> _currentViewModel;
        public ListDetailViewModel<ComplianceTemplateSummaryViewModel> CurrentViewModel
        {
            get { return _currentViewModel; }
            set { Set(() => CurrentViewModel, ref _currentViewModel, value); }
        }
        #endregion

        public ComplianceTemplateMaintainerStartViewModel() :
            base("Compliance Template Maintainer", "Compliance Template Maintainer", new ResourceIcon("SubmitForApprovalJobGeometry"))
        {

        }

        protected override async void Initialise()
        {
            // Initialise is async void, so base.Initialise runs only after the router call
            // finishes, and the caller does not wait for it. If the call throws, no view model is
            // created and base.Initialise does not run.
            var useNewView = await ComplianceApiRouter.UseNewApiAsync(CreateCurrentCancelationToken());
            CurrentViewModel = !useNewView ?
                new OldComplianceTemplateMaintainerStartViewModel(NavigationContext) :
                new NewComplianceTemplateMaintainerStartViewModel(NavigationContext);
            
            base.Initialise();
        }

        public override void Cleanup()
        {
            if (_currentViewModel != null)
            {
                _currentViewModel.Cleanup();
                _currentViewModel = null;
            }

            base.Cleanup();
        }
    }
}
