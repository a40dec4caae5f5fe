/*
 * Builds a side list whose only entry is a "Parent Company" tree node listing the user's parent
 * accounting companies, next to a lookup for picking a parent company directly. Refresh recreates
 * the tree and subscribes to its selection before the base refresh runs. GetItems refills that
 * tree and wraps its root for the list, and after a refresh the first list entry is selected in
 * the tree. A pick in the tree or in the lookup sets SelectedItem and clears the other's
 * selection, so only one source shows a choice. A small filter view model forwards filter changes
 * to a stored action.
 */
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Attributes;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Accounts;

namespace EvraTo.Framework.Common.Module.ViewModel.VesAccComConsolidatedList
{
    [Export(ViewRegionNames.ContextRegionName, typeof(VesAccComConsolidatedTreeStartItemsViewModel))]
    public class VesAccComConsolidatedTreeStartItemsViewModel : SideListViewModel<UserMenuItemViewModel>
    {
        #region Variables

        /// <summary>
        /// Holds the tree roots. Refresh replaces it and GetAccCompanyDetailsAsync refills it with
        /// exactly one "Parent Company" root.
        /// </summary>
        private SpecialisedObservableCollection<UserMenuItem> _consolidatedParentTree;
        private ParentAccountingCompanyLookupControlViewModel _parentVesselLookup;
        private string _geometry;
        private bool _isVesselsOpen;

        #endregion

        #region Properties & Fields
        public SpecialisedObservableCollection<UserMenuItem> ConsolidatedParentTree
        {
            get { return _consolidatedParentTree; }
            set { Set(() => ConsolidatedParentTree, ref _consolidatedParentTree, value); }
        }

        public ParentAccountingCompanyLookupControlViewModel ParentVesselLookup
        {
            get { return _parentVesselLookup; }
            set { Set(() => ParentVesselLookup, ref _parentVesselLookup, value); }
        }

        public string Geometry
        {
            get { return _geometry; }
            set { Set(() => Geometry, ref _geometry, value); }
        }

        public bool IsVesselsOpen
        {
            get { return _isVesselsOpen; }
            set { Set(() => IsVesselsOpen, ref _isVesselsOpen, value); }
        }
        

        #endregion

        #region Constructors
        /// <summary>
        /// The title goes to the base and geometry is only stored in Geometry. The lookup gets
        /// ParentVesselLookup_SelectedItemChanged as its selection callback, and OnRefreshCompleted
        /// is hooked here so Cleanup can unhook it.
        /// </summary>
        public VesAccComConsolidatedTreeStartItemsViewModel( INavigationContext context, string title, string geometry) : base(context, title)
        {
            ParentVesselLookup = new ParentAccountingCompanyLookupControlViewModel(NavigationContext, ParentVesselLookup_SelectedItemChanged);
            Geometry = geometry;
            OnRefreshComplete = OnRefreshCompleted;
        }
        #endregion

        #region RelayCommands

        #endregion

        #region Methods

        #region Protected

        /// <summary>
        /// The paging request is not used. Every parent company is refetched with empty criteria
        /// under the view model's current cancellation token, then each tree root is wrapped as a
        /// list item. Because the fetch leaves a single root, data has one item and every count
        /// passed to ScrollResult is 1.
        /// </summary>
        protected override async Task<ScrollResult<List<UserMenuItemViewModel>>> GetItems(PagedRequest request, object parameter,
            System.Threading.CancellationToken token)
        {

            await GetAccCompanyDetailsAsync(new AccountingCompanySearchRequest()
            {
                AccountingCompanyId = string.Empty,
                VesselName = string.Empty,
            }, GetCurrentCancellationToken());

            // This needs ConsolidatedParentTree to be non-null, which Refresh ensures by creating
            // it before the base refresh.
            var data = ConsolidatedParentTree.Select(x => new UserMenuItemViewModel(x,NavigationContext)).ToList();

            if (data != null && data.Any())
            {
                return new ScrollResult<List<UserMenuItemViewModel>>(data, 1, data.Count, data.Count, 1);
            }
            return ScrollResult<List<UserMenuItemViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Order matters here. The new collection and its selection handler must exist before
        /// base.Refresh, because GetItems fills this tree and OnRefreshCompleted selects into it.
        /// </summary>
        public override void Refresh(object parameter)
        {
            if (ConsolidatedParentTree != null  && ConsolidatedParentTree.Any())
            {
                ConsolidatedParentTree.Clear();
            }
            // A fresh collection is created on each refresh, so the handler attached below is
            // added once per collection.
            ConsolidatedParentTree = new SpecialisedObservableCollection<UserMenuItem>(NavigationContext);

            ConsolidatedParentTree.OnSelectedItemChanged += OnParentSelectedItemChanged;
            IsVesselsOpen = true;
            base.Refresh(parameter);
        }
        #endregion

        #region Public
        /// <summary>
        /// Unhooks the refresh callback and the tree handler, then cleans up and drops the tree and
        /// the lookup before the base cleanup. The backing fields are cleared directly, so no
        /// change notifications are raised.
        /// </summary>
        public override void Cleanup()
        {
            OnRefreshComplete -= OnRefreshCompleted;
            if (_consolidatedParentTree != null)
            {
                _consolidatedParentTree.OnSelectedItemChanged -= OnParentSelectedItemChanged;
                _consolidatedParentTree.Cleanup();
                _consolidatedParentTree = null;
            }
            if (_parentVesselLookup != null)
            {
                _parentVesselLookup.Cleanup();
                _parentVesselLookup = null;
            }
            base.Cleanup();
        }
        #endregion

        #region Private
        /// <summary>
        /// Runs when the lookup selection changes. It builds a list item from the chosen company's
        /// id and display text, then clears the tree's selection. A null item or entity changes
        /// nothing.
        /// </summary>
        private void ParentVesselLookup_SelectedItemChanged(BaseScrollItem<ParentAccountingCompanyLookupWrapper> selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null)
            {
                SelectedItem = new UserMenuItemViewModel(new UserMenuItem()
                {
                    Identifier = selectedItem.Entity.AccountingCompanyId,
                    DisplayText = selectedItem.Entity.Display,
                }, NavigationContext);


                if (ConsolidatedParentTree != null && ConsolidatedParentTree.Any())
                {
                    ConsolidatedParentTree.SelectedItem = null;
                }
            }
        }

        /// <summary>
        /// Clears the tree, asks the finance service for the user's parent accounting companies,
        /// and adds one "Parent Company" root whose children are those companies. If the call is
        /// cancelled, the response stays an empty list and the root is still added with no
        /// children. The busy count is raised before the call and lowered in finally.
        /// </summary>
        private async Task<List<AccountingCompanyPreview>> GetAccCompanyDetailsAsync(AccountingCompanySearchRequest request, System.Threading.CancellationToken token)
        {
            if (ConsolidatedParentTree != null && ConsolidatedParentTree.Any())
            {
                ConsolidatedParentTree.Clear();
            }
            var response = new List<AccountingCompanyPreview>();
            AddIsBusy();
            try
            {
                response = await VMService.DataService.SSFinanceAPI.GetParentAccCompanysForUser(request, token);
            }
            catch (System.OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
           
            var items = new List<UserMenuItem>();
            if (response != null && response.Any())
            {
                foreach (var item in response)
                {
                    var child = new UserMenuItem();
                    child.HasChildren = false;
                    child.Identifier = item.AccountingCompanyId;
                    // The text joins id and vessel name, so id "A1" with vessel "Ship" gives "A1 -
                    // Ship".
                    child.DisplayText = item.AccountingCompanyId + " - " + item.VesselName;
                    items.Add(child);
                }
            }
            var consParent = new List<UserMenuItem> { new UserMenuItem()
            {
                DisplayText = "Parent Company",
                HasChildren = true,
                Children = items,
            } };

            // The root is added even when items is empty.
            ConsolidatedParentTree.AddRange(consParent);

            // Returns the raw service response, which GetItems does not read.
            return response;
        }

        /// <summary>
        /// Runs when the tree selection changes. It copies the identifier and text into a new list
        /// item and clears the lookup's selection. A null selection is ignored.
        /// </summary>
        private void OnParentSelectedItemChanged(UserMenuItem selectedParent)
        {
            if (selectedParent != null)
            {
                SelectedItem = new UserMenuItemViewModel(new UserMenuItem()
                {
                    Identifier = selectedParent.Identifier,
                    DisplayText = selectedParent.DisplayText
                }, NavigationContext);
                if (ParentVesselLookup != null)
                {
                    ParentVesselLookup.SelectedItem = null;
                }
            }
        }

        /// <summary>
        /// Runs after a refresh and selects the first list item's entity, the single "Parent
        /// Company" root, in the tree.
        /// </summary>
        private void OnRefreshCompleted()
        {
            if (Items != null && Items.Any())
            {
                var item = Items.FirstOrDefault();
                ConsolidatedParentTree.SelectedItem = item.Entity;
            }
        }

        #endregion

        #region RelayCommands

        #endregion

        #endregion
    }

    /// <summary>
    /// Calls _applyFilterAction on each filter change when one is set, and drops the action on
    /// Cleanup.
    /// </summary>
    [Export(ViewRegionNames.ContextRegionName, typeof(VesAccComConsolidatedStartItemsFilterViewModel))]
    public class VesAccComConsolidatedStartItemsFilterViewModel : BaseFilterViewModel
    {
        #region Variables

        private Action _applyFilterAction;

        #endregion

        #region Methods

        #region Protected
        protected override void RaiseFilterChange()
        {
            if (_applyFilterAction != null)
            {
                _applyFilterAction();
            }
        }

        #endregion

        #region Public
        public override void Cleanup()
        {
            if (_applyFilterAction != null)
            {
                _applyFilterAction = null;
            }
            base.Cleanup();
        }
        #endregion

        #endregion
    }
}
