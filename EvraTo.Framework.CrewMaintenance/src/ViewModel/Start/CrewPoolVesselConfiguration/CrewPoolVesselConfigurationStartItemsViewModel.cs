/*
 * Drives a side list of crew pools that can be filtered by search text, active or inactive status,
 * office and a multi-select of pool types, and is reloaded through the base list's Refresh. Filter
 * setters and menu callbacks write into one shared SearchCrewPoolRequest or into selection state
 * and then call Refresh. GetItems reads that state, loads offices on first use, queries the
 * crewing data service and picks the selected item. The constructor wires the search filter, an
 * entity-changed message and the navigation context's dirty flag, and starts building the filter
 * menu from pool types fetched from the service. Cleanup removes those subscriptions and drops the
 * cached lists and menus.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using static EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data.Enumerations;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.CrewPoolVesselConfiguration
{
    /// <summary>
    /// Side list of CrewPoolSummaryViewModel items; the base class calls GetItems on each Refresh
    /// and holds SelectedItem.
    /// </summary>
    public class CrewPoolVesselConfigurationStartItemsViewModel : SideListViewModel<CrewPoolSummaryViewModel>
    {
        #region Variablesd

        /// <summary>
        /// One request instance is reused for every search, so a value set here, such as SiteId
        /// from SelectedOffice, stays in effect for later refreshes until it is overwritten.
        /// </summary>
        private SearchCrewPoolRequest searchCrewPoolRequest;
        /// <summary>
        /// Pool id to reselect after the next load; it is set only when an Add message arrives, and
        /// GetItems falls back to the first item when no loaded item has this id.
        /// </summary>
        private string _crewPoolId;
        /// <summary>
        /// Created lazily by the property getter; GetCrewCellTypeList fills it with the status
        /// drop-down and then the cell type multi-select, in that order.
        /// </summary>
        private MenuItem _crewPoolVesselConfigFilterMenuActions;
        /// <summary>
        /// Built by SetCellTypes; the checkbox callbacks read it through the field rather than the
        /// property.
        /// </summary>
        private MenuItemMultiSelection _cellTypes;
        private RelayCommand _activeStatusDetailsCommand;
        private RelayCommand _inactivectiveStatusDetailsCommand;
        private CrewPoolSideListFilterViewModel _sideListFilter;
        private List<CompanySearchResponse> _offices;
        /// <summary>
        /// Passed to the request as FetchActive on every load.
        /// </summary>
        private StatusFilter _selectedCrewCellStatus;
        private List<Lookup> _crewPoolTypeList;
        /// <summary>
        /// Null or empty means no type filter: GetItems then searches all six pool types.
        /// </summary>
        private List<CrewPoolType> _selectedCrewPoolType;
        private CompanySearchResponse _selectedOffice;
        #endregion

        #region Properties

        /// <summary>
        /// Gets function (CrewCell MainTainer.cs)
        /// </summary>
        public MenuItem CrewPoolVesselConfigFilterMenuActions =>
            _crewPoolVesselConfigFilterMenuActions
            ?? (_crewPoolVesselConfigFilterMenuActions = new MenuItem());

        #region CellType
        /// <summary>
        /// Gets or Sets CellType menus item
        /// </summary>
        public MenuItemMultiSelection CellTypes
        {
            get => _cellTypes;
            // Set raises property-changed only when the value differs; SetCellTypes replaces the
            // whole menu instance here.
            set => Set(() => CellTypes, ref _cellTypes, value);
        }
        #endregion
        #region CommandMethods
        /// <summary>
        /// Built on first access and reused, so the menu item in GetStatusFilter and any binding
        /// share one command instance.
        /// </summary>
        public RelayCommand ActiveStatusDetailsCommand => _activeStatusDetailsCommand
                                                     ?? (_activeStatusDetailsCommand = new RelayCommand(GetActiveStatusCrewDetails));

        public RelayCommand InactiveStatusDetailsCommand => _inactivectiveStatusDetailsCommand
                                                            ?? (_inactivectiveStatusDetailsCommand = new RelayCommand(GetInactivectiveStatusCrewDetails));
        #endregion
        /// <summary>
        /// Gets or sets view model that filters history entries in the side list
        /// </summary>
        public CrewPoolSideListFilterViewModel SideListFilter => _sideListFilter;

        /// <summary>
        ///     Gets or sets a list of offices
        /// </summary>
        public List<CompanySearchResponse> Offices
        {
            get => _offices;
            set => Set(() => Offices, ref _offices, value);
        }

        /// <summary>
        ///     Gets or sets Selected Crew CellStatus
        /// </summary>
        public StatusFilter SelectedCrewCellStatus
        {
            get => _selectedCrewCellStatus;
            set
            {
                // Set returns true only on a real change, so choosing Active twice reloads the
                // list once.
                if (Set(() => SelectedCrewCellStatus, ref _selectedCrewCellStatus, value))
                {
                    Refresh();
                }
            }
        }
        public List<Lookup> CrewPoolTypeList
        {
            get => _crewPoolTypeList;
            set => Set(() => CrewPoolTypeList, ref _crewPoolTypeList, value);
        }

        /// <summary>
        ///     Gets or sets Selected Crew PoolType
        /// </summary>
        public List<CrewPoolType> SelectedCrewPoolTypes
        {
            get => _selectedCrewPoolType;
            set
            {
                // The setter does not reload; RaiseFilterChange calls Refresh after it has filled
                // the new list.
                if (Set(() => SelectedCrewPoolTypes, ref _selectedCrewPoolType, value))
                {

                }
            }
        }



        /// <summary>
        ///     Gets or sets currently selected office
        /// </summary>
        public CompanySearchResponse SelectedOffice
        {
            get => _selectedOffice;
            set
            {
                // A change of office is written into the shared request before reloading, so the
                // next search is limited to that site; a null office clears SiteId.
                if (Set(() => SelectedOffice, ref _selectedOffice, value))
                {
                    searchCrewPoolRequest.SiteId = SelectedOffice?.CompanyId;
                    Refresh();
                }
            }
        }
        #endregion

        #region Ctor

        /// <summary>
        /// Initializes a new instance of the CrewPoolVesselConfigurationStartItemsViewModel class.
        /// </summary>
        public CrewPoolVesselConfigurationStartItemsViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "")
        {

        }

        /// <summary>
        ///  Initializes a new instance of the <see cref="CrewPoolVesselConfigurationStartItemsViewModel" /> class.
        /// </summary>
        public CrewPoolVesselConfigurationStartItemsViewModel(INavigationContext navigationContext)
            : base(navigationContext, "Crew Cell Maintainer")
        {
            // The request must exist before any filter setter or GetItems runs, since both write
            // into it without a null check.
            searchCrewPoolRequest = new SearchCrewPoolRequest();
            _sideListFilter = new CrewPoolSideListFilterViewModel(NavigationContext);
            // Typing or changing the search filter reloads the list; GetItems reads its SearchText
            // into the request.
            _sideListFilter.FilterChanged += SideListFilter_FilterChanged;
            // Registered with the default messenger; Cleanup unregisters the same handler so this
            // instance stops receiving messages.
            Messenger.Default.Register<EntityChangedMessage<CrewPoolDetail>>(this,
            EntityUpdatedMessage);
            // Unsubscribed in Cleanup; the handler enables or disables the filter menu items.
            navigationContext.IsDirtyChanged += OnNavigationContextIsDirtyChanged;
            var companyLookUpParameters = new CompanyLookupParameters()
            {
                CompanyTypes = new List<CompanyTypeEnum>
                        {
                            CompanyTypeEnum.Crew,
                           CompanyTypeEnum.SuperintendentOffice
                        }
            };
            // Starts fetching pool types and building the filter menu; the constructor returns
            // before that work completes, and the menu items appear once the service call
            // finishes.
            var crewCellType = GetCrewCellTypeList();
        }
        protected override void OnSelectedItemChanged()
        {
            base.OnSelectedItemChanged();
        }

        /// <summary>
        ///  Gets assignment items from API endpoint
        /// </summary>
        /// <param name="request">Request reference</param>
        /// <param name="parameter">Target parameter</param>
        /// <param name="token">Cancellation token</param>
        /// <returns>Scroll result wrapping list of items</returns>
        protected override async Task<ScrollResult<List<CrewPoolSummaryViewModel>>> GetItems(PagedRequest request,
                                                                                             object parameter, CancellationToken token)
        {
            // Offices are fetched only while the list is still null, so a cancelled fetch leaves
            // it null and the next load tries again.
            if (Offices == null)
            {
                await GetOffices(token);
            }
            var data = new PagedResponse<List<CrewPoolSummaryViewModel>>();

            // Starts as an empty list so that a cancelled search falls through to the empty result
            // below.
            List<CrewPoolSummary> crewPoolData = new List<CrewPoolSummary>();
            searchCrewPoolRequest.CrewPoolDescription = SideListFilter.SearchText;
            searchCrewPoolRequest.FetchActive = SelectedCrewCellStatus;
            // Example: with Private and Relief checked the request carries just those two; with
            // nothing selected it carries all six types, so an unfiltered search still names every
            // type.
            if (SelectedCrewPoolTypes != null && SelectedCrewPoolTypes.Any())
                searchCrewPoolRequest.PoolType = SelectedCrewPoolTypes;
            else
                searchCrewPoolRequest.PoolType = new List<CrewPoolType>() { CrewPoolType.Assessment, CrewPoolType.Permanent, CrewPoolType.Private, CrewPoolType.Reliever, CrewPoolType.Relief,CrewPoolType.Pooling };


            // AddIsBusy and RemoveIsBusy are paired through finally, so the busy indicator is
            // released even when the search throws.
            AddIsBusy();
            try
            {
                // A cancelled search is swallowed and leaves crewPoolData as the empty list; other
                // exceptions still propagate after RemoveIsBusy.
                crewPoolData = await VMService.DataService.CrewingDataserviceAPI.SearchCrewPool(searchCrewPoolRequest,
                token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // The whole result is returned as one page; TotalRecords is the number of pools found.
            data.TotalPages = 1;
            data.PageSize = 1;
            if (crewPoolData != null && crewPoolData.Any())
            {
                data.TotalRecords = crewPoolData.Count();
                var items = crewPoolData.Select(x => new CrewPoolSummaryViewModel(x, NavigationContext)).ToList();
                // Keeps the pool from the last Add message selected after a reload; for example,
                // if _crewPoolId is "P7" and P7 is among the results it stays selected, otherwise
                // the first pool is selected.
                if (items.Where(x => string.Equals(x.CrewPoolId, _crewPoolId)).Any())
                {
                    SelectedItem = items.FirstOrDefault(x => x.CrewPoolId == _crewPoolId);
                }
                else
                {
                    SelectedItem = items.FirstOrDefault();
                }
                return new ScrollResult<List<CrewPoolSummaryViewModel>>(items, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
            }

            // Returned both when the service gives null or no rows and when the search was
            // cancelled; SelectedItem is not changed in that case.
            return ScrollResult<List<CrewPoolSummaryViewModel>>.EmptyResult();

        }
        /// <summary>
        ///     Called whenever side list filter triggers refresh
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event args</param>
        private void SideListFilter_FilterChanged(object sender, EventArgs<string> e)
        {
            Refresh();
        }


        /// <summary>
        /// Entity Updated Message
        /// </summary>
        private void EntityUpdatedMessage(EntityChangedMessage<CrewPoolDetail> message)
        {
            // Only Add messages change the remembered id; updates or removals keep the previous
            // _crewPoolId, but every message, even a null one, still triggers a reload.
            if (message != null && message.Entity != null)
            {
                if (message.ChangeType == ChangeTypes.Add)
                {
                    // Reset first, so an added pool with a blank id leaves no stale id behind and
                    // the reload falls back to the first item.
                    _crewPoolId = String.Empty;
                    if (!string.IsNullOrWhiteSpace(message.Entity.CrewPoolId))
                    {
                        _crewPoolId = message.Entity.CrewPoolId;
                    }
                }
            }
            Refresh();
        }
        /// <summary>
        ///     Get a list of crew Cell types
        /// </summary>
        private async Task GetCrewCellTypeList()
        {
            // Starts empty, so SetCellTypes always has a list and builds the menu even when the
            // service returns nothing; in that case only the All entry is shown.
            CrewPoolTypeList = new List<Lookup>();
            ReleaseCurrentCancelationToken();
            CancellationToken token = new CancellationToken();
            List<CrewPoolTypeDetail> result = null;
            // Same busy pairing as GetItems; a cancelled call leaves result null.
            AddIsBusy();
            try
            {
                result =
                    await VMService.DataService.CrewingDataserviceAPI.GetCrewPoolType(token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null)
            {
                // Each remaining pool type becomes a Lookup whose Identifier is its numeric Id as
                // text and whose Description later becomes the checkbox label.
                CrewPoolTypeList = result.Where(x => x.Id != 4).Select(x => new Lookup { Identifier = x.Id.ToString(), Description = x.Description }).ToList();
            }
            // The status drop-down goes in first; SetCellTypes must run before CellTypes is added,
            // or the menu would receive the previous value of CellTypes.
            CrewPoolVesselConfigFilterMenuActions.Items.Add(GetStatusFilter());
            SetCellTypes();
            CrewPoolVesselConfigFilterMenuActions.Items.Add(CellTypes);
        }
        /// <summary>
        ///     Creates status filter
        /// </summary>
        private MenuItemDropDownButton GetStatusFilter()
        {
            // Both entries only set SelectedCrewCellStatus through their commands; that setter
            // performs the reload.
            var statusFilter = new MenuItemDropDownButton(EnumsHelper.GetDescription(CrewCellMaintainerfunctions.Status), "FilterGeometry",
                                          new MenuItem
                                          (EnumsHelper.GetDescription(CrewCellMaintainerStatus.ActiveCrewCell), EnumsHelper.GetDescription(CrewCellMaintainerStatus.ActiveCrewCell), "FilterGeometry", ActiveStatusDetailsCommand),
                                          new MenuItem
                                          (EnumsHelper.GetDescription(CrewCellMaintainerStatus.InactiveCrewCell), EnumsHelper.GetDescription(CrewCellMaintainerStatus.InactiveCrewCell), "FilterGeometry", InactiveStatusDetailsCommand))
            {
                DisplaySize = DisplaySize.Small,
                IsEnabled = true
            };
            return statusFilter;
        }

        /// <summary>
        /// Get Active Crew Details from ApiSource
        /// </summary>
        private void GetActiveStatusCrewDetails()
        {
            SelectedCrewCellStatus = StatusFilter.Active;
        }/// <summary>
         /// Get Inactive Crew Details from ApiSource
         /// </summary>
        private void GetInactivectiveStatusCrewDetails()
        {
            SelectedCrewCellStatus = StatusFilter.InActive;
        }
        /// <summary>
        ///     Set cell types in task menu
        /// </summary>
        private void SetCellTypes()
        {
            if (CrewPoolTypeList != null)
            {
                // Any change in the multi-select calls RaiseFilterChange, which rebuilds
                // SelectedCrewPoolTypes from the checked labels.
                CellTypes = new MenuItemMultiSelection("Cell Types", item => { RaiseFilterChange(); }, CreateAllCellType())
                {
                    DisplaySize = DisplaySize.Small,
                    Icon = "FilterGeometry"
                };
                foreach (var filterOption in CrewPoolTypeList)
                {
                    // One checkbox per pool type, all checked at start to match the All entry.
                    // Checking a box when every box is now checked also checks the first
                    // multi-select entry; unchecking any box clears the multi-select entries.
                    CellTypes.Items.Add(new MenuItemCheckbox<Lookup>(filterOption.Description, null,
                        (item, b) =>
                        {
                            if (_cellTypes != null)
                            {
                                if (b)
                                {
                                    if (!_cellTypes.Items.Any(x => !x.IsChecked))
                                    {
                                        var menuItem = _cellTypes.MultiSelectItems.FirstOrDefault();
                                        menuItem?.Check();
                                    }
                                }
                                else
                                {
                                    _cellTypes.UnSelectMulti();
                                }
                            }
                        })
                    {
                        Entity = filterOption,
                        IsChecked = true
                    });
                }
                CellTypes.IsEnabled = true;
            }

        }
        private MenuItemCheckbox CreateAllCellType()
        {
            var allCellType = CreateVesselTypeMultiCheckBoxItem("All", CrewPoolTypeList);
            // Check runs before CellTypes holds the new menu, so any callback it triggers cannot
            // see this menu's items; on the first build _cellTypes is still null and the callback
            // returns at once.
            allCellType.Check();
            return allCellType;
        }
        private MenuItemCheckbox CreateVesselTypeMultiCheckBoxItem(string name,
            List<Lookup> CrewPoolTypeList)
        {
            // Checking this entry unchecks the other multi-select entries and checks exactly the
            // single boxes whose Lookup is in its list; unchecking it unchecks every single box.
            var item = new MenuItemCheckbox<List<Lookup>>(name, null, (menuItem, isChecked) =>
             {
                 if (_cellTypes == null)
                 {
                     return;
                 }
                 var singleFilters = _cellTypes.Items.OfType<MenuItemCheckbox<Lookup>>().ToList();
                 // The entry being toggled is excluded so that it does not uncheck itself.
                 var multiFilters = _cellTypes.MultiSelectItems.Where(x => !Equals(x, menuItem)).ToList();
                 var entity = ((MenuItemCheckbox<List<Lookup>>)menuItem).Entity;
                 if (isChecked)
                 {
                     foreach (var checkBoxItem in multiFilters)
                     {
                         checkBoxItem.UnCheck();
                     }

                     foreach (var singleFilter in singleFilters)
                     {
                         // Membership is tested with List.Contains, so a single box is checked
                         // only when its Lookup equals one held in this entry's list.
                         if (entity.Contains(singleFilter.Entity))
                         {
                             singleFilter.Check();
                         }
                         else
                         {
                             singleFilter.UnCheck();
                         }
                     }
                 }
                 else
                 {
                     foreach (var singleFilter in singleFilters)
                     {
                         singleFilter.UnCheck();
                     }
                 }


             })
            {
                // Holds its own copy of the list, so later reassignment of CrewPoolTypeList does
                // not change which types this entry selects.
                Entity = CrewPoolTypeList.ToList()
            };

            return item;
        }
        /// <summary>
        ///  Triggers change in Filter
        /// </summary>
        private void RaiseFilterChange()
        {
            if (_cellTypes != null && _cellTypes.Items != null)
            {
                // When no type is checked, the list is cleared instead of searched, because an
                // empty selection in GetItems would mean all types.
                if (_cellTypes != null && _cellTypes.Items != null && !_cellTypes.Items.Any(x => x.IsChecked))
                {
                    Clear();
                }
                else
                {
                    // A new list instance is assigned first so the setter registers a change, then
                    // it is filled in place.
                    SelectedCrewPoolTypes = new List<CrewPoolType>();
                    foreach (var items in _cellTypes.Items)
                    {
                        if (items.IsChecked)
                        {
                            // Labels are matched against the enum descriptions; a checked label
                            // that matches none of the six types adds nothing. Example: checked
                            // "Permanent" and "Relief" labels give [Permanent, Relief], provided
                            // those are the enum descriptions.
                            if (items.Label == EnumsHelper.GetDescription(CrewPoolType.Permanent))
                            {
                                SelectedCrewPoolTypes.Add(CrewPoolType.Permanent);
                            }
                            else if (items.Label == EnumsHelper.GetDescription(CrewPoolType.Assessment))
                            {
                                SelectedCrewPoolTypes.Add(CrewPoolType.Assessment);
                            }
                            else if (items.Label == EnumsHelper.GetDescription(CrewPoolType.Private))
                            {
                                SelectedCrewPoolTypes.Add(CrewPoolType.Private);
                            }
                            else if (items.Label == EnumsHelper.GetDescription(CrewPoolType.Reliever))
                            {
                                SelectedCrewPoolTypes.Add(CrewPoolType.Reliever);
                            }
                            else if (items.Label == EnumsHelper.GetDescription(CrewPoolType.Relief))
                            {
                                SelectedCrewPoolTypes.Add(CrewPoolType.Relief);
                            }
                            else if (items.Label == EnumsHelper.GetDescription(CrewPoolType.Pooling))
                            {
                                SelectedCrewPoolTypes.Add(CrewPoolType.Pooling);
                            }


                        }
                    }
                    // Reloads once after all checked types have been collected.
                    Refresh();
                }
            }
        }
        /// <summary>
        /// Call API EndPoint to fetch offices by company type and isCompanyRequired flags.
        /// </summary>
        /// <param name="token">The token</param>
        /// <returns>The <see cref="Task"/></returns>
        private async Task GetOffices(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // Stored through the property, so the office list raises property-changed once the
                // fetch returns.
                Offices = await VMService.DataService.CrewingDataserviceAPI.GetGlobalSiteOffices(GetOfficeRequest(), token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Get the list of companies
        /// </summary>
        /// <returns>return the list of companies</returns>
        private CrewOfficeSearchRequest GetOfficeRequest()
        {
            // Requests management, global and crew offices by their key values; the two flags are
            // passed to the service unchanged.
            return new CrewOfficeSearchRequest()
            {
                GlobalSiteCompanyTypes = new List<string>() { EnumsHelper.GetKeyValue(GlobalSiteCompanyType.ManagementOffice), EnumsHelper.GetKeyValue(GlobalSiteCompanyType.Global), EnumsHelper.GetKeyValue(GlobalSiteCompanyType.CrewOffice) },
                IsGlobalSiteNotRequired = true,
                IsCompanyRequiredInLookup = true
            };
        }
        /// <summary>
        /// Call on IsDirty change on navigation context, enable/disabled task buttons accordingly
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">Event arguments</param>
        private void OnNavigationContextIsDirtyChanged(object sender, EventArgs e)
        {
            if (NavigationContext != null && _crewPoolVesselConfigFilterMenuActions != null && _crewPoolVesselConfigFilterMenuActions.Items != null)
            {
                // While the navigation context is dirty every filter menu item is disabled, so
                // filters cannot change while IsDirty is true; they are re-enabled when it clears.
                _crewPoolVesselConfigFilterMenuActions.Items.ToList().ForEach(x => x.IsEnabled = !NavigationContext.IsDirty);
            }
        }

        #endregion

        #region Overrides of ViewModelBase

        /// <summary>
        ///     Cleans object up
        /// </summary>
        public override void Cleanup()
        {
            // Unregistered first so no message can trigger Refresh while the fields below are
            // being released.
            Messenger.Default.Unregister<EntityChangedMessage<CrewPoolDetail>>(this,
            EntityUpdatedMessage);
            if (_sideListFilter != null)
            {
                _sideListFilter.Cleanup();
                _sideListFilter = null;
            }
            if (_offices != null)
            {
                _offices.Clear();
                _offices = null;
            }
            if (_selectedOffice != null)
            {
                _selectedOffice = null;
            }

            if (_selectedCrewPoolType != null)
            {
                _selectedCrewPoolType = null;
            }
            if (_crewPoolTypeList != null)
            {
                _crewPoolTypeList.Clear();
                _crewPoolTypeList = null;
            }
            // Goes through the property, so setting it to null also raises property-changed for
            // CellTypes.
            if (CellTypes != null)
            {
                CellTypes.Cleanup();
                CellTypes = null;
            }
            if (_crewPoolVesselConfigFilterMenuActions != null)
            {
                _crewPoolVesselConfigFilterMenuActions.Cleanup();
                _crewPoolVesselConfigFilterMenuActions = null;
            }
            // Detaches the handler added in the constructor so the navigation context no longer
            // holds this instance.
            if (NavigationContext != null)
            {
                NavigationContext.IsDirtyChanged -= OnNavigationContextIsDirtyChanged;
            }
            _activeStatusDetailsCommand = null;
            _inactivectiveStatusDetailsCommand = null;
            searchCrewPoolRequest = null;
            // Base cleanup runs last, after this class has released everything it subscribed to or
            // cached.
            base.Cleanup();
        }
        #endregion //Overrides of ViewModelBase
    }
}
