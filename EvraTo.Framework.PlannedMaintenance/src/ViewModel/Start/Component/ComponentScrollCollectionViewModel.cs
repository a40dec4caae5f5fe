/*
 * Shows a vessel's component search results as a paged, scrolling list of
 * SearchComponentsResponseViewModel items, fetching each page from the vessel core API with the
 * stored search request. RefreshComponentDetails swaps in new criteria and reloads.
 * SetComponentSeleted records a component id, and that component is selected when the next batch
 * of items arrives. A true bool message sent on this view model's ID also reloads the list.
 * IsInitialLoad suppresses one fetch and drives the empty-list label. The Retrieve menu exists
 * only when the security key grants permission.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Component
{
    public class ComponentScrollCollectionViewModel : BaseScrollCollection<SearchComponentsResponseViewModel>
    {
        /// <summary>
        /// Invoked through RaiseSelectedItemChanged whenever the base class reports a selection
        /// change, and cleared in Cleanup.
        /// </summary>
        public Action SelectedItemChanged;
        /// <summary>
        /// Copied into every item built in GetItems, so assigning a new delegate later affects only
        /// items created afterwards.
        /// </summary>
        public Action RaiseExternalChanges;
        private SearchComponentsRequest _searchRequest;
        /// <summary>
        /// Pending id of a component to select after the next collection change; it is cleared as
        /// soon as it has been used.
        /// </summary>
        private string _addOrEditedComponentId;
        private UserMenuItem _selectedVessel;

        private string _vesselId;
        private MenuItem _retrieveComponentItems;
        /// <summary>
        /// While true, GetItems skips the server call once and resets this back to false, so the
        /// next fetch goes through.
        /// </summary>
        private bool _isInitialLoad = false;

        # region Public Fields & Properties
        private RelayCommand _retrieveComponentCommand;

        public UserMenuItem SelectedVessel
        {
            get => _selectedVessel;
            set => Set(() => SelectedVessel, ref _selectedVessel, value);
        }

        public string VesselId
        {
            get => _vesselId;
            set => Set(() => VesselId, ref _vesselId, value);
        }

        public MenuItem RetrieveComponentItems
        {
            get => _retrieveComponentItems;
            set => Set(() => RetrieveComponentItems, ref _retrieveComponentItems, value);
        }

        public bool IsInitialLoad
        {
            get => _isInitialLoad;
            set {
                // Set returns true only on a real change, so the label is rewritten only then:
                // true gives the selection prompt, false gives "No items found.".
                if (Set(() => IsInitialLoad, ref _isInitialLoad, value))
                {
                    _noItemsLabelText = value ? "Select system area or enter search criteria to get component list." : "No items found.";
                    RaisePropertyChanged(() => NoItemsLabelText);
                }
            }
        }

        /// <summary>
        /// Set to null by OnCollectionRangeChanged when items exist, so the label has no text while
        /// the list has rows.
        /// </summary>
        private string _noItemsLabelText = "Select system area or enter search criteria to get component list.";
        public string NoItemsLabelText
        {
            get => _noItemsLabelText;
        }

        public RelayCommand RetrieveComponentCommand
        {
            get
            {
                // Created lazily; it can execute only while VesselId is non-blank.
                return _retrieveComponentCommand ?? (_retrieveComponentCommand = new RelayCommand(RetrieveComponent, CanRetrieveComponent));
            }
        }
        # endregion

        # region Constructors        
        public ComponentScrollCollectionViewModel(INavigationContext context, UserMenuItem selectedVessel = null)
            : base(context, false)
        {
            CreateRetrieveComponentGroupMenu();

            _selectedVessel = selectedVessel;
            if (_selectedVessel != null)
            {
                // Assigned through the property so bindings get a change notification; without a
                // vessel, VesselId stays null and GetItems returns no items.
                VesselId = _selectedVessel.Identifier;
            }

            AutoPage = true;
            // Empty criteria so GetItems always has a non-null request before
            // RefreshComponentDetails supplies real ones.
            _searchRequest = new SearchComponentsRequest();

            // Only messages sent with this instance's ID token arrive here; the same ID is passed
            // to the retrieve navigation, and Cleanup removes this registration.
            Messenger.Default.Register<bool>(this, ID, RefreshComponent);
        }

        # endregion

        # region Private Functions
        private void CreateRetrieveComponentGroupMenu()
        {
            // Without the permission, RetrieveComponentItems stays null and no Retrieve button is
            // built.
            var hasPermission = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "40A2DB2C-0395-4C57-A8CC-1CB3709C18C1").Permission;
            if (hasPermission)
            {
                RetrieveComponentItems = new MenuItem();
                var retrieve = new MenuItem("Retrieve", "Retrieve Component", "RetrieveGeometry", RetrieveComponentCommand)
                { DisplaySize = DisplaySize.Large };
                RetrieveComponentItems.Items.Add(retrieve);
            }
        }

        private void RefreshComponent(bool result)
        {
            // A false message is ignored and the list is left as is.
            if (result)
            {
                Refresh();
            }
        }

        private bool CanRetrieveComponent()
        {
            return !string.IsNullOrWhiteSpace(_vesselId);
        }

        private void RetrieveComponent()
        {
            // Navigation needs the full vessel object, while CanRetrieveComponent checks only the
            // id; the constructor sets both together.
            if (_selectedVessel != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToRetrieveComponentView(NavigationContext, _selectedVessel, ID);
            }
        }

        #endregion

        #region Public Functions
        /// <summary>
        /// The new request replaces the old one for every later page, not just the first.
        /// </summary>
        public void RefreshComponentDetails(SearchComponentsRequest searchRequest)
        {
            _searchRequest = searchRequest;
            Refresh();
        }

        public void SetComponentSeleted(string addOrEditedComponentId, bool isAdded)
        {
            _addOrEditedComponentId = addOrEditedComponentId;
            // For an added component no reload happens here; the id waits for whichever collection
            // change comes next.
            if (!isAdded)
            {
                Refresh();
            }
        }
        #endregion

        #region Private Events
        private void RaiseSelectedItemChanged()
        {
            if (SelectedItemChanged != null)
            {
                SelectedItemChanged();
            }
        }
        #endregion

        # region Protected Functions
        protected async override Task<ScrollResult<List<SearchComponentsResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // Returns an empty page when there is no vessel or during the initial load; the
            // initial-load flag is reset through the field, so no label update happens for that
            // skip.
            if (!string.IsNullOrWhiteSpace(_vesselId) && !_isInitialLoad)
            {
                AddIsBusy();
                PagedResponse<List<SearchComponentsResponse>> result = null;
                try
                {
                    // Combines the base class's paging values with the current search criteria.
                    var searchRequest = new CorePagedRequest<SearchComponentsRequest>(request, _searchRequest);
                    result = await VMService.DataService.VesselServiceCoreAPI.GetComponentsSearch(searchRequest, token);
                }
                catch (OperationCanceledException)
                {
                    //Ignore
                }
                finally
                {
                    // Runs on success, cancellation and failure, so the busy count always drops.
                    RemoveIsBusy();
                }

                if (result != null && result.Result != null)
                {
                    // Each item gets this list's vessel id, the text for its work order condition
                    // and the shared callback.
                    var data = result.Result
                       .Select(x => new SearchComponentsResponseViewModel(x, NavigationContext)
                       {
                           VesselId = this._vesselId,
                           LatestConditionName = GetLatestCondition(x.PwcId),
                           RaiseExternalChanges = RaiseExternalChanges
                       }).ToList();

                    return new ScrollResult<List<SearchComponentsResponseViewModel>>(data,
                    result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
                }
            }
            // Reached when the fetch was skipped, cancelled or returned nothing.
            _isInitialLoad = false;
            return ScrollResult<List<SearchComponentsResponseViewModel>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            RaiseSelectedItemChanged();
        }

        protected override void OnCollectionRangeChanged(NotifyCollectionChangedAction action, List<SearchComponentsResponseViewModel> items)
        {
            if (this.Items != null && this.Items.Any())
            {
                // With a pending id, the matching component is selected; if it is not among the
                // items, the first item is selected instead.
                if (!string.IsNullOrWhiteSpace(_addOrEditedComponentId))
                {
                    var addOrEditedItem = this.Items.FirstOrDefault(x => x.ComponentId == _addOrEditedComponentId);

                    if (addOrEditedItem != null)
                    {
                        SelectedItem = addOrEditedItem;
                    }
                    else
                    {
                        //Select first component if exist
                        SelectedItem = this.Items.FirstOrDefault();
                    }
                    // Cleared whether matched or not, so later page loads don't move the selection
                    // again.
                    _addOrEditedComponentId = null;
                }
                else
                                {
                    //Select first component if exist
                    if(SelectedItem == null)
                        SelectedItem = this.Items.FirstOrDefault();
                }
            }
            // After a real load, the label shows "No items found." for an empty list and is null
            // otherwise; during the initial load the prompt text is kept.
            if (!_isInitialLoad)
            {
                _noItemsLabelText = this.Items.Count == 0 ? "No items found." : null;
                RaisePropertyChanged(() => NoItemsLabelText);
            }

            base.OnCollectionRangeChanged(action, items);
        }

        private string GetLatestCondition(string pwcId)
        {
            // A non-blank pwcId is looked up as a WorkOrderCondition and its description is
            // returned, for example to fill LatestConditionName; a blank id gives null.
            if (!string.IsNullOrWhiteSpace(pwcId))
            {
                var eCondtionItem = EnumsHelper.GetEnumById<WorkOrderCondition>(pwcId);
                var status = EnumsHelper.GetDescription(eCondtionItem);
                return status;
            }

            return null;
        }
        # endregion

        #region Dispose

        public override void Cleanup()
        {
            Messenger.Default.Unregister<bool>(this, ID, RefreshComponent);

            if (_searchRequest != null)
            {
                _searchRequest = null;
            }

            if (_retrieveComponentCommand != null)
            {
                _retrieveComponentCommand = null;
            }

            if (SelectedItemChanged != null)
            {
                SelectedItemChanged = null;
            }

            if (_retrieveComponentItems != null)
            {
                // The menu is cleaned up but the reference is kept.
                _retrieveComponentItems.Cleanup();
            }

            _selectedVessel = null;

            base.Cleanup();
        }
        #endregion
    }
}
