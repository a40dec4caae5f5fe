/*
 * Backs a view with two rank collections that point at each other through their RankList
 * properties. Refresh, and the design-time setup that repeats its steps, sets the total count to
 * 20, links the pair and loads only RankCollection. The save command only closes the view and is
 * always enabled. Cleanup releases both collections before the base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.Data;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.AppraisalMaintainer
{
    public class MapRankNavigationViewModel : BaseNavigationViewModel
    {
        #region Fields
        private MapRankCollectionViewModel _rankCollection;
        private MapRankCollectionViewModel _mappedRankCollection;
        /// <summary>
        /// Set to 20 in both Refresh and GetDesignTimeData.
        /// </summary>
        private int _totalRankCount;
        private RelayCommand _saveCommand;
        #endregion Fields

        #region Properties
        public MapRankCollectionViewModel RankCollection
        {
            get { return _rankCollection; }
            set { Set(() => RankCollection, ref _rankCollection, value); }
        }

        public MapRankCollectionViewModel MappedRankCollection
        {
            get { return _mappedRankCollection; }
            set { Set(() => MappedRankCollection, ref _mappedRankCollection, value); }
        }

        public int TotalRankCount
        {
            get { return _totalRankCount; }
            set { Set(() => TotalRankCount, ref _totalRankCount, value); }
        }

        public RelayCommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }
        #endregion Properties

        #region Constructors
        public MapRankNavigationViewModel() 
            : base("Map Rank", "Map Rank", null)
        {
            if (IsInDesignMode)
            {
                GetDesignTimeData();
            }
        }
        #endregion Constructors

        #region Commmands & Command Methods
        protected override void Refresh(object parameter)
        {
            // The parameter is ignored, and both collections are rebuilt on every refresh.
            TotalRankCount = 20;

            RankCollection = new MapRankCollectionViewModel(NavigationContext);
            MappedRankCollection = new MapRankCollectionViewModel(NavigationContext);

            // The cross-links are set before RankCollection.Refresh runs, so each collection's
            // counterpart is already assigned when loading starts.
            RankCollection.RankList = MappedRankCollection;
            MappedRankCollection.RankList = RankCollection;

            // Only RankCollection is loaded here; MappedRankCollection gets no Refresh call.
            RankCollection.Refresh();
        }

        private void Save()
        {
            // Saving only closes the view through CloseAfterSave, with no data written in this
            // method.
            CloseAfterSave();
        }

        private bool CanSave()
        {
            // Always true, so the save command is always enabled.
            return true;
        }
        #endregion Commmands & Command Methods

        #region Methods
        /// <summary>
        /// Runs the same steps as Refresh, called from the constructor in design mode.
        /// </summary>
        private void GetDesignTimeData()
        {
            TotalRankCount = 20;

            RankCollection = new MapRankCollectionViewModel(NavigationContext);
            MappedRankCollection = new MapRankCollectionViewModel(NavigationContext);

            RankCollection.RankList = MappedRankCollection;
            MappedRankCollection.RankList = RankCollection;

            RankCollection.Refresh();
        }

        public override void Cleanup()
        {
            // Each collection is cleaned up and then set to null through its property, which goes
            // through Set like any other assignment.
            if(RankCollection != null)
            {
                RankCollection.Cleanup();
                RankCollection = null;
            }

            if(MappedRankCollection != null)
            {
                MappedRankCollection.Cleanup();
                MappedRankCollection = null;
            }

            base.Cleanup();
        }
        #endregion Methods
    }
}
