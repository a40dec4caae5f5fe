/*
 * Hosts the vessel's main generator trials as a tab labelled "TRIALS", creating a
 * MainGeneratorCollectionViewModel for the vessel it receives and tearing it down on Cleanup.
 */
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Performance
{
    public class MainGeneratorTrialViewModel : TabItemViewModel<VesselPreviewViewModel>
    {
        private VesselPreviewViewModel _parameter;
        private MainGeneratorCollectionViewModel _mainGeneratorTrialList;

        #region Properties

        public MainGeneratorCollectionViewModel MainGeneratorTrialList
        {
            get => _mainGeneratorTrialList;
            set => Set(() => MainGeneratorTrialList, ref _mainGeneratorTrialList, value);
        }

        #endregion

        #region Constructor
        public MainGeneratorTrialViewModel(INavigationContext context)
            : base(context, "TRIALS", false)
        {

        }

        public override void Refresh(VesselPreviewViewModel parameter)
        {
            _parameter = parameter;
            // Every refresh builds a new collection, which loads its trials from the constructor;
            // the previous instance is replaced without being cleaned up here.
            MainGeneratorTrialList = new MainGeneratorCollectionViewModel(NavigationContext, parameter);
        }
        #endregion

        public override void Cleanup()
        {
            if (MainGeneratorTrialList != null)
            {
                // Cleans the collection's items and registrations before dropping it, so its
                // messenger subscription ends with the tab.
                MainGeneratorTrialList.CleanupItems();
                MainGeneratorTrialList.Clear();
                MainGeneratorTrialList.Cleanup();
                MainGeneratorTrialList = null;
            }
            base.Cleanup();
        }
    }
}
