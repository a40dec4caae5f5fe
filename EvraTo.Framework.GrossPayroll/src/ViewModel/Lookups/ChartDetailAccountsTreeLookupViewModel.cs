/*
 * Shows one chart header's accounts as a tree and returns the chosen account through a callback.
 * Refresh reads the chart header id and callback from a parameter dictionary, loads the whole
 * account list once, and nests each account under the account whose AccountId matches its
 * ParentIdentifier, starting from level-0 accounts. Selecting a node fetches its children by
 * ParentId and appends them, or marks the node not expandable when none come back. The Select
 * command needs exactly one selected node and only hands on an account that is neither root level
 * nor summary, then closes the view.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Lookups
{
    [DefaultViewModel]
    public class ChartDetailAccountsTreeLookupViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Set from the parameter dictionary; stays null when that entry is not an
        /// Action&lt;object&gt;, in which case OnSelected closes without reporting a choice.
        /// </summary>
        private Action<object> _advancedLookupSelectionChanged;
        /// <summary>
        /// Holds only the root nodes; deeper levels hang off each node's Children.
        /// </summary>
        private SpecialisedObservableCollection<ITreeNode<ChartDetailAccountResponseViewModel>> _chartDetailAccountList;
        private string _chartHeaderId;
        /// <summary>
        /// Children fetched for the most recently selected node; discarded at the start of every
        /// fetch.
        /// </summary>
        private List<ChartDetailAccountResponseViewModel> _postingAccounts;
        private RelayCommand _selectCommand;
        #endregion

        #region Properties
        public SpecialisedObservableCollection<ITreeNode<ChartDetailAccountResponseViewModel>> ChartDetailAccountList
        {
            get
            {
                return _chartDetailAccountList;
            }
            set
            {
                Set(() => ChartDetailAccountList, ref _chartDetailAccountList, value);
            }
        }

        public RelayCommand SelectCommand
        {
            get
            {
                // Created on first read, so RaiseCommandChanges has nothing to notify until the
                // view binds it.
                return _selectCommand ?? (_selectCommand = new RelayCommand(OnSelected, CanSelect));
            }
        }

        #endregion

        #region Constructors
        public ChartDetailAccountsTreeLookupViewModel()
            : base("Account Lookup View", "Account Lookup View")
        {
        }

        #endregion

        #region Overridden Methods
        /// <summary>
        /// Only a Dictionary parameter starts a load, and it must hold both "Identifier" and
        /// "SelectedItemChanged" keys or the indexer throws KeyNotFoundException; base.Refresh runs
        /// only after the load finishes.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                var param = parameter as Dictionary<string, object>;
                _chartHeaderId = (string)param["Identifier"];
                _advancedLookupSelectionChanged = param["SelectedItemChanged"] as Action<object>;
                await GetChartDetailAccountList();
            }
            base.Refresh(parameter);
        }

        #endregion

        #region Methods

        private async Task GetChartDetailAccountList()
        {
            if (!string.IsNullOrWhiteSpace(_chartHeaderId))
            {
                // Releases the current token so this call runs under a fresh one from
                // GetCurrentCancellationToken.
                ReleaseCurrentCancelationToken();
                List<ChartDetailAccountResponse> result = null;
                var request = new ChartDetailAccountRequest { ChartHeaderId = _chartHeaderId };
                AddIsBusy();
                try
                {
                    result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetChartDetailAccountList(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                if (result != null && result.Any())
                {
                    // Every account in this full load is flagged as a summary account, so none of
                    // these nodes passes OnSelected until a selection fetch replaces it with
                    // posting children.
                    var resultViewModel = result.Select(x => new ChartDetailAccountResponseViewModel(x, this.NavigationContext, false) { IsSummaryAccount = true }).ToList();
                    // Selection changes in the new collection re-evaluate the Select command.
                    ChartDetailAccountList = new SpecialisedObservableCollection<ITreeNode<ChartDetailAccountResponseViewModel>>(resultViewModel.Where(account => account.Level == 0).Select(x => new ChartDetailAccountsTreeNode(x, GetSummaryAccounts(x, resultViewModel), OnTreeSelectedItemChanged, x.IsSummaryAccount)).ToList());
                    ChartDetailAccountList.OnSelectedItemsChanged = RaiseCommandChanges;

                    // When a root has AccountId "5", that root is expanded, then at each level the
                    // first child whose AccountId is not "#" is expanded, until a node has no such
                    // child.
                    if (ChartDetailAccountList.Any(x => x.Node.AccountId == "5"))
                    {
                        var exapandedNodeTravel = ChartDetailAccountList.Where(x => x.Node.AccountId == "5").FirstOrDefault();

                        while (exapandedNodeTravel != null)
                        {
                            exapandedNodeTravel.IsNodeExpandedViewModel = true;
                            exapandedNodeTravel = exapandedNodeTravel.Children.Where(x => x.Node.AccountId != "#").FirstOrDefault();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the subtree recursively; each call scans the whole list for children, so the work
        /// grows with the square of the account count.
        /// </summary>
        private ObservableCollection<ChartDetailAccountsTreeNode> GetSummaryAccounts(ChartDetailAccountResponseViewModel parentEntity, List<ChartDetailAccountResponseViewModel> dataSource)
        {
            return new ObservableCollection<ChartDetailAccountsTreeNode>(dataSource.Where(account => account.ParentIdentifier == parentEntity.AccountId)
            .Select(x => new ChartDetailAccountsTreeNode(x, GetSummaryAccounts(x, dataSource), OnTreeSelectedItemChanged, x.IsSummaryAccount) { IsNodeExpandable = x.IsSummaryAccount }).ToArray());
        }
        /// <summary>
        /// Fetched children are appended to the node each time it is selected; they get no
        /// callback, so selecting one triggers no further fetch, and they start expanded.
        /// </summary>
        private async void OnTreeSelectedItemChanged(object parameter)
        {
            ChartDetailAccountsTreeNode selectedNode = parameter as ChartDetailAccountsTreeNode;
            if (selectedNode != null)
            {
                await GetPostingAccounts(selectedNode.Node.AccountId);
                List<ChartDetailAccountsTreeNode> postingAccountsNode = null;
                if (_postingAccounts != null && _postingAccounts.Any())
                    postingAccountsNode = _postingAccounts.Select(x => new ChartDetailAccountsTreeNode(x, new ObservableCollection<ChartDetailAccountsTreeNode>(), null, x.IsSummaryAccount)
                    { IsNodeExpandedViewModel = true }).ToList();
                if (postingAccountsNode != null && postingAccountsNode.Any())
                {
                    postingAccountsNode.ForEach(x => selectedNode.Children.Add(x));
                }
                else
                {
                    // Also reached when the fetch was cancelled or skipped, because
                    // _postingAccounts is then null.
                    selectedNode.IsNodeExpandable = false;
                }
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// The previous list is dropped first, so a skipped or cancelled fetch leaves null rather
        /// than another node's children.
        /// </summary>
        private async Task GetPostingAccounts(string account)
        {
            if (_postingAccounts != null)
            {
                _postingAccounts.Clear();
                _postingAccounts = null;
            }
            if (!string.IsNullOrWhiteSpace(_chartHeaderId) && !string.IsNullOrWhiteSpace(account))
            {
                ReleaseCurrentCancelationToken();
                List<ChartDetailAccountResponse> postingAccounts = null;
                var request = new ChartDetailAccountRequest { ChartHeaderId = _chartHeaderId, ParentId = account };
                AddIsBusy();
                try
                {
                    postingAccounts = await VMService.DataService.GrossPayrollServiceCoreAPI.GetChartDetailAccountList(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                if (postingAccounts != null)
                {
                    // Unlike the full load, these are not forced to summary, so leaf accounts can
                    // be chosen.
                    this._postingAccounts = postingAccounts.Select(x => new ChartDetailAccountResponseViewModel(x, this.NavigationContext, false)).ToList();
                }
            }
            RaiseCommandChanges();
        }

        private bool CanSelect()
        {
            // Zero or several selected nodes disable Select.
            return ChartDetailAccountList != null && ChartDetailAccountList.SelectedItemCount == 1;
        }

        private void OnSelected()
        {
            // Root and summary accounts are refused with an alert and the view stays open; only a
            // leaf account reaches the callback.
            var selectedAccount = ChartDetailAccountList.SelectedItems.FirstOrDefault().Node;
            if (selectedAccount.Level == 0)
            {
                VMService.DialogService.Alert("Root level account cannot be selected.");
            }
            else if (selectedAccount.IsSummaryAccount)
            {
                VMService.DialogService.Alert("Summary account cannot be selected.");
            }
            else
            {
                if (_advancedLookupSelectionChanged != null)
                {
                    _advancedLookupSelectionChanged(selectedAccount);
                }
                RaiseCommandChanges();
                Close();
            }
        }

        /// <summary>
        /// Refreshes the Select command before the base notifications.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_selectCommand != null)
            {
                _selectCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Drops the tree, fetched children and the opener's callback so none are held after close;
        /// a later read of SelectCommand creates a new command.
        /// </summary>
        public override void Cleanup()
        {
            if (_chartDetailAccountList != null)
            {
                _chartDetailAccountList.Cleanup();
                _chartDetailAccountList = null;
            }
            if (_postingAccounts != null)
            {
                _postingAccounts.Clear();
                _postingAccounts = null;
            }
            _advancedLookupSelectionChanged = null;
            _selectCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
