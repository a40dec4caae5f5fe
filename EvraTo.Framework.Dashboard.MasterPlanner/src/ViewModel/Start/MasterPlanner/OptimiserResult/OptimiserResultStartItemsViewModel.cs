/*
 * Lists optimiser run details in a side list, filtered by request status and by a look-back window
 * in days. On the first Refresh it loads the status lookups (all ticked) and the day options.
 * While it does so, _isInitialLoad stops the setters and the selection handler from starting
 * refreshes of their own. GetItems clears that flag after its fetch, so from then on ticking a
 * status through RequestStatusIdSelectionCommand or picking a day option calls Refresh again.
 * Initialise must run before any selection is handled, because it creates SelectedStatusIdList.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Module.ViewModelBase;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using static EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Data.Enumerations;


namespace EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Start.MasterPlanner.OptimiserResult
{
    public class OptimiserResultStartItemsViewModel : SideListViewModel<OptimiserRunDetailViewModel>
    {
        #region Contructor(s)

        public OptimiserResultStartItemsViewModel(INavigationContext navigationContext)
            : base(navigationContext, "Optimiser Result")
        {

        }

        /// <summary>
        /// Parameterless constructor that uses a design-time navigation context; in design mode it
        /// fills the day options so the designer has something to show.
        /// </summary>
        public OptimiserResultStartItemsViewModel()
            : this(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                GetPreviousRunsDays();
            }
        }

        #endregion

        #region Variable(s)

        private OptimiserRequestListFilter _requestFilter;
        /// <summary>
        /// True from Initialise until GetItems finishes its first fetch; while set, filter changes
        /// do not call Refresh.
        /// </summary>
        private bool _isInitialLoad;
        private SpecialisedObservableCollection<LookupViewModel> _requestStatusIdList;
        private List<string> _selectedStatusIdList;
        private List<Lookup> _previousRunsDaysList;
        private Lookup _previousRunsSelectedDays;

        #region commands

        private RelayCommand _requestStatusIdSelectionCommand;

        #endregion

        #endregion

        #region Properties

        public SpecialisedObservableCollection<LookupViewModel> RequestStatusIdList
        {
            get { return _requestStatusIdList; }
            set { Set(() => RequestStatusIdList, ref _requestStatusIdList, value); }
        }

        public List<string> SelectedStatusIdList
        {
            get { return _selectedStatusIdList; }
            set { Set(() => SelectedStatusIdList, ref _selectedStatusIdList, value); }
        }

        public List<Lookup> PreviousRunsDaysList
        {
            get { return _previousRunsDaysList; }
            set { Set(() => PreviousRunsDaysList, ref _previousRunsDaysList, value); }
        }

        /// <summary>
        /// Picking a day option refreshes the list only after the initial load, so the default pick
        /// made by GetPreviousRunsDays does not start a second load.
        /// </summary>
        public Lookup PreviousRunsSelectedDays
        {
            get { return _previousRunsSelectedDays; }
            set
            {
                Set(() => PreviousRunsSelectedDays, ref _previousRunsSelectedDays, value);

                if (value != null && !_isInitialLoad)
                    Refresh();
            }
        }
        #region commands

        public RelayCommand RequestStatusIdSelectionCommand
        {
            get { return _requestStatusIdSelectionCommand ?? (_requestStatusIdSelectionCommand = new RelayCommand(SetNumberOfRequestStatusIdSelected)); }
        }

        #endregion

        #endregion

        #region Method(s)

        #region Action Method(s)

        /// <summary>
        /// Sets up the state that the later steps need: SelectedStatusIdList must exist before
        /// SetNumberOfRequestStatusIdSelected clears and refills it.
        /// </summary>
        public override void Initialise()
        {
            SelectedStatusIdList = new List<string>();
            _isInitialLoad = true;
        }

        /// <summary>
        /// On the first call only, the status lookups are awaited before the day options are built
        /// and base.Refresh runs, so the filter is complete when items are requested.
        /// </summary>
        public async override void Refresh(object parameter)
        {
            if (_isInitialLoad)
            {
                // Releases the current token and creates a new one, so the status request can be
                // cancelled through the view model's current token.
                ReleaseCurrentCancelationToken();

                var token = CreateCurrentCancelationToken();
                await GetRequestStatusId(token);

                GetPreviousRunsDays();
            }

            base.Refresh(parameter);
        }

        protected override void OnSelectedItemChanged()
        {
            base.OnSelectedItemChanged();
        }

        #endregion

        #region Request Method(s)

        protected override async Task<ScrollResult<List<OptimiserRunDetailViewModel>>> GetItems(PagedRequest request, object parameter, CancellationToken token)
        {
            var runDetailData = new PagedResponse<List<OptimiserRunDetailViewModel>>();

            var data = new PagedResponse<List<OptimiserRunDetail>>();

            var requestFilter = new OptimiserRequestListFilter();

            // An empty selection leaves RequestStatusIds unset on the filter rather than sending
            // an empty list.
            if (SelectedStatusIdList != null && SelectedStatusIdList.Any())
            {
                requestFilter.RequestStatusIds = SelectedStatusIdList;
            }

            if (PreviousRunsSelectedDays != null)
            {
                // The day identifier must parse as an integer; the value comes from LastRunsDays
                // keys through EnumsHelper.GetKeyValue.
                requestFilter.NoOfDays = int.Parse(PreviousRunsSelectedDays.Identifier);
            }

            AddIsBusy();

            try
            {
                // If the request is cancelled, data keeps the empty PagedResponse created above,
                // and the method falls through to the empty result unless that response already
                // holds items.
                data = await VMService.DataService.CrewingDataserviceAPI.GetOptimiserRunDetail(new CorePagedRequest<OptimiserRequestListFilter>(request, requestFilter), token);

            }
            catch (OperationCanceledException)
            {

            }


            RemoveIsBusy();

            // Cleared here, after the first fetch, so later filter changes trigger Refresh.
            _isInitialLoad = false;

            // All returned runs are reported as a single page; for example, 12 runs give
            // TotalPages 1, TotalRecords 12 and PageSize 1, and PageNumber stays at the new
            // response's default.
            if (data != null && data.Result != null && data.Result.Any())
            {
                runDetailData.TotalPages = 1;
                runDetailData.TotalRecords = data.Result.Count();
                runDetailData.PageSize = 1;

                var items = data.Result.Select(x => new OptimiserRunDetailViewModel(x, NavigationContext)).ToList();

                // The first run becomes the selected item on each load, so the detail pane shows
                // it without a click.
                SelectedItem = items.FirstOrDefault();

                return new ScrollResult<List<OptimiserRunDetailViewModel>>(items, runDetailData.TotalPages, runDetailData.TotalRecords, runDetailData.PageSize, runDetailData.PageNumber);
            }

            return ScrollResult<List<OptimiserRunDetailViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Loads the status lookups and ticks every one, so the first query covers all statuses.
        /// </summary>
        private async Task GetRequestStatusId(CancellationToken token)
        {
            var statusIdTemp = new List<Lookup>();
            // The collection is replaced before the fetch, so a cancelled or empty fetch leaves an
            // empty status list.
            RequestStatusIdList = new SpecialisedObservableCollection<LookupViewModel>();

            AddIsBusy();

            try
            {
                statusIdTemp = await VMService.DataService.CrewingDataserviceAPI.GetOptimiserRequestStatus(token);
            }
            catch (OperationCanceledException)
            {

            }

            RemoveIsBusy();

            if (statusIdTemp != null && statusIdTemp.Any())
            {
                RequestStatusIdList.AddRange(statusIdTemp.Select(x => new LookupViewModel(x, NavigationContext, false)).ToList());
                RequestStatusIdList.ToList().ForEach(x => x.IsSelected = true);
            }

            // Syncs SelectedStatusIdList and the count with the ticks; during the initial load
            // this does not refresh.
            SetNumberOfRequestStatusIdSelected();
        }

        #endregion


        #region commands method

        /// <summary>
        /// Rebuilds the selected identifiers from the IsSelected flags. For example, 5 statuses
        /// with 3 ticked give SelectedItemCount 3, and SelectedStatusIdList holds those 3
        /// identifiers.
        /// </summary>
        private void SetNumberOfRequestStatusIdSelected()
        {
            if (RequestStatusIdList != null)
            {
                RequestStatusIdList.SelectedItemCount = 0;
                SelectedStatusIdList.Clear();
                SelectedStatusIdList.AddRange(RequestStatusIdList.Where(x => x.IsSelected).Select(x => x.Identifier));

                RequestStatusIdList.SelectedItemCount = RequestStatusIdList.Where(x => x.IsSelected).Count();

                if(!_isInitialLoad)
                    Refresh();
            }
        }

        #endregion

        /// <summary>
        /// Builds the four day options in LastRunsDays order and selects the first one. An existing
        /// list is cleared in place and reused; otherwise a new list is assigned through the
        /// property.
        /// </summary>
        private void GetPreviousRunsDays()
        {
            if (PreviousRunsDaysList != null && PreviousRunsDaysList.Any())
            {
                PreviousRunsDaysList.Clear();
            }
            else
            {
                PreviousRunsDaysList = new List<Lookup>();
            }

            PreviousRunsDaysList.Add(new Lookup() { Identifier = EnumsHelper.GetKeyValue(LastRunsDays.Last7days), Description = EnumsHelper.GetDescription(LastRunsDays.Last7days) });
            PreviousRunsDaysList.Add(new Lookup() { Identifier = EnumsHelper.GetKeyValue(LastRunsDays.Last30days), Description = EnumsHelper.GetDescription(LastRunsDays.Last30days) });
            PreviousRunsDaysList.Add(new Lookup() { Identifier = EnumsHelper.GetKeyValue(LastRunsDays.Last60days), Description = EnumsHelper.GetDescription(LastRunsDays.Last60days) });
            PreviousRunsDaysList.Add(new Lookup() { Identifier = EnumsHelper.GetKeyValue(LastRunsDays.Last90days), Description = EnumsHelper.GetDescription(LastRunsDays.Last90days) });

            PreviousRunsSelectedDays = PreviousRunsDaysList.FirstOrDefault();
        }


        #endregion

        #region Cleanup Method(s)

        /// <summary>
        /// Cleans up the status lookups and drops the lists, the day option and the command before
        /// base.Cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_requestFilter != null)
            {
                _requestFilter = null;
            }

            if (_requestStatusIdList != null)
            {
                _requestStatusIdList.CleanupItems();
                _requestStatusIdList.Cleanup();
                _requestStatusIdList.Clear();
                _requestStatusIdList = null;
            }

            if (_selectedStatusIdList != null)
            {
                _selectedStatusIdList.Clear();
                _selectedStatusIdList = null;
            }

            if (_previousRunsDaysList != null)
            {
                _previousRunsDaysList.Clear();
                _previousRunsDaysList = null;
            }

            if (_previousRunsSelectedDays != null)
            {
                _previousRunsSelectedDays = null;
            }

            _requestStatusIdSelectionCommand = null;

            base.Cleanup();
        }

        #endregion

    }
}
