/*
 * Top-level navigation view model that owns one mobilisation overview details view model,
 * rebuilding it on every refresh and releasing it on cleanup.
 */
using EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Start.MobilisationOverview;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Start
{
    public class StartViewModel:BaseNavigationViewModel
    {
        public StartViewModel() :base("Mobilisation Overview", "Mobilisation Overview", new ResourceIcon("MobilisationOverviewGeometry"))
        {
        }

        private MobilisationOverviewViewModel _mobilisationOverviewDetails;

        public MobilisationOverviewViewModel MobilisationOverviewDetails
        {
            get { return _mobilisationOverviewDetails; }
            set { Set(() => MobilisationOverviewDetails, ref _mobilisationOverviewDetails, value); }
        }

        protected override void Refresh(object parameter)
        {
            // Each refresh creates a fresh details instance from the current navigation context
            // and refreshes it with the same parameter before the base refresh runs.
            MobilisationOverviewDetails = new MobilisationOverviewViewModel(NavigationContext);
            MobilisationOverviewDetails.Refresh(parameter);
            base.Refresh(parameter);
        }

        public override void Cleanup()
        {
            // The field is null until the first refresh and after a cleanup, so this check makes
            // repeated cleanups harmless; the field is cleared directly, bypassing the property
            // setter.
            if (_mobilisationOverviewDetails != null)
            {
                _mobilisationOverviewDetails.Cleanup();
                _mobilisationOverviewDetails = null;
            }
            base.Cleanup();
        }
    }
}
