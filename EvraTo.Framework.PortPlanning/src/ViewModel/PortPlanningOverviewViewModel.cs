/*
 * Drives a WPF port planning overview screen. It builds a "Port Alert" priority filter from a
 * vessel attribute lookup and wires up three child view models: a side vessel tree, a scrolling
 * list of port calls and a side list of ports. It re-queries the list whenever the filter, the
 * tree or search parameters received through the messenger change. RefreshAsync loads the filters
 * before it creates the tree, list and port list, and the tree's initialised callback starts the
 * first search. It also exports the grid held in a static attached property to an xlsx workbook
 * and queues a port planning listing report as PDF or Excel. Cleanup unregisters the messenger and
 * detaches tree handlers before releasing the children.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Win32;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.Model.DataValidation;
using Telerik.Windows.Documents.Spreadsheet.Model.ConditionalFormatting;
using Telerik.Windows.Documents.Spreadsheet.Model.Shapes;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Dashboards;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Model.Vessels;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.ModuleNavigation.PortPlanning;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Helpers;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel.Data;
using IControlRegionAdapter = EvraTo.Framework.Resource.Customs.IControlRegionAdapter;
using EvraTo.Framework.Common.Model.Dashboards.HSEQManager;
using EvraTo.Framework.Common.Module.ViewModelBase;
using System.Reflection;
using EvraTo.Framework.Resource.Views;
using EvraTo.Framework.Resource.Views.Popup;
using System.ComponentModel.Design;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.Model.VesselDetails;
using Telerik.Windows.Data;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.Framework.PortPlanning.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.SentinelDashboard;
using EvraTo.Framework.PortPlanning.ViewModel.Start.SideFilter;
using EvraTo.Contracts.Custom.PortPlanning;
using MenuItem = EvraTo.Framework.Common.ViewModel.Menu.MenuItem;
using VesselModuleAssociationTable = EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable;

namespace EvraTo.Framework.PortPlanning.ViewModel
{
    /// <summary>
    /// Navigation view model that owns the child view models, the lazily built action and report
    /// menus, and the export logic; the base constructor receives its title, module name and icon.
    /// </summary>
    public class PortPlanningOverviewViewModel : BaseNavigationViewModel
    {
        #region Private Members

        /// <summary>
        /// Last start parameter delivered by the tree's filter or blue ribbon events.
        /// ChangeSelectedVessel reads its MenuItem and Cleanup disposes it.
        /// </summary>
        private PortPlanningStartParameter _parameter;
        private string _userId;
        /// <summary>
        /// Culture saved by SetCulture when the export switches the thread culture. It is non-null
        /// only between SetCulture and RestoreCulture.
        /// </summary>
        private CultureInfo cultureToRestore;
        /// <summary>
        /// Tree node to expand to. RefreshAsync sets at most one of this and _selectedVesselItem,
        /// depending on the runtime type of the incoming parameter.
        /// </summary>
        private FilterItemTree<UserMenuItem> _selectedUserMenuItem;
        /// <summary>
        /// Single vessel handed to the side filter constructor when RefreshAsync received a plain
        /// UserMenuItem.
        /// </summary>
        private UserMenuItem _selectedVesselItem;
        /// <summary>
        /// Raw lookup rows behind the priority checkboxes. It stays null when the lookup is
        /// canceled before any load has completed.
        /// </summary>
        private List<VesselAttributeLookupResponse> _filterPriorityList;
        /// <summary>
        /// The "Port Alert" multi-selection. It is added to Filters and found again by its label in
        /// GetSelectedAlertPriorityIds and SearchByParameters.
        /// </summary>
        private MenuItemMultiSelection _priorityList;
        /// <summary>
        /// Replaced by a new collection on every SetupFilters call, which is why that method raises
        /// the Filters change itself.
        /// </summary>
        private SpecialisedObservableCollection<object> _filters;
        private MenuItemGroup _actions;
        private bool _isSlidePanelOpen;
        private bool _isOpen;


        #endregion

        #region Properties

        /// <summary>
        /// Read-only. The view learns of a new collection only through the explicit notification in
        /// SetupFilters.
        /// </summary>
        public SpecialisedObservableCollection<object> Filters
        {
            get { return _filters; }
        }

        public MenuItemGroup Actions
        {
            // Built on first read and cached. In vessel view GetActions returns null, so each read
            // there calls it again and gets null.
            get { return _actions ?? (_actions = GetActions()); }
        }

        /// <summary>
        /// SearchByParameters sets this to true on every message, even when no search follows.
        /// </summary>
        public bool IsSlidePanelOpen
        {
            get => _isSlidePanelOpen;
            set => Set(() => IsSlidePanelOpen, ref _isSlidePanelOpen, value);
        }

        /// <summary>
        /// Open state of the callout. CloseCallout, which is handed to each search parameter object
        /// as OnSelectionPortOpen, sets it back to false.
        /// </summary>
        public bool IsOpen
        {
            get { return _isOpen; }
            set { Set(() => IsOpen, ref _isOpen, value); }
        }


        #region SearchFilter

        /// <summary>
        /// Source of every list request. It is created once by InitialiseSearchParameters or
        /// replaced wholesale by the object received through the messenger.
        /// </summary>
        private PortPlanningSearchParametersViewModel _searchParameters;
        private UserMenuItem _selectedVessel;
        private EvraTo.Framework.PortPlanning.ViewModel.Start.SideFilter.PortPlanningSideFilterViewModel _vesselTree;
        private EvraTo.Framework.PortPlanning.ViewModel.Data.PortVesselsScrollCollectionViewModel _vesselList;
        private EvraTo.Framework.PortPlanning.ViewModel.Data.PortSideListCollection _portSideList;
        private EvraTo.Framework.Common.Module.ViewModel.SentinelDashboard.VesselSentinelValueViewModel _vesselSentinelValue;

        public PortPlanningSearchParametersViewModel SearchParameters
        {
            get => _searchParameters;
            set => Set(() => SearchParameters, ref _searchParameters, value);
        }

        /// <summary>
        /// Set returns false when the new value equals the old one, so OnSelectedVesselChanged runs
        /// only on a real change.
        /// </summary>
        public UserMenuItem SelectedVessel
        {
            get => _selectedVessel;
            set
            {
                if (Set(() => SelectedVessel, ref _selectedVessel, value))
                {
                    OnSelectedVesselChanged();
                }
            }
        }

        public EvraTo.Framework.PortPlanning.ViewModel.Start.SideFilter.PortPlanningSideFilterViewModel VesselTree
        {
            get => _vesselTree;
            set => Set(() => VesselTree, ref _vesselTree, value);
        }

        public EvraTo.Framework.PortPlanning.ViewModel.Data.PortVesselsScrollCollectionViewModel VesselList
        {
            get => _vesselList;
            set => Set(() => VesselList, ref _vesselList, value);
        }

        public EvraTo.Framework.PortPlanning.ViewModel.Data.PortSideListCollection PortSideList
        {
            get => _portSideList;
            set => Set(() => PortSideList, ref _portSideList, value);
        }

        public EvraTo.Framework.Common.Module.ViewModel.SentinelDashboard.VesselSentinelValueViewModel VesselSentinelValue
        {
            get => _vesselSentinelValue;
            set => Set(() => VesselSentinelValue, ref _vesselSentinelValue, value);
        }

        private MenuItem _reportsGroup;

        /// <summary>
        /// Built on first read. Its single entry is bound to PrintPortCallListingReportCommand.
        /// </summary>
        public MenuItem ReportsGroup
        {
            get => _reportsGroup ?? (_reportsGroup = GetReports());
        }

        private ProgressIndicator _progress;

        /// <summary>
        /// Exists only while a listing report is exporting. CreateProgress sets it, and
        /// CleanupProgess clears it on completion or in the report's finally block.
        /// </summary>
        public ProgressIndicator Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }

        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// Messages are registered under this instance's ID as token. Only sends that use the same
        /// token reach SearchByParameters, and OverviewSearch passes that ID to the dialog as
        /// ParentId. Cleanup must unregister with the same token.
        /// </summary>
        public PortPlanningOverviewViewModel()
            : base("Port Planning Overview", "Port Planning Module", new ResourceIcon("HubPortGeometry"))
        {
            Messenger.Default.Register<PortPlanningSearchParametersViewModel>(this, ID, SearchByParameters);
        }

        #endregion
        /// <summary>
        /// Static, so it is shared by every instance. It holds the last VGridView on which the
        /// attached property was set, and ExportToExcel and SetCulture read it.
        /// </summary>
        public static VGridView DataGrid = null;

        /// <summary>
        /// Attached property registered under the name "DataGrid". Setting it on a grid in XAML
        /// invokes OnDataGridChanged.
        /// </summary>
        public static readonly DependencyProperty VGridViewProperty = DependencyProperty.RegisterAttached(
"DataGrid", typeof(VGridView), typeof(PortPlanningOverviewViewModel), new FrameworkPropertyMetadata(OnDataGridChanged));

        /// <summary>
        /// Stores the dependency object the property was set on, not e.NewValue. A target that is
        /// not a VGridView therefore leaves DataGrid null.
        /// </summary>
        public static void OnDataGridChanged(DependencyObject d,
       DependencyPropertyChangedEventArgs e)
        {
            DataGrid = d as VGridView;
        }

        public static void SetDataGrid(DependencyObject d, VGridView value)
        {
            d.SetValue(VGridViewProperty, value);
        }

        public static VGridView GetDataGrid(DependencyObject element)
        {
            return (VGridView)element.GetValue(VGridViewProperty);
        }


        #region Public Methods

        /// <summary>
        /// The dictionary must contain the key "UserMenuItemParam", because the indexer throws when
        /// it is missing. Any other parameter type skips the reset and only re-runs the setup steps
        /// below.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {

            var param = parameter as Dictionary<string, object>;

            if (param != null)
            {
                // Both selections are cleared first, so only the one matching the new parameter's
                // type survives.
                _selectedVesselItem = null;
                _selectedUserMenuItem = null;

                if (param["UserMenuItemParam"] is FilterItemTree<UserMenuItem>)
                {
                    _selectedUserMenuItem = (FilterItemTree<UserMenuItem>)param["UserMenuItemParam"];
                }
                else if (param["UserMenuItemParam"] is UserMenuItem)
                {
                    _selectedVesselItem = (UserMenuItem)param["UserMenuItemParam"];
                }

                // Disposing the tree here makes InitialseVesselTree build a new one from the new
                // selection. Without a dictionary the existing tree is kept.
                CleanupVesselTree();
            }
            // Filters must exist before the tree is built. The tree's initialised callback leads
            // to GetSelectedAlertPriorityIds, which reads Filters.
            await SetupFilters();

            // Each initialiser creates its child only when the field is still null, so repeat
            // refreshes reuse the list and port list.
            InitialseVesselTree();
            InitialiseVesselList();
            InitialisePortSideList();
        }

        /// <summary>
        /// Checks the backing field so the command is not created only to raise a can-execute
        /// change.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_exportToExcelCommand != null)
            {
                ExportToExcelCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        #endregion

        #region Commands

        private RelayCommand _overviewSearchCommand;

        public RelayCommand OverviewSearchCommand
        {
            get
            {
                // CanOverviewSearch returns true, so this command is always enabled.
                return _overviewSearchCommand ?? (_overviewSearchCommand = new RelayCommand(OverviewSearch, CanOverviewSearch));
            }
        }

        private RelayCommand _exportToExcelCommand;

        public RelayCommand ExportToExcelCommand
        {
            get
            {
                // Enabled only while the list has rows. RaiseCommandChanges after each list
                // refresh re-evaluates this.
                return _exportToExcelCommand ?? (_exportToExcelCommand = new RelayCommand(ExportToExcel, CanExportToExcel));
            }
        }

        private RelayCommand _refreshCommand;
        public RelayCommand RefreshCommand
        {
            // Created without a can-execute delegate, so it is always enabled.
            get { return _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshDetail)); }
        }

        private RelayCommand _printPortCallListingReportCommand;

        public RelayCommand PrintPortCallListingReportCommand
        {
            get
            {
                return _printPortCallListingReportCommand ?? (_printPortCallListingReportCommand = new RelayCommand(PrintPortCallListingReport, CanPrintPortCallListingReport));
            }
        }

        /// <summary>
        /// Recomputes the selected priority ids before searching, so a refresh uses the current
        /// checkbox state.
        /// </summary>
        private void RefreshDetail()
        {
            if (_searchParameters != null)
            {
                _searchParameters.Entity.AlertPriority = GetSelectedAlertPriorityIds();
            }

            Search();
        }

        /// <summary>
        /// Returns null in vessel view. Otherwise it returns a group with one Search button that
        /// opens the search dialog.
        /// </summary>
        private MenuItemGroup GetActions()
        {
            if (IsVesselView)
            {
                return null;
            }

            var actions = new MenuItemGroup("Actions");

            var overViewSearch = new MenuItem("Search", "Search", "SearchGeometry", OverviewSearchCommand)
            {
                DisplaySize = DisplaySize.Expanded,
                EllipseSize = 18,
            };

            actions.Items.Add(overViewSearch);

            return actions;
        }

        #endregion

        #region Filter

        /// <summary>
        /// The lookup must finish before SetupPriorityFilter, which creates one checkbox per lookup
        /// row.
        /// </summary>
        private async Task SetupFilters()
        {
            _filters = new SpecialisedObservableCollection<object>();

            await GetVesselAttributeLookup();
            SetupPriorityFilter();

            _filters.Add(_priorityList);

            RaisePropertyChanged(() => Filters);
        }

        /// <summary>
        /// Like every loader in this class, it swaps in a fresh current cancellation token before
        /// calling the service.
        /// </summary>
        private async Task GetVesselAttributeLookup()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            // Requests a single lookup code, the key of
            // VesselAttributeLookup.VesselOperationalIndexRating.
            var lookupCode = new List<string>()
            {
                EnumsHelper.GetKeyValue(VesselAttributeLookup.VesselOperationalIndexRating)
            };
            try
            {
                // On cancellation _filterPriorityList keeps its previous value, and
                // SetupPriorityFilter then builds only what that value allows. Any other exception
                // propagates after RemoveIsBusy runs.
                _filterPriorityList = await VMService.DataService.SSMarineAPI.GetVesselAttributeLookup(lookupCode, token);
            }
            catch (OperationCanceledException)
            {
                // Ignore This Exception.
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Any change reported by the multi-selection calls RaiseFilterChange, which recomputes the
        /// priority ids and searches again.
        /// </summary>
        private void SetupPriorityFilter()
        {
            _priorityList = new MenuItemMultiSelection("Port Alert", item =>
            {
                RaiseFilterChange();
            }, CreateAllPriority())
            {
                DisplaySize = DisplaySize.Expanded,
                Icon = "FilterGeometry"

            };

            // With no lookup rows, the filter holds only the "All" entry from CreateAllPriority.
            if(_filterPriorityList != null)
            {
                // iterate through priorities
                foreach (var priority in _filterPriorityList)
                {
                    // Every priority box starts checked. With all boxes checked,
                    // GetSelectedAlertPriorityIds returns null, so the first search has no
                    // priority restriction.
                    _priorityList.Items.Add(new MenuItemCheckbox<VesselAttributeLookupResponse>(priority.Name, null, (item, boolValue) =>
                    {
                        if (_priorityList != null)
                        {
                            // Checking a box that completes the set also checks the first entry of
                            // MultiSelectItems. For example, with boxes A, B and C and only A
                            // unchecked, checking A leaves no unchecked item. Unchecking any box
                            // calls UnSelectMulti instead.
                            if (boolValue)
                            {
                                if (!_priorityList.Items.Any(x => !x.IsChecked))
                                {
                                    var firstItem = _priorityList.MultiSelectItems.FirstOrDefault();
                                    firstItem?.Check();
                                }
                            }
                            else
                            {
                                _priorityList.UnSelectMulti();
                            }
                        }
                    })
                    {
                        Entity = priority,
                        IsChecked = true
                    });
                }
            }

        }

        /// <summary>
        /// With lookup data, the "All" entry carries the whole list and is checked when created.
        /// Without data, it is a checkbox whose callback does nothing.
        /// </summary>
        private MenuItemCheckbox CreateAllPriority()
        {
            if (_filterPriorityList != null)
            {
                var allItem = CreateTypeMultiCheckBoxItemPriorityFilter(Constant.All, _filterPriorityList);
                allItem.Check();
                return allItem;
            }
            else
            {
                return new MenuItemCheckbox(Constant.All, null, (menuItem, isChecked) =>
                {
                    // Do Nothing
                });
            }
        }

        /// <summary>
        /// The entry's Entity is the full priority list. Checking it checks each priority box whose
        /// Entity is in that list and unchecks the others; unchecking it unchecks every priority
        /// box.
        /// </summary>
        private MenuItemCheckbox CreateTypeMultiCheckBoxItemPriorityFilter(string name, List<VesselAttributeLookupResponse> priorities)
        {
            var allItem = new MenuItemCheckbox<List<VesselAttributeLookupResponse>>(name, null, (menuItem, isChecked) =>
            {
                // items are the typed per-priority boxes. others are the multi-select entries
                // other than the one that raised the callback, and they are unchecked when this
                // entry is checked.
                var items = _priorityList.Items.OfType<MenuItemCheckbox<VesselAttributeLookupResponse>>().ToList();
                var others = _priorityList.MultiSelectItems.Where(x => !Equals(x, menuItem)).ToList();
                var selectedType = ((MenuItemCheckbox<List<VesselAttributeLookupResponse>>)menuItem).Entity;

                if (isChecked)
                {
                    if (others != null && others.Any())
                    {
                        foreach (var item in others)
                        {
                            item.UnCheck();
                        }
                    }

                    if (selectedType != null && items != null && items.Any())
                    {
                        foreach (var item in items)
                        {
                            // Contains uses the list's equality test. The boxes' entities come
                            // from the same _filterPriorityList, so in practice every box matches
                            // and gets checked.
                            if (selectedType.Contains(item.Entity))
                            {
                                item.Check();
                            }
                            else
                            {
                                item.UnCheck();
                            }
                        }
                    }
                }
                else
                {
                    if (items != null && items.Any())
                    {
                        foreach (var item in items)
                        {
                            item.UnCheck();
                        }
                    }
                }
            })
            {
                Entity = priorities
            };

            return allItem;
        }

        /// <summary>
        /// Called by the multi-selection's change callback. It pushes the current ids into the
        /// request before searching.
        /// </summary>
        private void RaiseFilterChange()
        {
            if(_searchParameters !=null)
            {
                _searchParameters.Entity.AlertPriority = GetSelectedAlertPriorityIds();
            }

            Search();
        }

        /// <summary>
        /// Finds the filter by its "Port Alert" label. It returns ids only for a partial selection.
        /// With 4 boxes and 2 checked it returns those 2 VlkIds; with 4 of 4 checked it returns
        /// null; with 0 of 4 checked it returns an empty list. Filters must not be null.
        /// </summary>
        private List<string> GetSelectedAlertPriorityIds()
        {
            var priorityFilter = (MenuItemMultiSelection)Filters.Where(x => x is MenuItemMultiSelection && ((MenuItemMultiSelection)x).Label == "Port Alert").FirstOrDefault();

            if (priorityFilter != null && priorityFilter.Items != null && priorityFilter.Items.Any())
            {
                if (priorityFilter.Items.Count != priorityFilter.Items.Where(x => x.IsChecked).Count())
                {
                    // The cast assumes every item is a typed priority checkbox, which holds
                    // because SetupPriorityFilter adds only those.
                    return priorityFilter.Items.Where(x => x.IsChecked).Select(y=> ((MenuItemCheckbox<VesselAttributeLookupResponse>)y).Entity.VlkId).ToList();
                }

            }
            return null;
        }

        /// <summary>
        /// The service is called only while _userId is blank. The result is applied outside the
        /// try, so a cancellation leaves _userId unchanged.
        /// </summary>
        private async Task GetCurrentUser()
        {
            AddIsBusy();
            User user = null;
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                if (string.IsNullOrWhiteSpace(_userId))
                {
                    user = await VMService.UserSessionData.GetCurrentUser();
                }
            }
            catch (OperationCanceledException)
            {
                // Ignore This Exception.
            }
            finally
            {
                RemoveIsBusy();
            }
            if (user != null)
            {
                _userId = user.UserId;
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Creates the parameters once. A later call keeps the existing object, including one that
        /// arrived through the messenger.
        /// </summary>
        private void InitialiseSearchParameters()
        {
            if (_searchParameters == null)
            {
                SearchParameters = new PortPlanningSearchParametersViewModel(NavigationContext, false)
                {
                    OnSelectionPortOpen = CloseCallout
                };
            }
        }

        private void CloseCallout()
        {
            IsOpen = false;
        }

        /// <summary>
        /// Sets the parameters to the Search Parameter View Model
        /// </summary>
        private void SetSearchParameters()
        {
            // Copies the tree's vessel, identifier, menu type, selected item and display text into
            // the search parameters, then refreshes the priority ids.
            if (_searchParameters != null && _vesselTree != null)
            {
                _searchParameters.VesselId = _vesselTree.GetVesselId();
                _searchParameters.Identifier = _vesselTree.GetIdentifier();
                _searchParameters.MenuType = _vesselTree.GetMenuType();
                _searchParameters.SelectedUserMenuItem = _vesselTree.Vessels != null && _vesselTree.Vessels.SelectedItem != null ? _vesselTree.Vessels.SelectedItem : null;
                _searchParameters.Entity.AlertPriority = GetSelectedAlertPriorityIds();

                if (_vesselTree.PortPlanningParameter != null)
                {
                    _searchParameters.VesselTreeText = _vesselTree.PortPlanningParameter.MenuItem != null ? _vesselTree.PortPlanningParameter.MenuItem.DisplayText : null;
                    _searchParameters.SetDisplayTextVisibilities();

                    // Without a start date the range runs from 7 days before today to FromDate
                    // plus 36 days, that is, 29 days after today. With a start date, the tree's
                    // end date is used as ToDate.
                    _searchParameters.FromDate = _vesselTree.PortPlanningParameter.StartDate ?? DateTime.Now.Date.AddDays(-7);

                    _searchParameters.ToDate = _vesselTree.PortPlanningParameter.StartDate.HasValue ? _vesselTree.PortPlanningParameter.EndDate.Value : _searchParameters.FromDate.AddDays(36);
                }
            }
        }

        /// <summary>
        /// Messenger handler for the search dialog. It replaces SearchParameters with the received
        /// object before doing anything else.
        /// </summary>
        private void SearchByParameters(PortPlanningSearchParametersViewModel searchParameters)
        {
            SearchParameters = searchParameters;
            // Only a non-empty incoming priority list rewrites the checkboxes. It requires that
            // the "Port Alert" filter already exists in Filters.
            if (_searchParameters != null && SearchParameters.Entity != null && SearchParameters.Entity.AlertPriority != null && SearchParameters.Entity.AlertPriority.Any())
            {
                var priorityFilter = (MenuItemMultiSelection)Filters.Where(x => x is MenuItemMultiSelection && ((MenuItemMultiSelection)x).Label == "Port Alert").FirstOrDefault();

                // Each box is checked exactly when its VlkId is in the incoming list; for example,
                // a list holding only id x leaves only that box checked. Filters is then cleared
                // and the same filter is added back.
                priorityFilter.Items.ForEach(item =>
                item.IsChecked = SearchParameters.Entity.AlertPriority.Contains(((MenuItemCheckbox<VesselAttributeLookupResponse>)item).Entity.VlkId)); Filters.Clear();

                // The "All" entry is unchecked explicitly, because the rebuilt selection is
                // partial.
                priorityFilter.MultiSelectItems.FirstOrDefault(m => m.Label == Constant.All).UnCheck();

                Filters.Add(priorityFilter);
            }
            IsSlidePanelOpen = true;

            // Searches only once the list exists. The received object gets the view-port mode and
            // this instance's CloseCallout, and the tree's dates follow the dialog's range.
            if (_vesselList != null && _searchParameters != null)
            {
                SearchParameters.SetViewPortMode();
                _searchParameters.OnSelectionPortOpen = CloseCallout;
                if (_vesselTree != null)
                {
                    _vesselTree.SetDates(_searchParameters.FromDate, _searchParameters.ToDate);
                }

                Search();
            }
        }

        /// <summary>
        /// Does nothing until both the list and the parameters exist. Otherwise it builds the
        /// request and refreshes the list, which reports back through OnRefreshed into
        /// OnRefreshComplete.
        /// </summary>
        private void Search()
        {
            if (_vesselList != null && _searchParameters != null)
            {
                _vesselList.SetRequest(_searchParameters.GetRequest());
                _vesselList.RefreshVesselList();
            }
        }

        /// <summary>
        /// Creates the tree only when none exists. A single vessel chosen in RefreshAsync is passed
        /// to the constructor; otherwise the default tree is built.
        /// </summary>
        private void InitialseVesselTree()
        {
            if (_vesselTree == null)
            {
                if (_selectedVesselItem != null)
                {
                    VesselTree = new EvraTo.Framework.PortPlanning.ViewModel.Start.SideFilter.PortPlanningSideFilterViewModel(NavigationContext, _selectedVesselItem)
                    {
                        CanSelectFleets = true,
                        OnVesselTreeInitialised = OnVesselFilterInitialised
                    };
                }
                else
                {
                    VesselTree = new EvraTo.Framework.PortPlanning.ViewModel.Start.SideFilter.PortPlanningSideFilterViewModel(NavigationContext)
                    {
                        CanSelectFleets = true,
                        OnVesselTreeInitialised = OnVesselFilterInitialised
                    };
                }

            }
        }

        /// <summary>
        /// SearchAsync is started without awaiting it, so the sentinel lookup below begins
        /// alongside it. Only a fleet-level menu item fetches sentinel values, using its
        /// Identifier; any other parameter gets an empty sentinel view model.
        /// </summary>
        private void ApplyFilterAction(PortPlanningStartParameter parameter)
        {
            _parameter = parameter;
            InitialiseSearchParameters();

            SearchAsync();

            if (parameter != null && parameter.MenuItem != null && parameter.MenuItem.UserMenuItemType == UserMenuItemType.FleetLevel)
            {
                GetVesselSentinelValue(parameter.MenuItem.Identifier);
            }
            else
            {
                VesselSentinelValue = new VesselSentinelValueViewModel(NavigationContext);
            }
        }

        /// <summary>
        /// If a tree node was requested, only the blue ribbon handler is attached and the tree
        /// expands to the node; the first search waits for OnNodeSelected. Otherwise both handlers
        /// are attached and the first search runs at once with the tree's current parameter.
        /// </summary>
        private void OnVesselFilterInitialised()
        {
            if (_vesselTree != null)
            {
                if (_selectedUserMenuItem != null)
                {
                    VesselTree.BlueRibbonFilterChanged += ApplyBlueRibbonFilterActions;
                    SetVesselNode();
                }
                else
                {
                    VesselTree.ApplyFilterAction += ApplyFilterAction;
                    VesselTree.BlueRibbonFilterChanged += ApplyBlueRibbonFilterActions;
                    ApplyFilterAction(_vesselTree.PortPlanningParameter);
                }
            }
        }

        /// <summary>
        /// Same as ApplyFilterAction except that the sentinel values are left as they are.
        /// </summary>
        private void ApplyBlueRibbonFilterActions(PortPlanningStartParameter parameter)
        {
            _parameter = parameter;
            InitialiseSearchParameters();

            SearchAsync();
        }

        /// <summary>
        /// This function is called to add parameter details in search parameter and call the overview report function
        /// </summary>
        private async Task SearchAsync()
        {
            // Order matters. Tree state goes into the parameters first, then the user id that
            // GetTemplateForSave stores as owner is loaded, then the template is saved, and only
            // then does the list search run.
            SetSearchParameters();
            await GetCurrentUser();
            // A template is saved only when the parameters carry a TemplateId.
            if (_searchParameters != null && !string.IsNullOrWhiteSpace(_searchParameters.TemplateId))
            {
                await SaveTemplate();
            }
            Search();
        }

        /// <summary>
        /// Builds the template before marking busy. A cancellation during Save is swallowed, and
        /// other exceptions propagate after RemoveIsBusy.
        /// </summary>
        private async Task SaveTemplate()
        {
            var template = GetTemplateForSave();

            AddIsBusy();
            try
            {
                if (template != null)
                {
                    await template.Save();
                }
            }
            catch (OperationCanceledException)
            {
                //IGNORED: Nothing to Catch here.
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Maps the parameters and tree state into a template model, with PcdId taken from
        /// TemplateId. On the SearchAsync path TemplateId is non-blank, so IsNewTemplate comes out
        /// false.
        /// </summary>
        private PortPlanningSearchTemplateViewModel GetTemplateForSave()
        {
            var model = new PortPlanningSearchTemplate();
            model.OverviewSearchParameter = new PortPlanningSearchParameters();
            model.UserId = _userId;

            if (_searchParameters != null)
            {
                model.Name = _searchParameters.TemplateName;
                model.OverviewSearchParameter.FromDate = _searchParameters.FromDate;
                model.OverviewSearchParameter.ToDate = _searchParameters.ToDate;
                model.PcdId = _searchParameters.TemplateId;
                model.OverviewSearchParameter.AlertPriority = GetSelectedAlertPriorityIds();
            }

            if (_vesselTree != null)
            {
                model.OverviewSearchParameter.MenuType = _vesselTree.GetMenuType();
                model.OverviewSearchParameter.Identifier = _vesselTree.GetIdentifier();
                model.OverviewSearchParameter.VesselId = _vesselTree.GetVesselId();
                model.OverviewSearchParameter.VesselTreeText = _vesselTree.GetDisplayText();
                model.OverviewSearchParameter.VesselTreeObject = _vesselTree.GetFilterParents();
            }

            // Country entities are copied only when the country list has entries.
            if (_searchParameters.CountryList != null && _searchParameters.CountryList.Any())
            {
                model.OverviewSearchParameter.TemplateCountryObject = _searchParameters.CountryList.Select(country => country.Entity).ToList();
            }

            var template = new PortPlanningSearchTemplateViewModel(model, NavigationContext);
            template.IsNewTemplate = string.IsNullOrWhiteSpace(model.PcdId);
            return template;
        }
        /// <summary>
        /// Copies the last start parameter's menu item into SelectedVessel, which runs
        /// OnSelectedVesselChanged if the value differs.
        /// </summary>
        private void ChangeSelectedVessel()
        {         
            if (null != _parameter)
            {
                SelectedVessel = _parameter.MenuItem;
            }
        }

        private void OnSelectedVesselChanged()
        {

        }

        #endregion

        #region OverviewSearch

        private bool CanOverviewSearch()
        {
            return true;
        }

        private void OverviewSearch()
        {
            // GetSearchParameters passes this instance's ID as ParentId, the same token the
            // constructor registers messages under, together with the current SearchParameters.
            VMService.ModuleNavigationService.PortPlanning.NavigateOverviewSeachDialog(NavigationContext, GetSearchParameters());
        }

        private Dictionary<string, object> GetSearchParameters()
        {
            var searchParameters = new Dictionary<string, object>
            {
                { "ParentId", ID },
                { "SearchRequest", _searchParameters }
            };
            return searchParameters;
        }
        #endregion

        #region Data
        /// <summary>
        /// Creates the list once. Its refresh callback feeds OnRefreshComplete, and its open
        /// request feeds OpenPortPlanning.
        /// </summary>
        private void InitialiseVesselList()
        {
            if (_vesselList == null)
            {
                VesselList = new EvraTo.Framework.PortPlanning.ViewModel.Data.PortVesselsScrollCollectionViewModel(NavigationContext)
                {
                    OnRefreshed = OnRefreshComplete,
                    OnOpenPortPlanning = OpenPortPlanning
                };
            }
        }

        /// <summary>
        /// Marks list rows that have a linked dry dock. It does nothing when the list is empty or
        /// missing.
        /// </summary>
        private async Task GetLinkedDryDockDetails()
        {
            if (VesselList != null && VesselList.Any())
            {
                AddIsBusy();

                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();

                try
                {
                    // Sends every row's PosId as a related id, together with the vessel id when
                    // one is set, for the port-of-call to port-planning association.
                    List<LinkedDryDockReponse> response = await VMService.DataService.VesselServiceCoreAPI.GetLinkedDryDockDetails(new LinkedModuleDetailRequest()
                    {
                        RelatedIds = VesselList != null && VesselList.Any() ? VesselList.Select(x => x.PosId).ToList() : null,
                        VesselId = _searchParameters != null && !string.IsNullOrWhiteSpace(_searchParameters.VesselId) ? _searchParameters.VesselId : null,
                        IsSource = false,
                        RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.PortsofCall),
                        AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.PortPlanning)
                    }, token);

                    if (response != null && response.Any())
                    {
                        if (VesselList != null && VesselList.Any())
                        {
                            // Matches response rows to list rows by VmaRelatedPkId == PosId and
                            // copies the first match's YrdId. With rows P1 and P2 and one response
                            // for P2, only P2 is flagged. Unmatched rows keep their previous
                            // values.
                            VesselList.ForEach(x =>
                          {
                              var resp = response.Where(r => r.VmaRelatedPkId == x.PosId).FirstOrDefault();
                              if (resp != null)
                              {
                                  x.IsDryDockMapped = true;
                                  x.YrdId = resp.YrdId;
                              }

                          });
                        }
                    }
                }
                catch (OperationCanceledException)
                {
                    //IGNORED: Nothing to Catch here.
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Called by the list with a PosId. It navigates with that row's vessel data and the tree's
        /// start and end dates. An unknown PosId does nothing.
        /// </summary>
        private void OpenPortPlanning(string posId)
        {
            if (_vesselList != null && _vesselList.Any(vessel => vessel.PosId == posId))
            {
                var port = _vesselList.FirstOrDefault(vessel => vessel.PosId == posId);
                var parameters = new Dictionary<string, object>
            {
                {"VesselId", port.VesselId },
                {"VesselName", port.VesselName },
                {"PosId", port.PosId },
                {"StartDate", _vesselTree.PortPlanningParameter.StartDate },
                {"EndDate", _vesselTree.PortPlanningParameter.EndDate},
            };
                VMService.ModuleNavigationService.PortPlanning.NavigatePortPlanning(parameters);
            }
        }

        /// <summary>
        /// The dry dock lookup is not awaited, so command states and the port list update without
        /// waiting for it.
        /// </summary>
        private void OnRefreshComplete()
        {
            _ = GetLinkedDryDockDetails();
            RaiseCommandChanges();

            if (_portSideList != null)
            {
                // The port list is reset and then refilled from the entities of the current list
                // rows, so it mirrors the latest result.
                _portSideList.Reset();

                if (_vesselList != null)
                {
                    _portSideList.AddNewPorts(_vesselList.Select(vessel => vessel.Entity).ToList());
                }
            }
        }

        private void InitialisePortSideList()
        {
            if (_portSideList == null)
            {
                PortSideList = new EvraTo.Framework.PortPlanning.ViewModel.Data.PortSideListCollection(NavigationContext)
                {
                    SelectedItemChanged = OnSelectedPortChanged
                };
            }
        }

        /// <summary>
        /// Narrows the list to the selected port's PortId. A cleared selection leaves the list as
        /// it is.
        /// </summary>
        private void OnSelectedPortChanged()
        {
            if (_portSideList != null && _portSideList.SelectedItem != null && _vesselList != null)
            {
                _vesselList.FilterByPorts(_portSideList.SelectedItem.PortId);
            }
        }

        #endregion

        #region Export
        private bool CanExportToExcel()
        {
            return _vesselList != null && _vesselList.Any();
        }

        private void ExportToExcel()
        {
            // The culture is switched before the file name is built, so ToShortDateString below
            // uses the grid's culture when that applies.
            SetCulture();

            IWorkbookFormatProvider workbookFormatProvider = new XlsxFormatProvider();

            System.Windows.Forms.SaveFileDialog ficheroGuardar = new System.Windows.Forms.SaveFileDialog();

            // Slashes and backslashes in the date become dashes. The time parts are not padded, so
            // an export at 14:05:09 ends in "14-5-9".
            ficheroGuardar.FileName = $"Port Planning_{DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-")} {DateTime.Now.Hour}-{DateTime.Now.Minute}-{DateTime.Now.Second}";
            // The file filter uses the first extension the xlsx provider supports.
            ficheroGuardar.Filter = $" Excel Files|*{workbookFormatProvider.SupportedExtensions.First()}";

            // Any result other than Cancel writes the file. Clearing the name on cancel suppresses
            // the success alert and the launch below.
            if (ficheroGuardar.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
            {
                using (Stream stream = ficheroGuardar.OpenFile())
                {
                    // The workbook is built from the static DataGrid, not from the view model's
                    // own list.
                    Workbook workbook = CreateWorkbook(DataGrid);
                    workbookFormatProvider.Export(workbook, stream);
                }
            }
            else
            {
                ficheroGuardar.FileName = string.Empty;
            }

            // The culture is restored before the alert and the launch of the saved file.
            RestoreCulture();
            if (ficheroGuardar != null && !string.IsNullOrEmpty(ficheroGuardar.FileName))
            {
                VMService.DialogService.AlertOnUI(MessageType.Confirmation, "Data exported succesfully");
                Process.Start(ficheroGuardar.FileName);
            }
        }

        /// <summary>
        /// Layout: the image header comes first, rows 4 and 5 hold the title and summary, and row 6
        /// is left empty. With column headers, group headers go in row 7, column headers in row 8
        /// and data from row 9; without them, data starts at row 7.
        /// </summary>
        private Workbook CreateWorkbook(RadGridView grid)
        {
            Workbook workbook = new Workbook();
            Worksheet worksheet = workbook.Worksheets.Add();
            // Turning off workbook history keeps the bulk cell writes from being recorded as undo
            // steps.
            workbook.History.IsEnabled = false;

            // Remove agent details column from excel
            IList<GridViewBoundColumnBase> visibleOrderedColumns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).ToList();
            // The list is already in the grid's display order, so spreadsheet column i matches the
            // i-th visible column; the column named "GridViewAgentDetails" is left out of the
            // export.
            visibleOrderedColumns.RemoveAll(x => x.Name.Equals("GridViewAgentDetails"));

            //Set image to the header
            worksheet = SpreadsheetHelper.AddImageHeader(worksheet, visibleOrderedColumns.Count);
            worksheet = SpreadsheetHelper.SetWidthOfColumns(worksheet, grid.GroupDescriptors.Count, visibleOrderedColumns);
            worksheet = SetFormatForColumn(worksheet, visibleOrderedColumns);

            int dataStartRowIndex = 4;
            SetFleetHeaders(worksheet, dataStartRowIndex, 0, grid.Items, visibleOrderedColumns);
            // The jump from 4 to 7 skips rows 5 and 6, which SetFleetHeaders fills with the
            // summary and a spacer height.
            dataStartRowIndex = 7;

            if (grid.ShowColumnHeaders)
            {
                // Group header cells start at column index 17, not at the first exported column.
                AddGroupHeaderRow(workbook, worksheet, dataStartRowIndex, 17, GetGroupHeaderDetails(grid, visibleOrderedColumns));
                dataStartRowIndex = 8;
                AddHeaderRow(workbook, worksheet, dataStartRowIndex, visibleOrderedColumns);
                dataStartRowIndex = 9;
            }

            AddDataRows(workbook, worksheet, dataStartRowIndex, 0, grid.Items, visibleOrderedColumns);
            return workbook;
        }

        /// <summary>
        /// Returns group name → (header text, number of exported columns in that group). For
        /// example, group G with header H and three exported columns maps to ("H", 3). Groups with
        /// no exported column, or absent from ColumnGroups, are left out. Group names in
        /// ColumnGroups must be unique, because ToDictionary throws on a duplicate key.
        /// </summary>
        private Dictionary<string, Tuple<string, int>> GetGroupHeaderDetails(RadGridView grid, IList<GridViewBoundColumnBase> columns)
        {
            if (grid.ColumnGroups == null || grid.ColumnGroups.Count == 0)
                return null;

            Dictionary<string, object> headerByGroupName = grid.ColumnGroups.Where(g => !string.IsNullOrEmpty(g.Name))
             .ToDictionary(g => g.Name, g => g.Header);

            Dictionary<string, Tuple<string, int>> groups = columns.Where(c => !string.IsNullOrWhiteSpace(c.ColumnGroupName))
                 .GroupBy(c => c.ColumnGroupName)
                 .Where(g => headerByGroupName.ContainsKey(g.Key))
                 .ToDictionary(g => g.Key, g => new Tuple<string, int>(headerByGroupName[g.Key]?.ToString() ?? string.Empty, g.Count()));

            return groups;
        }

        /// <summary>
        /// Writes each group as one merged range. Starting at 17 with groups of 2 and 3 columns,
        /// the first spans 17–18 and the second 19–21, because the index is advanced by size minus
        /// 1 and then by 1. Groups sit side by side, whatever their columns' positions.
        /// </summary>
        private void AddGroupHeaderRow(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, Dictionary<string, Tuple<string, int>> groups)
        {
            if (groups != null && groups.Count > 0)
            {
                // 30.75 pt becomes 41 px through PointToPixelConverter.
                worksheet.Rows[startRowIndex].SetHeight(new RowHeight(PointToPixelConverter(30.75), true));

                CellStyle style;
                // The style is reused if AddHeaderRow or an earlier call already added it, because
                // adding the same name twice is avoided here.
                if (!workbook.Styles.Contains("GridHeaderRowStyle"))
                {
                    style = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
                }
                else
                {
                    style = workbook.Styles.GetByName("GridHeaderRowStyle");
                }

                style = SpreadsheetHelper.SetGridHeaderRowStyle(style);

                foreach (var group in groups)
                {
                    CellIndex startingIndex = new CellIndex(startRowIndex, startColumnIndex);
                    CellIndex endingIndex = new CellIndex(startRowIndex, startColumnIndex += (group.Value.Item2 - 1));

                    worksheet.Cells[startingIndex, endingIndex].SetValue(group.Value.Item1);
                    worksheet.Cells[startingIndex, endingIndex].SetStyleName("GridHeaderRowStyle");
                    worksheet.Cells[startingIndex, endingIndex].SetFontSize(PointToPixelConverter(11));
                    worksheet.Cells[startingIndex, endingIndex].Merge();

                    startColumnIndex++;
                }
                startRowIndex++;
            }
        }




        /// <summary>
        /// Formats as many sheet columns as there are exported columns: Arial, text format "@" so
        /// values stay text, wrapped, 8 pt. Left and Right alignment carry over from the grid
        /// column, and every other alignment, including Justify, becomes Center.
        /// </summary>
        public Worksheet SetFormatForColumn(Worksheet worksheet, IList<GridViewBoundColumnBase> columns)
        {
            CellValueFormat stringFormat1 = new CellValueFormat("@");
            ThemableFontFamily fontFamily = new ThemableFontFamily(new FontFamily("Arial"));

            for (int i = 0; i < columns.Count; i++)
            {
                worksheet.Columns[i].SetFontFamily(fontFamily);
                worksheet.Columns[i].SetFormat(stringFormat1);

                worksheet.Columns[i].SetIsWrapped(true);
                worksheet.Columns[i].SetFontSize(PointToPixelConverter(8));
                var textAlignment = columns[i].TextAlignment;

                if (textAlignment == System.Windows.TextAlignment.Left)
                {
                    worksheet.Columns[i].SetHorizontalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadHorizontalAlignment.Left);
                }
                else if (textAlignment == System.Windows.TextAlignment.Right)
                {
                    worksheet.Columns[i].SetHorizontalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadHorizontalAlignment.Right);
                }
                else
                {
                    worksheet.Columns[i].SetHorizontalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadHorizontalAlignment.Center);
                }

            }
            return worksheet;
        }

        /// <summary>
        /// Row heights for rows 4 to 9 are set at fixed indexes, not relative to startRowIndex.
        /// </summary>
        private void SetFleetHeaders(Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            worksheet.Rows[4].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));
            worksheet.Rows[5].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));
            worksheet.Rows[6].SetHeight(new RowHeight(PointToPixelConverter(15), true));
            worksheet.Rows[7].SetHeight(new RowHeight(PointToPixelConverter(15.75), true));
            worksheet.Rows[8].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));
            worksheet.Rows[9].SetHeight(new RowHeight(PointToPixelConverter(35.5), true));

            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].Merge();
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetIsBold(true);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetFontSize(PointToPixelConverter(13));

            var vesselFleet = "Port Planning";
            // Appends the tree's display text only when the parameters report HasDisplayText.
            if (_searchParameters != null && _searchParameters.HasDisplayText)
            {
                vesselFleet = vesselFleet + " | " + _searchParameters.VesselTreeText;
            }
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetValue(vesselFleet);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetHorizontalAlignment(RadHorizontalAlignment.Left);

            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].SetIsBold(true);
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].SetFontSize(PointToPixelConverter(13));


            // The count is the number of rows in VesselList, or 0 when there is no list.
            worksheet.Cells[new CellIndex(5, 0)].SetValue("Vessels - All Ports (" + Convert.ToString(_vesselList != null ? _vesselList.Count() : 0) + ")");            

            if (_searchParameters != null)
            {
                // Dates use the current thread culture, which ExportToExcel may have switched to
                // the grid's.
                worksheet.Cells[new CellIndex(5, 1)].SetValue("From Date: " + Convert.ToString(_searchParameters.FromDate.ToShortDateString()));
                worksheet.Cells[new CellIndex(5, 2)].SetValue("To Date: " + Convert.ToString(_searchParameters.ToDate.ToShortDateString()));
            }

            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 2)].SetHorizontalAlignment(RadHorizontalAlignment.Left);
        }


        /// <summary>
        /// Writes one row per grid item, 20 pt high, with each cell read through the bound column's
        /// GetValueForItem. The style is added unconditionally, which relies on a fresh workbook
        /// per export.
        /// </summary>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            CellStyle style = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);
            style = SpreadsheetHelper.SetGridDataRowStyle(style);

            for (int itemIndex = 0; itemIndex < items.Count; itemIndex++)
            {
                int rowIndex = startRowIndex + itemIndex;
                worksheet.Rows[rowIndex].SetHeight(new RowHeight(PointToPixelConverter(20), true));

                for (int columnIndex = 0; columnIndex < columns.Count; columnIndex++)
                {
                    object value = columns[columnIndex].GetValueForItem(items[itemIndex]);
                    int finalColumn = startColumnIndex + columnIndex;

                    // Header.Equals compares against a string, so a TextBlock header never matches
                    // these special cases. A "GROUP ID" value must be non-null, because ToString
                    // is called on it.
                    if (columns[columnIndex].Header.Equals("GROUP ID"))
                    {
                        worksheet.Cells[rowIndex, finalColumn].SetValue("V" + value.ToString());
                    }
                    else if (columns[columnIndex].Header.Equals("ACK. STATUS"))
                    {
                        var vesselOperationalIndexScrollViewModel = (PortPlanningOverviewResponseViewModel)value;
                        // "Pending" when HasPortAlert and ISAckAlert hold and
                        // AlertAcknowledgementPending is true, "Acknowledged" when those two hold
                        // and it is false or null, otherwise empty text.
                        var operationalIndex = vesselOperationalIndexScrollViewModel.HasPortAlert && vesselOperationalIndexScrollViewModel.ISAckAlert
                            ? vesselOperationalIndexScrollViewModel.AlertAcknowledgementPending == true ? "Pending" : "Acknowledged"
                            : "";
                        worksheet.Cells[rowIndex, finalColumn].SetValue(operationalIndex.ToString());
                    }

                    else
                    {
                        worksheet.Cells[rowIndex, finalColumn].SetValue(value != null ? value.ToString() : string.Empty);
                    }

                    worksheet.Cells[rowIndex, finalColumn].SetStyleName("GridDataRowStyle");
                }
            }
        }

        /// <summary>
        /// Accepts only 3-character flag ids and returns null for anything else. The png is read
        /// from the Flags folder of the resource assembly, and the image is anchored at the given
        /// cell with offsets 60 and 8, sized 18 by 10 pt.
        /// </summary>
        public FloatingImage GetVesselFlagImage(Worksheet worksheet, string flagId, int rowIndex, int columnIndex)
        {
            if (string.IsNullOrWhiteSpace(flagId))
            {
                return null;
            }

            if (flagId.Length != 3)
            {
                return null;
            }

            FloatingImage image = new FloatingImage(worksheet, new CellIndex(rowIndex, columnIndex), 60, 8);
            string resourcePath = "pack://application:,,,/EvraTo.Framework.Resource;component/Images/Flags/" + flagId + ".png";
            var assets = System.Windows.Application.GetResourceStream(new Uri(resourcePath));
            image.ImageSource = new Telerik.Windows.Documents.Media.ImageSource(assets.Stream, "png");
            image.Width = PointToPixelConverter(18);
            image.Height = PointToPixelConverter(10);
            return image;
        }

        /// <summary>
        /// TextBlock headers export their Text and other headers their ToString. An "AGENT DETAILS"
        /// cell gets its value but skips the header style because of the continue.
        /// </summary>
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int rowindex, IList<GridViewBoundColumnBase> columns)
        {
            var startColumnIndex = 0;

            worksheet.Rows[rowindex].SetHeight(new RowHeight(PointToPixelConverter(30.75), true));

            CellStyle style;
            if (!workbook.Styles.Contains("GridHeaderRowStyle"))
            {
                style = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
            }
            else
            {
                style = workbook.Styles.GetByName("GridHeaderRowStyle");
            }

            style = SpreadsheetHelper.SetGridHeaderRowStyle(style);

            for (int columnIndex = 0; columnIndex < columns.Count; columnIndex++)
            {
                if (columns[columnIndex].Header is TextBlock)
                {
                    worksheet.Cells[rowindex, startColumnIndex + columnIndex].SetValue((columns[columnIndex].Header as TextBlock).Text);
                }
                else
                {
                    worksheet.Cells[rowindex, startColumnIndex + columnIndex].SetValue(columns[columnIndex].Header.ToString());
                    if (columns[columnIndex].Header.Equals("AGENT DETAILS"))
                    {
                        continue;
                    }
                }

                worksheet.Cells[rowindex, startColumnIndex + columnIndex].SetStyleName("GridHeaderRowStyle");
            }
        }

        /// <summary>
        /// Converts points to pixels at 96 DPI, where 1 pt is 4/3 px. For example, 15 pt gives 20
        /// px and 30.75 pt gives 41 px.
        /// </summary>
        private double PointToPixelConverter(double point)
        {
            double pixel = point / 0.75;
            return pixel;
        }
        /// <summary>
        /// Acts only when the grid respects its localization language, and it needs DataGrid to be
        /// set. The old culture is saved only when it differs, so RestoreCulture does nothing when
        /// no switch took place.
        /// </summary>
        private void SetCulture()
        {
            if (DataGrid.IsLocalizationLanguageRespected)
            {
                CultureInfo culture = null;
                culture = DataGrid.Language.GetSpecificCulture();
                if (!string.Equals(Thread.CurrentThread.CurrentCulture.Name, culture.Name, StringComparison.OrdinalIgnoreCase))
                {
                    cultureToRestore = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = culture;
                }
            }
        }

        private void RestoreCulture()
        {
            if (cultureToRestore != null)
            {
                Thread.CurrentThread.CurrentCulture = cultureToRestore;
                cultureToRestore = null;
            }
        }

        /// <summary>
        /// ApplyFilterAction is detached while the tree expands to the requested node, so no search
        /// runs from that event until OnNodeSelected reattaches it.
        /// </summary>
        private void SetVesselNode()
        {
            if (_vesselTree != null)
            {
                VesselTree.ApplyFilterAction -= ApplyFilterAction;
                VesselTree.OnNodeSelected = OnNodeSelected;
            }

            SelectVesselTreeItem();
        }

        /// <summary>
        /// One-shot: it reattaches ApplyFilterAction, clears the node callback so later selections
        /// go through the event only, and runs the first search.
        /// </summary>
        private void OnNodeSelected()
        {
            if (_vesselTree != null)
            {
                VesselTree.ApplyFilterAction += ApplyFilterAction;
                VesselTree.OnNodeSelected = null;

                ApplyFilterAction(VesselTree.PortPlanningParameter);
            }
        }

        private void SelectVesselTreeItem()
        {
            if (_selectedUserMenuItem != null && _vesselTree != null)
            {
                _vesselTree.ExpandTill(_selectedUserMenuItem);
            }
        }
        #endregion


        #region Sentinel

        /// <summary>
        /// Returns early in vessel view and leaves VesselSentinelValue as it was. A blank id or a
        /// canceled call yields an empty sentinel view model.
        /// </summary>
        private async Task GetVesselSentinelValue(string vesselId)
        {
            if (IsVesselView)
            {
                return;
            }

            AddIsBusy();

            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            VesselSentinelValue vesselSentinelValue = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    vesselSentinelValue = await VMService.DataService.SSSentinelAPI.GetVesselSentinelValueById(vesselId, token);
                }
            }
            catch (OperationCanceledException)
            {
                //IGNORED: Nothing to catch here.
            }
            finally
            {
                RemoveIsBusy();
            }

            if (vesselSentinelValue != null)
            {
                VesselSentinelValue = new VesselSentinelValueViewModel(vesselSentinelValue, NavigationContext);
            }
            else
            {
                VesselSentinelValue = new VesselSentinelValueViewModel(NavigationContext);
            }
        }

        #endregion

        #region Reports
        /// <summary>
        /// One dropdown with a single "Port Planning Listing" entry bound to the print command.
        /// </summary>
        private MenuItem GetReports()
        {
            var reportsGroup = new MenuItem();

            var portPlanningReports = new MenuItemDropDownButton("Port Planning", "PrintGeometry", new MenuItem[]
            {
                new MenuItem("Port Planning Listing", "Port Planning Listing", null, PrintPortCallListingReportCommand, null)
            })
            {
                DisplaySize = DisplaySize.Expanded
            };

            reportsGroup.Items.Add(portPlanningReports);

            return reportsGroup;
        }

        private bool CanPrintPortCallListingReport()
        {
            // The report reads the tree parameter's StartDate and EndDate, so the command stays
            // disabled until the tree has a parameter.
            return _vesselTree != null && _vesselTree.PortPlanningParameter != null;
        }

        private void PrintPortCallListingReport()
        {
            // Opens a chooser offering PDF and Excel. The chosen type comes back through
            // PortPlanningListingExportToPdfAndExcelFormat.
            VMService.ModuleNavigationService.Common.NavigateToExportToPdfAndExcelView(NavigationContext, "Port Planning Listing",
            new List<ReportExportTypes> { ReportExportTypes.PDF, ReportExportTypes.Excel }, PortPlanningListingExportToPdfAndExcelFormat);
        }

        private void PortPlanningListingExportToPdfAndExcelFormat(ReportExportTypes types)
        {
            // The report runs without being awaited, so the chooser's callback returns at once.
            _ = PortPlanningListingReportAsync(types);
        }

        private async Task PortPlanningListingReportAsync(ReportExportTypes reportFormat)
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                ReportLight reportRequest;
                // Excel uses the PORTPLANNINGEXCEL definition, and any other format uses
                // PORTPLANNING.
                if (reportFormat == ReportExportTypes.Excel)
                {
                    reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(
                        EnumsHelper.GetKeyValue(ReportMaster.PORTPLANNINGEXCEL), token);
                }
                else
                {
                    reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(
                        EnumsHelper.GetKeyValue(ReportMaster.PORTPLANNING), token);
                }

                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = reportFormat;

                    // Parameters are matched by substring and the checks are not exclusive, so a
                    // name containing two of these keys takes the later value.
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@UserId"))
                        {
                            reportParameter.ValueToSet = new List<object>() {_userId };
                        }
                        if (reportParameter.ParameterName.Contains("@MenuType"))
                        {
                            reportParameter.ValueToSet = new List<object>() { _vesselTree.GetMenuType() };
                        }
                        if (reportParameter.ParameterName.Contains("@Identifier"))
                        {
                            reportParameter.ValueToSet = new List<object>() { _vesselTree.GetIdentifier() };
                        }
                        if (reportParameter.ParameterName.Contains("@VesselId"))
                        {
                            reportParameter.ValueToSet = new List<object>() { _vesselTree.GetVesselId() };
                        }
                        if (reportParameter.ParameterName.Contains("@FromDate"))
                        {
                            // Only the date part is kept, with Kind set to Unspecified.
                            reportParameter.ValueToSet = new List<object>()
                            {
                                new DateTime(_vesselTree.PortPlanningParameter.StartDate.Value.Date.Ticks, DateTimeKind.Unspecified)
                            };
                        }
                        if (reportParameter.ParameterName.Contains("@ToDate"))
                        {
                            reportParameter.ValueToSet = new List<object>()
                            {
                                new DateTime(_vesselTree.PortPlanningParameter.EndDate.Value.Date.Ticks, DateTimeKind.Unspecified)
                            };
                        }
                    }

                    // The progress indicator must exist before the export, because it is passed to
                    // ExportVesselReport.
                    CreateProgress();

                    await new VesselReportServices().ExportVesselReport(reportRequest,
                        Progress, token);
                }
                else
                {
                    // No report definition was found for the chosen format.
                    VMService.DialogService.AlertOnUI(MessageType.Error, "No details found.");
                }
            }
            catch (OperationCanceledException)
            {
                //IGNORED: Nothing to catch here.
            }
            finally
            {
                RemoveIsBusy();
                // Cleanup runs here and also on ProgressComplete. The null check in CleanupProgess
                // makes the second call a no-op.
                CleanupProgess();
            }
        }

        /// <summary>
        /// Creates the indicator only when none exists and subscribes to its completion, which
        /// CleanupProgess later detaches.
        /// </summary>
        private void CreateProgress()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        private void CleanupProgess()
        {
            if (Progress != null)
            {
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        #endregion


        #region Cleanup

        /// <summary>
        /// Called by RefreshAsync. It sets the field directly, so no VesselTree change notification
        /// is raised, and the next InitialseVesselTree builds a new tree.
        /// </summary>
        private void CleanupVesselTree()
        {
            if (_vesselTree != null)
            {
                _vesselTree.Cleanup();
                _vesselTree = null;
            }
        }

        public override void Cleanup()
        {
            // Unregisters first, so no search parameters arrive while children are being released.
            Messenger.Default.Unregister<PortPlanningSearchParametersViewModel>(this, ID, SearchByParameters);

            if (_priorityList != null)
            {
                _priorityList.Cleanup();
                _priorityList = null;
            }

            if(_filterPriorityList != null)
            {
                _filterPriorityList.Clear();
                _filterPriorityList = null;
            }

            if (_filters != null)
            {
                _filters.Cleanup();
                _filters = null;
            }

            if (_portSideList != null)
            {
                _portSideList.Cleanup();
                _portSideList = null;
            }

            if (_actions != null)
            {
                _actions.Cleanup();
                _actions = null;
            }

            if (_reportsGroup != null)
            {
                _reportsGroup.Cleanup();
                _reportsGroup = null;
            }

            if (_vesselTree != null)
            {
                // Handlers are detached before the tree is cleaned up, so it holds no references
                // back into this view model.
                VesselTree.ApplyFilterAction -= ApplyFilterAction;
                VesselTree.BlueRibbonFilterChanged -= ApplyBlueRibbonFilterActions;
                _vesselTree.Cleanup();
                _vesselTree = null;
            }

            if (_vesselList != null)
            {
                _vesselList.Cleanup();
                _vesselList = null;
            }

            if (_parameter != null)
            {
                _parameter.Cleanup();
                _parameter = null;
            }

            if (_searchParameters != null)
            {
                _searchParameters.Cleanup();
                _searchParameters = null;
            }

            if (_vesselSentinelValue != null)
            {
                _vesselSentinelValue.Cleanup();
                _vesselSentinelValue = null;
            }

            // The command fields are cleared, so any later access to these properties would build
            // new commands.
            _exportToExcelCommand = null;
            _printPortCallListingReportCommand = null;
            _overviewSearchCommand = null;

            _selectedVessel = null;
            _selectedVesselItem = null;
            base.Cleanup();
        }
        #endregion
    }
}
