/*
 * Pages crew ranks from the crewing data service into a scrolling list that is paired with a
 * second list through RanksToRemoveList. Ranks move between the two lists by the add and remove
 * commands or by drag and drop. Every move runs through AddRanks on the receiving list: it copies
 * the rank view models in, removes the originals from the paired list, calls the owner's update
 * callback and refreshes command states. When IsForComplliance is set, the first page is prefixed
 * with two pseudo ranks. The commands use RanksToRemoveList without a null check, so it has to be
 * assigned before they run.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Crew
{
    public partial class CrewRankScrollCollectionViewModel :
        BaseScrollCollection<SearchCrewRankResponseViewModel>,
        IDropTarget
    {
        #region Properties
        /// <summary>
        /// Callback supplied by the owner and invoked at the end of every AddRanks; it may be null.
        /// </summary>
        private readonly System.Action _updateRankList;
        /// <summary>
        /// Filter sent with every page request; it is public, so later pages use whatever request
        /// is current.
        /// </summary>
        public SearchCrewRankRequest SearchRequest;
        /// <summary>
        /// The paired list: ranks added here are taken out of it, and this list's commands move
        /// selected ranks into it.
        /// </summary>
        private CrewRankScrollCollectionViewModel _ranksToRemoveList;
        private bool _isForComplliance;
        #endregion

        #region Commands
        private RelayCommand<IEnumerable> _addRankCommand;
        private RelayCommand<IEnumerable> _removeRankCommand;

        /// <summary>
        /// Gets the add rank command.
        /// </summary>
        public RelayCommand<IEnumerable> AddRankCommand => _addRankCommand ?? (_addRankCommand = new RelayCommand<IEnumerable>(AddToSelectedRank,
                                                           CanAddSelectedRank));

        /// <summary>
        /// Gets the remove rank command.
        /// </summary>
        public RelayCommand<IEnumerable> RemoveRankCommand => _removeRankCommand ?? (_removeRankCommand = new RelayCommand<IEnumerable>(RemoveFromSelectedRank,
                                                              CanRemoveSelectedRank));
        #endregion

        #region Constructors
        public CrewRankScrollCollectionViewModel(INavigationContext navigationContext, SearchCrewRankRequest searchRequest, System.Action updateRankList)
            : base(navigationContext, false)
        {
            SearchRequest = searchRequest;
            _updateRankList = updateRankList;
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Gets the items async.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="token">The token.</param>
        /// <returns>Task&lt;ScrollResult&lt;List&lt;SearchCrewRankResponseViewModel&gt;&gt;&gt;.</returns>
        protected override async Task<ScrollResult<List<SearchCrewRankResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // Stays null when the request is cancelled, which falls through to the empty result
            // below.
            PagedResponse<List<SearchCrewRankResponse>> result = null;
            // Busy state covers only the service call. A cancellation is swallowed so that the
            // busy count is still lowered.
            AddIsBusy();
            try
            {
                result = await VMService.DataService.CrewingDataserviceAPI.SearchCrewRankPaged(new EvraTo.Framework.Common.Model.Common.CorePagedRequest<SearchCrewRankRequest>(request, SearchRequest), token);
            }
            catch (OperationCanceledException)
            {
            }
            RemoveIsBusy();

            if (result?.Result != null && result.Result.Any())
            {
                List<SearchCrewRankResponseViewModel> allRankList = new List<SearchCrewRankResponseViewModel>();

                // An empty Items means the first page is loading, so the All Ranks and Any Rank
                // entries are inserted once at the top rather than on every page.
                if(IsForComplliance && (Items == null || !Items.Any()))
                {
                    // These pseudo ranks use the same text for id, description and short code, and
                    // they are built here rather than returned by the search.
                    SearchCrewRankResponse allRank = new SearchCrewRankResponse { RankId = "All Ranks", RankDescription = "All Ranks", RankShortCode = "All Ranks" };
                    allRankList.Add(new SearchCrewRankResponseViewModel(allRank, NavigationContext, SelectionActionChange));

                    SearchCrewRankResponse anyRank = new SearchCrewRankResponse { RankId = "Any Rank", RankDescription = "Any Rank", RankShortCode = "Any Rank" };
                    allRankList.Add(new SearchCrewRankResponseViewModel(anyRank, NavigationContext, SelectionActionChange));
                }

                // Each item gets SelectionActionChange as its callback, tying row selection to
                // this list's command states.
                allRankList.AddRange(result.Result.Select(x => new SearchCrewRankResponseViewModel(x, NavigationContext, SelectionActionChange)));

                // The paging figures are copied from the server response.
                return new ScrollResult<List<SearchCrewRankResponseViewModel>>(allRankList, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }
            return ScrollResult<List<SearchCrewRankResponseViewModel>>.EmptyResult();
        }
        #endregion

        #region IDropTarget
        /// <summary>
        /// Dropping is allowed only while the paired list has a selected rank; the drag payload
        /// itself is not inspected.
        /// </summary>
        public bool CanDrop(IEnumerable<IDragData> data)
        {
            return RanksToRemoveList != null && RanksToRemoveList.Where(x => x.IsSelected).Any();
        }

        /// <summary>
        /// The dropped ranks join this list and leave the paired one.
        /// </summary>
        public void Drop(IEnumerable<IDragData> data)
        {
            // The payload is passed on as is, and AddRanks keeps only entries that are
            // SearchCrewRankResponseViewModel instances.
            AddRanks(data);
            RaiseCommandChanges();
        }

        public void AddRanks(IEnumerable selectedRank)
        {
            // Materialised before the adds so the same originals can be removed from the paired
            // list afterwards.
            List<SearchCrewRankResponseViewModel> itemRlist = selectedRank.OfType<SearchCrewRankResponseViewModel>().ToList();
            // The new view models wrap the same Entity but are bound to this list's
            // SelectionActionChange, so selecting a copy refreshes this list's commands rather
            // than those of the list it came from.
            AddRange(selectedRank.OfType<SearchCrewRankResponseViewModel>().Where(x => x != null).Select(x => new SearchCrewRankResponseViewModel(x.Entity, NavigationContext, SelectionActionChange)));
            if (RanksToRemoveList != null)
            {
                // Removing the originals completes the move, and the paired list then re-evaluates
                // its commands because its items changed.
                RanksToRemoveList.RemoveRange(itemRlist);
                RanksToRemoveList.SelectionActionChange();
            }
            if (_updateRankList != null)
            {
                _updateRankList();
            }
            SelectionActionChange();
        }

        private void RemoveFromSelectedRank(IEnumerable selectedItems)
        {
            List<SearchCrewRankResponseViewModel> selectedRanks = selectedItems.OfType<SearchCrewRankResponseViewModel>().ToList();
            // The paired list's AddRanks copies the selected ranks into itself and removes them
            // from this list.
            RanksToRemoveList.AddRanks(selectedItems);
            RaiseCommandChanges();
        }

        private bool CanRemoveSelectedRank(IEnumerable selectedRank)
        {
            // Both commands are enabled by a selected item in this list's own Items, not by the
            // command argument.
            return Items != null && Items.Where(x => x.IsSelected).Any();
        }

        private void AddToSelectedRank(IEnumerable selectedRank)
        {
            List<SearchCrewRankResponseViewModel> selectedRanks = selectedRank.OfType<SearchCrewRankResponseViewModel>().ToList();
            if (selectedRanks != null && selectedRanks.Any())
            {
                // Repeats the CanExecute condition for the case where the method is invoked
                // without it.
                if (CanAddSelectedRank(selectedRanks))
                {
                    RanksToRemoveList.AddRanks(selectedRank);
                }
            }

            RaiseCommandChanges();
        }

        private bool CanAddSelectedRank(IEnumerable rank)
        {
            return Items != null && Items.Where(x => x.IsSelected).Any();
        }

        private void RaiseCommandChanges()
        {
            // Reading the command properties creates the commands if needed, unlike
            // SelectionActionChange, which uses the fields and skips commands not yet created.
            if (AddRankCommand != null)
            {
                AddRankCommand.RaiseCanExecuteChanged();
            }

            if (RemoveRankCommand != null)
            {
                RemoveRankCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion

        #region Cleanup
        /// <summary>
        /// Drops the references to the request, the paired list and the commands; the paired list
        /// itself is not cleaned up here.
        /// </summary>
        public override void Cleanup()
        {
            if (SearchRequest != null)
            {
                SearchRequest = null;
            }

            if (_ranksToRemoveList != null)
            {
                _ranksToRemoveList = null;
            }
            _addRankCommand = null;
            _removeRankCommand = null;
            base.Cleanup();
        }
        #endregion



        /// <summary>
        /// Setting this only stores the reference and notifies; nothing here sets the reverse link
        /// on the other list.
        /// </summary>
        public CrewRankScrollCollectionViewModel RanksToRemoveList
        {
            get { return _ranksToRemoveList; }
            set
            {
                _ranksToRemoveList = value;
                RaisePropertyChanged(() => RanksToRemoveList);
            }
        }

        /// <summary>
        /// Read by GetItems only while the list is empty, so changing it later leaves already
        /// loaded items as they are.
        /// </summary>
        public bool IsForComplliance
        {
            get { return _isForComplliance; }
            set
            {
                _isForComplliance = value;
                RaisePropertyChanged(() => IsForComplliance);
            }
        }

        /// <summary>
        /// A rank was selected or cleared: moving ranks in either direction is re-evaluated.
        /// </summary>
        public void SelectionActionChange()
        {
            _addRankCommand?.RaiseCanExecuteChanged();
            _removeRankCommand?.RaiseCanExecuteChanged();
        }
    }
}
