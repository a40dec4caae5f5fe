using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Data
{

    #region Declaration

    /// <summary>
    /// Represents a collection of hotel defect components.
    /// </summary>
    public class HotelDefectComponentCollectionViewModel : BaseScrollCollection<HDMComponentSearchResponseViewModel>
    {
        /// <summary>
        /// Filter sent with every page request. It starts empty and is replaced by
        /// RefreshComponentDetails.
        /// </summary>
        private HDMSearchComponentsRequest _searchRequest;

        /// <summary>
        /// Id of the component to reselect after the next load. It is cleared once a load has used
        /// it.
        /// </summary>
        private string _addOrEditedComponentId;

        private string _vesselId;

        /// <summary>
        /// Gets or sets the vessel identifier.
        /// </summary>
        /// <value>
        /// The vessel identifier.
        /// </value>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                Set(() => VesselId, ref _vesselId, value);
            }
        }

        private bool _isInitialLoad;

        /// <summary>
        /// Gets or sets a value indicating whether this is the initial load.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [is initial load]; otherwise, <c>false</c>.
        /// </value>
        public bool IsInitialLoad
        {
            get { return _isInitialLoad; }
            set
            {
                Set(() => IsInitialLoad, ref _isInitialLoad, value);
            }
        }

        /// <summary>
        /// Delegate for the selected item changed event.
        /// </summary>
        public Action SelectedItemChanged;

        #endregion Declaration

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="HotelDefectComponentCollectionViewModel"/> class. 
        /// </summary>
        /// <param name="context">The context.</param>
        public HotelDefectComponentCollectionViewModel(INavigationContext context, string vesselId) : base(context, false)
        {
            // The menu is built before VesselId is set. This works because CanRetrieveComponent
            // reads _vesselId each time it is evaluated, not when the command is created.
            CreateRetrieveComponentGroupMenu();
            VesselId = vesselId;
            _searchRequest = new HDMSearchComponentsRequest();
            // Only bool messages sent with this instance's ID as token reach RefreshComponent. The
            // same ID is passed to the retrieve view.
            Messenger.Default.Register<bool>(this, ID, RefreshComponent);
        }

        #endregion Constructor

        #region Command

        private MenuItem _retrieveComponentItems;

        /// <summary>
        /// Gets or sets the retrieve component items.
        /// </summary>
        /// <value>
        /// The retrieve component items.
        /// </value>
        public MenuItem RetrieveComponentItems
        {
            get { return _retrieveComponentItems; }
            set
            {
                Set(() => RetrieveComponentItems, ref _retrieveComponentItems, value);
            }
        }

        private RelayCommand _retrieveComponentCommand;

        /// <summary>
        /// Gets the retrieve component command.
        /// </summary>
        /// <value>
        /// The retrieve component command.
        /// </value>
        public RelayCommand RetrieveComponentCommand
        {
            get
            {
                return _retrieveComponentCommand
                      ?? (_retrieveComponentCommand = new RelayCommand(RetrieveComponent, CanRetrieveComponent));
            }
        }

        /// <summary>
        /// Determines whether this instance [can retrieve component].
        /// </summary>
        /// <returns>
        /// <c>true</c> if this instance [can retrieve component]; otherwise, <c>false</c>.
        /// </returns>
        private bool CanRetrieveComponent()
        {
            // The Retrieve menu item is disabled until a vessel is known.
            return !string.IsNullOrWhiteSpace(_vesselId);
        }

        /// <summary>
        /// Retrieves the component.
        /// </summary>
        private void RetrieveComponent()
        {
            // Checked again because the method can run without going through CanExecute.
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                var vessel = new DataServices.Shared.Contracts.Common.UserMenuItem() { Identifier = _vesselId };
                VMService.ModuleNavigationService.HotelDefectManager.NavigateToRetrieveComponentView(NavigationContext, vessel, ID);
            }
        }

        #endregion Command

        #region Public Method

        /// <summary>
        /// Refreshes the component details.
        /// </summary>
        /// <param name="searchRequest">The search request.</param>
        public void RefreshComponentDetails(HDMSearchComponentsRequest searchRequest)
        {
            // The new filter applies to every following page, and Refresh reloads from the start.
            _searchRequest = searchRequest;
            Refresh();
        }

        #endregion Public Method

        #region Private Method

        /// <summary>
        /// Creates all bottom action menu items for component collection.
        /// </summary>
        private void CreateRetrieveComponentGroupMenu()
        {
            RetrieveComponentItems = new MenuItem();
            var retrieveMenuItem = new MenuItem("Retrieve", "RetrieveComponent", "RetrieveGeometry", RetrieveComponentCommand) { DisplaySize = DisplaySize.Small };
            RetrieveComponentItems.Items.Add(retrieveMenuItem);
        }

        /// <summary>
        /// Sets the component selected by the added or edited component identifier.
        /// </summary>
        /// <param name="addOrEditedComponentId">The added or edited component identifier.</param>
        /// <param name="isAdded">if set to <c>true</c> [is added].</param>
        public void SetComponentSeleted(string addOrEditedComponentId, bool isAdded)
        {
            // After an add, no refresh happens here. The id waits for the next load, such as the
            // one started by the retrieve message, and is then reselected.
            _addOrEditedComponentId = addOrEditedComponentId;
            if (!isAdded)
            {
                Refresh();
            }
        }

        /// <summary>
        /// Refreshes the component.
        /// </summary>
        /// <param name="result">A value indicating whether the component was retrieved.</param>
        private void RefreshComponent(bool result)
        {
            // A false result means nothing was retrieved, so the current list is kept.
            if (result)
            {
                Refresh();
            }
        }

        /// <summary>
        /// Notifies user when the selected item in the collection has been changed.
        /// </summary>
        private void RaiseSelectedItemChanged()
        {
            SelectedItemChanged?.Invoke();
        }

        #endregion Private Method

        #region Override

        /// <summary>
        /// A method to get results from the service.
        /// </summary>
        /// <param name="request">The pagination request information.</param>
        /// <param name="token">The cancellation token.</param>
        /// <returns>The results from the service.</returns>
        protected override async Task<ScrollResult<List<HDMComponentSearchResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // No service call is made without a vessel or while IsInitialLoad is set. In that case
            // one empty page is returned and the flag is cleared, so the next refresh fetches
            // data.
            if (!string.IsNullOrWhiteSpace(_vesselId) && !_isInitialLoad)
            {
                AddIsBusy();
                PagedResponse<List<HDMComponentSearchResponse>> result = null;

                // Need to keep the page size fixed at 500 for the UI to sync the scrolling data properly.
                request.PageSize = 500;
                try
                {
                    result = await VMService.DataService.VesselHDMService.SearchHDMComponents(new CorePagedRequest<HDMSearchComponentsRequest>(request, _searchRequest), token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // Runs even on cancellation or error, so the busy count pairs with AddIsBusy.
                    RemoveIsBusy();
                }

                // Constructs the view model.
                if (result != null && result.Result != null)
                {
                    // Each row carries the vessel id, because rows are built from the service
                    // response only.
                    var data = result.Result.Select(x => new HDMComponentSearchResponseViewModel(x, NavigationContext)
                    { VesselId = _vesselId }).ToList();
                    return new ScrollResult<List<HDMComponentSearchResponseViewModel>>(data, result.TotalPages,
                        result.TotalRecords, result.PageSize, result.PageNumber);
                }
            }

            // Also reached when the call was cancelled or returned no data, so any of these clears
            // the initial-load flag.
            _isInitialLoad = false;
            return ScrollResult<List<HDMComponentSearchResponseViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Notifies user when the selected item has been changed.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            RaiseSelectedItemChanged();
        }

        /// <summary>
        /// Handles the CollectionChange event of the UnderlyingCollection control.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <param name="items">The items.</param>
        protected override void OnCollectionRangeChanged(NotifyCollectionChangedAction action, List<HDMComponentSearchResponseViewModel> items)
        {
            if (Items != null && Items.Any())
            {
                // Reselects the added or edited item. If it is not in the loaded items, the first
                // item is used instead.
                if (!string.IsNullOrWhiteSpace(_addOrEditedComponentId))
                {
                    var addOrEditedDefect = Items.FirstOrDefault(x => x.ComponentId == _addOrEditedComponentId);
                    if (addOrEditedDefect != null)
                    {
                        SelectedItem = addOrEditedDefect;
                    }
                    else
                    {
                        SelectedItem = Items.FirstOrDefault();
                    }
                    // Cleared after one use so that later page appends do not move the selection.
                    _addOrEditedComponentId = null;
                }
                else
                {
                    // An existing selection survives further page loads. Only an empty selection
                    // defaults to the first item.
                    if (SelectedItem == null)
                    {
                        SelectedItem = Items.FirstOrDefault();
                    }
                }
            }
            // Selection is settled before the base handler runs.
            base.OnCollectionRangeChanged(action, items);
        }

        #endregion Override
    }
}
