/*
 * A tab that lists a vessel's regime history. Initialise creates an empty collection, and Refresh
 * takes a vessel id string and starts an asynchronous load that appends the returned regimes to
 * that collection. Selecting the tab first calls the host-supplied callback, then runs the base
 * handling. Cleanup releases the collection's items and the current selection.
 */
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic; 
using System.Linq;
using System.Threading.Tasks;
  
namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{ 
    public class RegimeLogsViewModel : TabItemViewModel
    {
        #region Fields

        /// <summary>
        /// Host callback passed to the runtime constructor and invoked from OnSelected. The
        /// design-time constructor leaves it null.
        /// </summary>
        private Action<Boolean, String> _selectedTab;

        private SpecialisedObservableCollection<RegimeDetail> _regimeHistoryList;
        public SpecialisedObservableCollection<RegimeDetail> RegimeHistoryList
        {
            get { return _regimeHistoryList; }
            set { Set(() => RegimeHistoryList, ref _regimeHistoryList, value); }
        }


        private RegimeDetail _selectedRegime;
        public RegimeDetail SelectedRegime
        {
            get { return _selectedRegime; }
            set { Set(() => SelectedRegime, ref _selectedRegime, value); }
        }

        #endregion

        #region Constructor

        public RegimeLogsViewModel(INavigationContext navigationContext, Action<Boolean, String> SelectedTab) : base(navigationContext, "REGIME LOGS", true, false)
        {            
            _selectedTab = SelectedTab;
           
        }

        /// <summary>
        /// Designer-only constructor; sample rows are loaded only when IsInDesignMode is true.
        /// </summary>
        public RegimeLogsViewModel()
            : base(NavigationContext.DesignContext(), "REGIME LOGS", false)
        {
            if (IsInDesignMode)
                LoadDummyData();
        }
        

        private void LoadDummyData()
        {
            var model = new SpecialisedObservableCollection<RegimeDetail>();

            model.Add(new RegimeDetail { RegimeName = "ILO REST", Comment = "Test", RegimeStartDate = new DateTime(2017, 1, 18), IsRegimeExtended = false, RegimeId = "GS000041", RegimeEndDate = new DateTime(2017, 12, 18) });
            model.Add(new RegimeDetail { RegimeName = "ILO Work", RegimeStartDate = new DateTime(2017, 2, 18), IsRegimeExtended = false , RegimeId = "GS000042", RegimeEndDate = new DateTime(2017, 12, 18) });
            model.Add(new RegimeDetail { RegimeName = "ILO STCW", RegimeStartDate = new DateTime(2017, 3, 18), IsRegimeExtended = false , RegimeId = "GS0000423", RegimeEndDate = new DateTime(2017, 12, 18) });
            
            RegimeHistoryList = model;
        }


        /// <summary>
        /// The busy count is raised first, then any earlier token is released, so a repeated
        /// Refresh gets its own token. RemoveIsBusy in the finally block balances the count even if
        /// the call throws.
        /// </summary>
        private async Task GetRegimeLogs(string vesselId)
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            List<RegimeDetail> data = null;
            try
            {
                data = await VMService.DataService.VesselServiceCoreAPI.GetVesselRegimeLog(vesselId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // A cancelled, null or empty result leaves the list untouched. Otherwise rows are
            // appended rather than replacing the list, so the collection made by Initialise must
            // already exist.
            if (data != null && data.Any())
                RegimeHistoryList.AddRange(data);

        }
        #endregion


        #region Methods

        protected override void OnSelected()
        {
            // Passes false and "Close" to the host before the base selection logic runs; what
            // these arguments mean is decided by the host.
            _selectedTab.Invoke(false, "Close");
            base.OnSelected();
        }
        public override void Initialise()
        {
            // Must run before a Refresh result arrives, because GetRegimeLogs adds to this
            // collection without creating it.
            RegimeHistoryList = new SpecialisedObservableCollection<RegimeDetail>(); 
        }

        public override void Refresh(object parameter)
        {
            var vesselId = parameter as String;
            // A non-string parameter gives a null vessel id, which is passed on unchanged. The
            // task is discarded, so Refresh returns before the load finishes.
            _ = GetRegimeLogs(vesselId);
        }

        #region Cleanup Methods

        public override void Cleanup()
        {
            // Items are cleaned up first, then the collection itself, and finally it is emptied.
            // Writing the fields directly bypasses Set, so no change notifications are raised.
            if (_regimeHistoryList != null)
            {
                _regimeHistoryList.CleanupItems();
                _regimeHistoryList.Cleanup();
                _regimeHistoryList.Clear();
                _regimeHistoryList = null;
            }
            if (_selectedRegime != null)
            { 
                _selectedRegime = null;
            }
            base.Cleanup();
        }

        #endregion

        #endregion


    }
}
