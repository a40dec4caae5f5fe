/*
 * Drives a screen for reviewing and adjusting spare-part stock held at inventory locations for one
 * component of one vessel. Refresh reads the navigation dictionary and sets up the side filter;
 * choosing a vessel runs GetVesselDataAsync, which loads header, position, component, hierarchy,
 * child-component and lookup data concurrently and then runs Search to fill
 * InventoryLocationsList. Row edits call RaiseCommandChanges so Save and Cancel track dirty or new
 * rows, and saving splits each modified row into one record per stock condition (new,
 * reconditioned, used) sent in a single request. Parts picked on another screen come back through
 * the messenger, keyed by this view model's ID, and are merged into the list. Export writes an
 * xlsx workbook from the grid held in the static dataGrid field, using a fixed header layout above
 * the grid rows.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Forms;
using System.Windows.Media;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares.InventoryUpdate;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Constants;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Helpers;
using MenuItem = EvraTo.Framework.Common.ViewModel.Menu.MenuItem;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares.InventoryUpdateByComponent
{
    /// <summary>
    /// Busy counting, cancellation tokens, dirty flags, ID, NavigationContext and VMService are
    /// inherited members; the methods below lean on them rather than keeping their own equivalents.
    /// </summary>
    public class InventoryUpdateByComponentViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Set in Refresh from the vessel passed in and in GetVesselDataAsync from the side
        /// filter's menu item; sent as VesId in search and save requests and required by the
        /// hierarchy and child-component lookups.
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// Read from the "SystemAreaKey" entry; NavigateComponentDetail does nothing while it is
        /// blank, and the hierarchy lookup sends it as the system area in its alternative branch.
        /// </summary>
        private string _categoryId;

        /// <summary>
        /// Created once when no side filter exists yet; on later refreshes it is replaced by the
        /// filter's own parameter so both refer to the same object.
        /// </summary>
        private PlannedMaintenanceStartParameter _param;

        /// <summary>
        /// Read from the "ParentId" entry; used as the messenger token when Refresh signals back to
        /// the screen that opened this one from component selection.
        /// </summary>
        private string _parentId;

        /// <summary>
        /// Read from the "ParentComponentIdKey" entry; only referenced by the alternative branch of
        /// GetComponentAreaHierarchyPath.
        /// </summary>
        private string _parentComponentId;

        /// <summary>
        /// Built in Initialise; the exposing property has no setter, so the change is announced
        /// manually right after it is assigned.
        /// </summary>
        private List<MenuItem> _contextMenu;


        /// <summary>
        /// Side detail panel for the selected row; its IsEnabled follows whether the inventory list
        /// has any rows.
        /// </summary>
        private InventoryLocationSideDetailViewModel _spareDetailsView;

        /// <summary>
        /// Created lazily by Search or AddPartToLocation, which also attach the collection event
        /// handlers; Cleanup detaches them before discarding it.
        /// </summary>
        private InventoryStockDetailsEditableCollection _inventoryLocationsList;

        private VesselPostionViewModel _vesselNextPosition;

        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        private UserMenuItem _selectedVessel;

        private VesselSideFilterViewModel _sideFilterView;

        private List<ComponentHierarchyResponseViewModel> _componentAreaHierarchyList;

        private ComponentSearchResponseViewModel _componentDetail;

        /// <summary>
        /// Reset to false on every Refresh; when true, Search fills the request's ParentPtrId with
        /// the current component id.
        /// </summary>
        private bool _showChildComponentInventories;

        /// <summary>
        /// Reset to false on every Refresh; copied straight into the search request and printed as
        /// Yes/No in the export header.
        /// </summary>
        private bool _showZeroStockInventory;

        private string _componentId;

        /// <summary>
        /// Only assigned when both vessel and component ids are present, so otherwise it keeps
        /// whatever value it last had.
        /// </summary>
        private bool _hasChildComponents;

        /// <summary>
        /// Non-null only between SetCulture and RestoreCulture, and only when the export switched
        /// the thread culture; RestoreCulture uses it as the signal that something must be put
        /// back.
        /// </summary>
        private CultureInfo cultureToRestore;

        /// <summary> Black border definition. </summary>
        private CellBorder borderBlack;

        /// <summary> A DependencyProperty as the backing store for VGridViewProperty. </summary>
        public static readonly DependencyProperty VGridViewProperty = DependencyProperty.RegisterAttached(
            "DataGrid",
            typeof(VGridView),
            typeof(InventoryUpdateByComponentViewModel),
            new FrameworkPropertyMetadata(OnDataGridChanged));

        /// <summary> Defines the Grid View object to be changed .</summary>
        private static VGridView dataGrid = null;

        /// <summary>
        /// Holds only the lookups whose code matches InventoryLocationContainerType, filtered in
        /// GetAttributeLookupList.
        /// </summary>
        private List<MaintenanceAttributeLookup> _commentCategories;

        /// <summary>
        /// Read-only; Initialise raises the change notification itself after filling the backing
        /// field.
        /// </summary>
        public List<MenuItem> ContextMenu => _contextMenu;

        /// <summary>
        /// Assigned in Initialise and released in Cleanup, which sets it to null.
        /// </summary>
        public InventoryLocationSideDetailViewModel SpareDetailsView
        {
            get
            {
                return _spareDetailsView;
            }
            set
            {
                // The MVVM Light Set helper assigns the field and raises PropertyChanged only when
                // the new value differs from the old one.
                Set(() => SpareDetailsView, ref _spareDetailsView, value);
            }
        }

        /// <summary>
        /// Bound to the grid; note that replacing the instance elsewhere requires wiring the
        /// PropertiesChanged, CollectionChanged and SelectedItemChanged handlers again, as Search
        /// does.
        /// </summary>
        public InventoryStockDetailsEditableCollection InventoryLocationsList
        {
            get
            {
                return _inventoryLocationsList;
            }

            set
            {
                Set(() => InventoryLocationsList, ref _inventoryLocationsList, value);
            }
        }

        /// <summary>
        /// Replaced on every vessel load by GetVesselPosition, which cleans up the previous
        /// instance first.
        /// </summary>
        public VesselPostionViewModel VesselNextPosition
        {
            get
            {
                return _vesselNextPosition;
            }

            set
            {
                Set(() => VesselNextPosition, ref _vesselNextPosition, value);
            }
        }

        /// <summary>
        /// Created once by GetVesselHeaderDetail and reused, with only its VesselId changed, for
        /// later vessel loads.
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return _vesselHeaderDetail;
            }

            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        /// <summary>
        /// Taken from the side filter's MenuItem when vessel data loads; several navigation
        /// commands do nothing while it is null.
        /// </summary>
        public UserMenuItem SelectedVessel
        {
            get
            {
                return _selectedVessel;
            }

            set
            {
                Set(() => SelectedVessel, ref _selectedVessel, value);
            }
        }

        public VesselSideFilterViewModel SideFilterView
        {
            get
            {
                return _sideFilterView;
            }

            set
            {
                Set(() => SideFilterView, ref _sideFilterView, value);
            }
        }

        /// <summary>
        /// Sorted by descending Index after loading; null when no vessel or component is set or the
        /// lookup returns nothing.
        /// </summary>
        public List<ComponentHierarchyResponseViewModel> ComponentAreaHierarchyList
        {
            get
            {
                return this._componentAreaHierarchyList;
            }

            set
            {
                this.Set(() => this.ComponentAreaHierarchyList, ref this._componentAreaHierarchyList, value);
            }
        }

        /// <summary>
        /// Never left null after a load: GetComponentDetails assigns an empty view model when no
        /// details are found, so export and bindings can read it.
        /// </summary>
        public ComponentSearchResponseViewModel ComponentDetail
        {
            get
            {
                return this._componentDetail;
            }

            set
            {
                this.Set(() => this.ComponentDetail, ref this._componentDetail, value);
            }
        }

        /// <summary>
        /// Bound to a checkbox; changing it has no effect until the next Search builds a request.
        /// </summary>
        public bool ShowChildComponentInventories
        {
                get
                {
                    return this._showChildComponentInventories;
                }

                set
                {
                    this.Set(() => this.ShowChildComponentInventories, ref this._showChildComponentInventories, value);
                }
        }

        /// <summary>
        /// Bound to a checkbox; like the child-component flag it only influences the next search
        /// request.
        /// </summary>
        public bool ShowZeroStockInventory
        {
            get
            {
                return this._showZeroStockInventory;
            }

            set
            {
                this.Set(() => this.ShowZeroStockInventory, ref this._showZeroStockInventory, value);
            }
        }

        /// <summary>
        /// Shares its backing field with _componentId, which several methods read directly;
        /// assigning here therefore changes what CanSearch, the child check and saving use.
        /// </summary>
        public string ComponentId
        {
            get
            {
                return _componentId;
            }

            set
            {
                this.Set(() => ComponentId, ref _componentId, value);
            }
        }

        /// <summary>
        /// Filled by CheckIfChildComponentsExists during a vessel load.
        /// </summary>
        public bool HasChildComponents
        {
            get
            {
                return this._hasChildComponents;
            }

            set
            {
                Set(() => HasChildComponents, ref this._hasChildComponents, value);
            }
        }

        /// <summary>
        /// Filled from the attribute lookups in GetAttributeLookupList; cleared and nulled in
        /// Cleanup.
        /// </summary>
        public List<MaintenanceAttributeLookup> CommentCategories
        {
            get
            {
                return this._commentCategories;
            }

            set
            {
                this.Set(() => this.CommentCategories, ref this._commentCategories, value);
            }
        }

        /// <summary>
        /// Created on first access; its CanExecute is re-queried whenever RaiseCommandChanges runs,
        /// for example after a row property changes.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(
                                 () => SaveLocationDetails(), () => CanSave()));
            }
        }

        /// <summary>
        /// Enabled under the same rule as Save, namely any row that is dirty or new.
        /// </summary>
        public RelayCommand CancelCommand
        {
            get
            {
                return _cancelCommand ?? (_cancelCommand = new RelayCommand(
                                 () => CancelChanges(), () => CanCancel()));
            }
        }

        /// <summary>
        /// Has no CanExecute predicate, so it is enabled whenever it is bound.
        /// </summary>
        public RelayCommand AddLocationCommand
        {
            get
            {
                return _addLocationCommand ?? (_addLocationCommand = new RelayCommand(
                                 () => NavigateAddLocation()));
            }
        }

        /// <summary>
        /// Enabled only while a component id is set; RaiseCommandChanges re-evaluates it after a
        /// vessel load.
        /// </summary>
        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new RelayCommand(
                                 () => SearchInventories(), () => CanSearch()));
            }
        }

        /// <summary>
        /// Enabled only while the list has a selected row; SelectedItemChanged re-queries this
        /// single command.
        /// </summary>
        public RelayCommand AddPartToLocationCommand
        {
            get
            {
                return _addPartToLocationCommand ?? (_addPartToLocationCommand = new RelayCommand(
                                 () => NavigateAddPartToLocation(), () => CanAddPartToLocation()));
            }
        }

        /// <summary>
        /// Enabled only when a grid has been attached and the list has rows, since the export reads
        /// the static grid.
        /// </summary>
        public RelayCommand ExportComponentDetailsCommand
        {
            get
            {
                return _exportComponentDetailsCommand ?? (_exportComponentDetailsCommand = new RelayCommand(
                                 () => ExportComponentDetails(), () => CanExportComponentDetails()));
            }
        }

        /// <summary>
        /// Has no CanExecute predicate; NavigateChangeComponent itself ignores the call while no
        /// vessel is selected.
        /// </summary>
        public RelayCommand ChangeComponentCommand
        {
            get
            {
                return _changeComponentCommand ?? (_changeComponentCommand = new RelayCommand(
                                 () => NavigateChangeComponent()));
            }
        }

        /// <summary> The navigate component detail command. </summary>
        private RelayCommand _navigateComponentDetailCommand;

        /// <summary> Gets the navigate component detail command. </summary>
        /// <value> The navigate component detail command. </value>
        public RelayCommand NavigateComponentDetailCommand
        {
            // Created lazily like the other commands and nulled in Cleanup.
            get
            {
                return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(
                                 () => NavigateComponentDetail()));
            }
        }


        /// <summary> The save command. </summary>
        #region Commands

        private RelayCommand _saveCommand;

        /// <summary>
        /// These backing fields are filled on first access by the command getters and set back to
        /// null in Cleanup; a getter accessed after Cleanup would create a fresh command.
        /// </summary>
        private RelayCommand _cancelCommand;

        private RelayCommand _addLocationCommand;

        private RelayCommand _searchCommand;

        private RelayCommand _addPartToLocationCommand;

        private RelayCommand _exportComponentDetailsCommand;

        private RelayCommand _changeComponentCommand;
        #endregion

        /// <summary>
        /// Sets the data grid.
        /// </summary>
        /// <param name="element">The element .</param>
        /// <param name="value"> The value.</param>
        public static void SetDataGrid(DependencyObject element, VGridView value)
        {
            // Setting the attached property fires OnDataGridChanged through the registered
            // metadata callback, which is how the view hands its grid to this view model.
            element.SetValue(VGridViewProperty, value);
        }

        /// <summary> Gets Data grid. </summary>
        /// <param name="element"> The element. </param>
        /// <returns>  The data grid. </returns>
        public static VGridView GetDataGrid(DependencyObject element)
        {
            // Returns whatever grid value is stored on the element; the view model itself reads
            // the static field instead.
            return (VGridView)element.GetValue(VGridViewProperty);
        }

        /// <summary>
        /// On Data Grid Changed
        /// </summary>
        /// <param name="obj">DependencyObject</param>
        /// <param name="args">Changed Event Arguments</param>
        public static void OnDataGridChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            // The callback receives the element the property was set on, not the new value, so the
            // static field holds that element when it is a VGridView and null otherwise; being
            // static, it is shared by every instance and the last assignment wins.
            dataGrid = obj as VGridView;
        }

        /// <summary>
        /// The base constructor receives the tab title twice plus an icon resource key.
        /// </summary>
        public InventoryUpdateByComponentViewModel()
            : base("Update Inventory", "Update Inventory", new ResourceIcon("PartsGeometry"))
        {
            // The ID token limits delivery to lists of parts sent under this view model's ID;
            // Cleanup removes this registration.
            Messenger.Default.Register<List<InventoryDetailResponse>>(this, ID, AddPartToLocation);
            // Sample component and an empty list are only created for the designer so the layout
            // shows content at design time.
            if (IsInDesignMode)
            {
                ComponentDetail = new ComponentSearchResponseViewModel(new ComponentSearchResponse
                {
                    ComponentName = "Main Engine",
                    MakerName = "Maker - Hyundai",
                    Designer = "Designer - Hyundai",
                    Model = "Model - Hyundai",
                    ComponentPosition = "Position 1"
                }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
                InventoryLocationsList = new InventoryStockDetailsEditableCollection(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
            }

            // Opaque black thin border reused for the bottom, left and right edges of every
            // exported data cell.
            borderBlack = new CellBorder(
               CellBorderStyle.Thin,
               new ThemableColor(Color.FromArgb(255, 0, 0, 0)));
        }

        /// <summary>
        /// SpareDetailsView must be created before InitialiseContextMenu runs, because the menu
        /// takes its second item from the panel's ShowDetailsMenu.
        /// </summary>
        protected override void Initialise()
        {

            SpareDetailsView = new InventoryLocationSideDetailViewModel(NavigationContext, false);
            // Evaluated again on every collection change by OnInventoryLocationListChanged.
            SpareDetailsView.IsEnabled = InventoryLocationsList != null && InventoryLocationsList.Any();

            _contextMenu = InitialiseContextMenu();
            RaisePropertyChanged(() => ContextMenu);
        }

        /// <summary>
        /// Expects a dictionary with optional keys such as "SelectedVesselKey", "ComponentId",
        /// "SystemAreaKey", "ParentId", "FromSelectComponent" and "ParentComponentIdKey"; any other
        /// parameter type leaves the vessel null and only resets the flags and filter.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            UserMenuItem vessel = null;
            bool _fromselect = false;
            // Both filter flags start cleared on each navigation so a previous search's options do
            // not carry over.
            ShowZeroStockInventory = false;
            ShowChildComponentInventories = false;
            // Missing keys yield null strings or false; a "SelectedVesselKey" value of another
            // type becomes null through the as-cast.
            if (parameter is Dictionary<string, object> dicKpi)
            {
                vessel = dicKpi.ContainsKey("SelectedVesselKey") ? dicKpi["SelectedVesselKey"] as UserMenuItem : null;
                ComponentId = dicKpi.ContainsKey("ComponentId") ? Convert.ToString(dicKpi["ComponentId"]) : null;
                _categoryId = dicKpi.ContainsKey("SystemAreaKey") ? Convert.ToString(dicKpi["SystemAreaKey"]) : null;
                _parentId = dicKpi.ContainsKey("ParentId") ? Convert.ToString(dicKpi["ParentId"]) : null;
                _fromselect = dicKpi.ContainsKey("FromSelectComponent") ? Convert.ToBoolean(dicKpi["FromSelectComponent"]) : false;
                _parentComponentId = dicKpi.ContainsKey("ParentComponentIdKey") ? Convert.ToString(dicKpi["ParentComponentIdKey"]) : null;
            }

            // The first refresh builds the side filter and hooks ApplyFilterAction to
            // GetVesselData, so applying the filter later reloads everything; later refreshes
            // reuse the filter and adopt its parameter.
            if (SideFilterView == null)
            {
                if (_param == null)
                {
                    _param = new PlannedMaintenanceStartParameter();
                    _param.SetUserMenuItem(vessel);
                }

                SideFilterView = new VesselSideFilterViewModel(_param, NavigationContext);
                SideFilterView.ApplyFilterAction += GetVesselData;
            }
            else
            {
                _param = SideFilterView.Filter;
            }

            // The incoming vessel overwrites the parameter's menu item even when it is null.
            if (_param != null)
            {
                _param.SetUserMenuItem(vessel);
            }

            // With no vessel the vessel list is opened for the user to pick one, and loading waits
            // for the filter's apply action.
            if (vessel != null)
            {
                GetVesselData(_param);
            }
            else
            {
                SideFilterView.IsVesselsOpen = true;
            }

            SideFilterView.Refresh(_param);
            // GetVesselData above has already started its loads, which may have read _vesselId as
            // set inside GetVesselDataAsync before this assignment.
            _vesselId = vessel != null ? vessel.Identifier : null;
            // Tells the selection screen, addressed by the _parentId token, that this screen has
            // taken over.
            if (_fromselect)
                Messenger.Default.Send<bool>(true, _parentId);
        }

        /// <summary>
        /// Re-queries CanExecute for every command that has a predicate; AddLocation,
        /// ChangeComponent and NavigateComponentDetail have none and are left out.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            if (CancelCommand != null)
            {
                CancelCommand.RaiseCanExecuteChanged();
            }

            if (SearchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged();
            }

            if (AddPartToLocationCommand != null)
            {
                AddPartToLocationCommand.RaiseCanExecuteChanged();
            }

            if (ExportComponentDetailsCommand != null)
            {
                ExportComponentDetailsCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary> Navigate component detail. </summary>
        private void NavigateComponentDetail()
        {
            // Navigates only when category, component and vessel are all known; otherwise the
            // command does nothing.
            if (!string.IsNullOrWhiteSpace(this._categoryId) && !string.IsNullOrWhiteSpace(this._componentId) && this._selectedVessel != null)
            {
                this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(this.ID, this._categoryId, this._componentId, null, this._selectedVessel, null, true, false, false, null, false);
            }
        }

        /// <summary> Initialise context menu. </summary>
        /// <returns> A list of menu items. </returns>
        private List<MenuItem> InitialiseContextMenu()
        {
            // The second entry is the first item of the detail panel's menu, which is null if that
            // menu is empty.
            return new List<MenuItem>()
            {
                new MenuItem
                {
                    Label = "Add Part to Location",
                    Command = AddPartToLocationCommand,
                    Icon = new ResourceIcon(Constant.IconLinkGeometry)
                },
                SpareDetailsView.ShowDetailsMenu.ToList().FirstOrDefault()
            };
        }


        /// <summary>  Gets vessel dependent data. </summary>
        /// <param name="parameter"> The start parameter.</param>
        private void GetVesselData(PlannedMaintenanceStartParameter parameter)
        {
            // The task is not awaited, so the filter callback and Refresh return while the loads
            // are still running.
            var task = GetVesselDataAsync(parameter);
        }

        private async Task GetVesselDataAsync(PlannedMaintenanceStartParameter parameter)
        {
            // Without a side filter or its vessel list the loads are skipped, but the inventory
            // search below still runs.
            if (SideFilterView != null && SideFilterView.Vessels != null)
            {
                SideFilterView.IsVesselsOpen = false;
                if (SideFilterView.Filter != null)
                {
                    // The filter's menu item becomes the selected vessel and its identifier the
                    // vessel id used by every request.
                    SelectedVessel = SideFilterView.Filter.MenuItem;
                    this._vesselId = SelectedVessel.Identifier;
                }

                AddIsBusy();

                // The current token is released before a new one is created, so each load runs
                // under its own newly created token.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                try
                {
                    // The six lookups run concurrently; the header detail call is the only one
                    // without the token. An exception other than cancellation skips the catch,
                    // still runs the finally, and then leaves the method before the search below.
                    await Task.WhenAll(
                        GetVesselHeaderDetail(),
                        GetVesselPosition(token),
                        GetComponentDetails(token),
                        GetComponentAreaHierarchyPath(token),
                        CheckIfChildComponentsExists(token),
                        GetAttributeLookupList(token));
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // Balances the AddIsBusy above whether the loads finished, were cancelled or
                    // threw.
                    RemoveIsBusy();
                }
            }

            // Runs after the loads so the search request uses the vessel and component ids they
            // settled.
            SearchInventories();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Reuses one header view model across vessel loads and only swaps its vessel id before
        /// refreshing it.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = _vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// Picks the position with the earliest DateOfArrival among the vessel's current positions;
        /// for arrivals on the 3rd and the 1st, the 1st wins.
        /// </summary>
        private async Task GetVesselPosition(CancellationToken token)
        {
            List<VesselPosition> vesselPositions = null;
            VesselPosition nextPosition = null;

            if (VesselNextPosition != null)
            {
                // The previous position view model is cleaned up before the lookup so a stale
                // position is not shown while loading.
                VesselNextPosition.Cleanup();
                VesselNextPosition = null;
            }

            try
            {
                if (SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier))
                {
                    vesselPositions = await VMService.DataService.VesselServiceCoreAPI.GetVesselCurrentPositions(new[] { SelectedVessel.Identifier }, token);
                }
            }
            catch (OperationCanceledException)
            {
            }

            if (vesselPositions != null && vesselPositions.Any())
                nextPosition = vesselPositions.OrderBy(x => x.DateOfArrival).FirstOrDefault();

            // When no position comes back, a placeholder is built from the selected vessel's
            // identifier and display text.
            this.VesselNextPosition = nextPosition != null ?
                new VesselPostionViewModel(nextPosition, this.NavigationContext) :
                new VesselPostionViewModel(this.NavigationContext, SelectedVessel.Identifier, SelectedVessel.DisplayText);

        }

        /// <summary>
        /// Gets the component details.
        /// </summary>
        /// <param name="cancelToken">The cancel token.</param>
        /// <returns></returns>
        private async Task GetComponentDetails(CancellationToken cancelToken)
        {
            // With a blank ComponentId no request is made and an empty view model is assigned, so
            // ComponentDetail is never left null after a load.
            ComponentSearchResponse componentDetail = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(ComponentId))
                {
                    componentDetail = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(ComponentId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }

            if (componentDetail != null)
            {
                ComponentDetail = new ComponentSearchResponseViewModel(componentDetail, NavigationContext);
            }
            else
            {
                ComponentDetail = new ComponentSearchResponseViewModel(NavigationContext);
            }
        }

        /// <summary>
        /// Gets the component area.
        /// </summary>
        /// <param name="cancelToken"> The cancel token.</param>
        private async Task GetComponentAreaHierarchyPath(CancellationToken cancelToken)
        {
            // The hierarchy is only requested when both vessel and component are known; otherwise
            // the list is cleared to null.
            if (!string.IsNullOrWhiteSpace(this._vesselId) && !string.IsNullOrWhiteSpace(ComponentId))
            {
                string systemAreaId = null;
                string componentId;
                // With a component id the request carries only that id; the other branch sends the
                // category as system area with the parent component id.
                if (!string.IsNullOrWhiteSpace(this._componentId))
                {
                    componentId = this._componentId;
                }
                else
                {
                    systemAreaId = this._categoryId;
                    componentId = _parentComponentId;
                }

                // Starts as an empty list so that a cancelled request falls through to the null
                // assignment below.
                List<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();
                try
                {
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest() { VesselId = _vesselId, ComponentId = componentId, SystemAreaId = systemAreaId }, cancelToken);
                }
                catch (OperationCanceledException)
                {
                }

                if (componentHierarchy != null && componentHierarchy.Any())
                {
                    this.ComponentAreaHierarchyList = new List<ComponentHierarchyResponseViewModel>(componentHierarchy.Select(x => new ComponentHierarchyResponseViewModel(x, this.NavigationContext)));
                    // The view models are reordered by descending Index, so indices 0, 1, 2 come
                    // out as 2, 1, 0; the two assignments raise two property notifications.
                    this.ComponentAreaHierarchyList = this.ComponentAreaHierarchyList.OrderByDescending(x => x.Index).ToList();
                }
                else
                {
                    this.ComponentAreaHierarchyList = null;
                }
            }
            else
            {
                this.ComponentAreaHierarchyList = null;
            }
        }

        /// <summary>
        /// Leaves HasChildComponents untouched when either id is blank or the request is cancelled.
        /// </summary>
        private async Task CheckIfChildComponentsExists(CancellationToken cancelToken)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_componentId))
                {
                    HasChildComponents = await VMService.DataService.VesselServiceCoreAPI.CheckIfChildComponentsExist(new CheckIfChildComponentsExistRequest() { VesselId = _vesselId, ComponentId = _componentId }, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Navigates the add location.
        /// </summary>
        private void NavigateAddLocation()
        {
            // Opens the add-location screen for the current vessel with no further argument.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddInventoryLocation(this.NavigationContext, _vesselId, null);
        }

        /// <summary>
        /// Checks if can cancel.
        /// </summary>
        /// <returns> True or False.</returns>
        private bool CanCancel()
        {
            // Same rule as CanSave: cancelling is offered only while some row is dirty or new.
            return InventoryLocationsList != null && InventoryLocationsList.Any(x => x.IsDirty || x.IsNew);
        }

        /// <summary>
        /// Cancels the changes.
        /// </summary>
        private void CancelChanges()
        {
            // Both dirty flags are cleared, including the navigation context's one that
            // SearchInventories checks before asking the user to confirm.
            ClearIsDirty();
            if (this.NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }

            if (InventoryLocationsList != null)
            {
                // The collection refresh runs after the flags are cleared, and the command states
                // are re-queried once it returns.
                InventoryLocationsList.Refresh();
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Checks if can save.
        /// </summary>
        /// <returns> True or False. </returns>
        private bool CanSave()
        {
            // Saving needs at least one row marked dirty or new; rows that are neither are not
            // sent.
            return InventoryLocationsList != null && InventoryLocationsList.Any(x => x.IsDirty || x.IsNew);
        }

        /// <summary>
        /// Saves the location details.
        /// </summary>
        private void SaveLocationDetails()
        {
            // Because of the && short-circuit, Validate is not called on rows after the first one
            // that fails.
            bool isValid = true;
            InventoryLocationsList.ToList().ForEach(x =>
            {
                isValid = isValid && x.Validate();
            });

            if (isValid)
            {
                // The save is started without awaiting; its own method handles busy state, the
                // result message and closing.
                List<VesselInventoryLocation> inventoriesToSave = PrepareInventoryLocationToSave();
                var task = SaveInventoryStockDetails(inventoriesToSave);
            }
            else
            {
                // Only the case of a required comment or reason being blank produces an alert
                // here; other validation failures show nothing from this method.
                if (InventoryLocationsList != null && InventoryLocationsList.Any(x => x.IsCommentsRequired && (string.IsNullOrWhiteSpace(x.MlaIdComment) || string.IsNullOrWhiteSpace(x.AdjustComment))))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Info, "Please enter comments and reason for adjustment.");
                }
            }
        }

        /// <summary>
        /// Prepares the inventory location to save.
        /// </summary>
        /// <returns></returns>
        private List<VesselInventoryLocation> PrepareInventoryLocationToSave()
        {
            // Each modified row yields up to three records, one per condition whose stock and
            // adjustment are both set; a row with new 5 and adjust 3, reconditioned 2 with no
            // adjustment, and used 1 with adjust 1 yields a New and a Used record. With no
            // modified rows it returns null.
            var modifiedInventories = InventoryLocationsList.Where(x => x.IsDirty || x.IsNew).ToList();
            List<VesselInventoryLocation> inventoriesToSave = null;
            if (modifiedInventories != null && modifiedInventories.Any())
            {
                inventoriesToSave = new List<VesselInventoryLocation>();

                foreach (var item in modifiedInventories)
                {
                    #region Save New Inventory Column

                    // The new-stock record uses the row's PilId; the other two conditions use
                    // their own location ids below.
                    if (item.NewInventoryStock != null && item.AdjustNewInventoryStock != null)
                    {
                        var newInventory = new VesselInventoryLocation()
                        {
                            VivId = item.VivId,
                            PltId = item.PltId,
                            PilId = item.PilId,
                            Quantity = item.NewInventoryStock,
                            AdjustROB = item.AdjustNewInventoryStock,
                            MlaId = EnumsHelper.GetKeyValue(InventoryLocationConditionType.New),
                            AdjustComment = item.AdjustComment,
                            MlaIdComment = item.MlaIdComment
                        };

                        inventoriesToSave.Add(newInventory);
                    }



                    #endregion

                    #region Save Reconditional Inventory Column

                    // Reconditioned stock is saved under ReconditionedPilId with the Refurbished
                    // condition key.
                    if (item.ReconditionedInventoryStock != null && item.AdjustReconditionedInventoryStock != null)
                    {
                        var refurbishedInventory = new VesselInventoryLocation()
                        {
                            VivId = item.VivId,
                            PltId = item.PltId,
                            PilId = item.ReconditionedPilId,
                            Quantity = item.ReconditionedInventoryStock,
                            AdjustROB = item.AdjustReconditionedInventoryStock,
                            MlaId = EnumsHelper.GetKeyValue(InventoryLocationConditionType.Refurbished),
                            AdjustComment = item.AdjustComment,
                            MlaIdComment = item.MlaIdComment
                        };
                        inventoriesToSave.Add(refurbishedInventory);
                    }
                    #endregion

                    #region Save Used Inventory Column

                    // Used stock is saved under UsedStockPilId with the Used condition key; all
                    // three records share the row's comment and reason.
                    if (item.UsedInventoryStock != null && item.AdjustUsedInventoryStock != null)
                    {
                        var usedInventory = new VesselInventoryLocation()
                        {
                            VivId = item.VivId,
                            PltId = item.PltId,
                            PilId = item.UsedStockPilId,
                            Quantity = item.UsedInventoryStock,
                            AdjustROB = item.AdjustUsedInventoryStock,
                            MlaId = EnumsHelper.GetKeyValue(InventoryLocationConditionType.Used),
                            AdjustComment = item.AdjustComment,
                            MlaIdComment = item.MlaIdComment
                        };
                        inventoriesToSave.Add(usedInventory);
                    }
                    #endregion
                }
            }

            return inventoriesToSave;
        }

        /// <summary>
        /// Saves the inventory stock details.
        /// </summary>
        /// <param name="inventoriesToSave">The inventories to save.</param>
        /// <returns></returns>
        private async Task SaveInventoryStockDetails(List<VesselInventoryLocation> inventoriesToSave)
        {
            // Busy is added even when there is nothing to send, and removed in the finally below.
            AddIsBusy();

            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            UpdateResponse<List<VesselInventoryLocation>> response = null;
            InventoryDetailRequest request = null;
            // A null or empty list leaves the request null, so no call is made and no message is
            // shown.
            if (inventoriesToSave != null && inventoriesToSave.Any())
            {
                request = new InventoryDetailRequest();
                request.VesId = this._vesselId;
                request.PtrId = this._componentId;
                request.StockDetails = inventoriesToSave;
            }

            try
            {
                if (request != null)
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.SaveVesInventoryStockDetails(request, false, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Only a successful response clears dirty state and closes the screen; a failed or
            // missing response leaves the edits in place with no alert from this method.
            if (response != null && response.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Inventory stock details saved successfully.");
                ClearIsDirty();
                if (NavigationContext != null)
                {
                    NavigationContext.ClearIsDirty();
                }

                CloseAfterSave();
            }
        }

        /// <summary>
        /// Checks if can search.
        /// </summary>
        /// <returns> True or False. </returns>
        private bool CanSearch()
        {
            // Reads the backing field of ComponentId, so searching is enabled once a component id
            // is set.
            return !string.IsNullOrWhiteSpace(this._componentId);
        }

        /// <summary>
        /// Searches the inventories.
        /// </summary>
        private void SearchInventories()
        {
            // Unsaved edits prompt for confirmation; the search then runs from the Confirm
            // callback instead of here.
            if (NavigationContext != null && NavigationContext.IsDirty)
            {
                VMService.DialogService.Confirm("Are you sure you want to navigate away from the tab? You will lose any unsaved data", Confirm);
                return;
            }

            Search();
        }

        /// <summary>
        /// Confirms the specified result.
        /// </summary>
        /// <param name="result"> The result. </param>
        private void Confirm(bool? result)
        {
            // Only an explicit yes runs the search; a null or false result keeps the current rows.
            if (result.HasValue && result.Value)
            {
                Search();
            }
        }

        /// <summary>
        /// Searches this instance.
        /// </summary>
        private void Search()
        {
            // The first search creates the collection and attaches the three handlers; later
            // searches reuse it and just clear its rows.
            if (InventoryLocationsList == null)
            {
                InventoryLocationsList = new InventoryStockDetailsEditableCollection(NavigationContext);
                InventoryLocationsList.PropertiesChanged += RaiseCommandChanges;
                InventoryLocationsList.CollectionChanged += OnInventoryLocationListChanged;
                InventoryLocationsList.SelectedItemChanged += SelectedItemChanged;
            }
            else if (InventoryLocationsList.Any())
            {
                InventoryLocationsList.Clear();
            }

            // With the child flag set, the component id is sent both as PtrId and ParentPtrId;
            // otherwise ParentPtrId is null.
            var request = new InventoryDetailRequest()
            {
                VesId = _vesselId,
                PtrId = ComponentId,
                ShowZeroStockInventory = ShowZeroStockInventory,
                ParentPtrId = ShowChildComponentInventories ? ComponentId : null
            };

            InventoryLocationsList.SearchInventory(request);
        }

        /// <summary>
        /// Refreshes the completed by clearing the busy state and select the first item from the list.
        /// </summary>
        private void RefreshComplete()
        {
            // On an empty list FirstOrDefault yields null, so the selection is cleared.
            InventoryLocationsList.RemoveIsBusy();
            InventoryLocationsList.SelectedItem = InventoryLocationsList.FirstOrDefault();
        }

        /// <summary>
        /// Called when [inventory location list changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The <see cref="NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
        private void OnInventoryLocationListChanged(object sender, NotifyCollectionChangedEventArgs eventArgs)
        {
            // Keeps the detail panel enabled only while rows exist and re-queries the commands
            // after every add, remove or clear.
            SpareDetailsView.IsEnabled = InventoryLocationsList != null && InventoryLocationsList.Any();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Checks if can add part to location.
        /// </summary>
        /// <returns> True or False. </returns>
        private bool CanAddPartToLocation()
        {
            // Requires both a list and a selected row.
            return InventoryLocationsList != null && InventoryLocationsList.SelectedItem != null;
        }

        /// <summary>
        /// Navigates the add part to location.
        /// </summary>
        private void NavigateAddPartToLocation()
        {
            // The selected row's values are copied into a new response object so the target screen
            // gets a separate snapshot; with no selection null is passed.
            InventoryDetailResponse selectedItem = null;
            if (InventoryLocationsList != null && InventoryLocationsList.SelectedItem != null)
            {
                selectedItem = new InventoryDetailResponse
                {
                    VivId = InventoryLocationsList.SelectedItem.VivId,
                    PltId = InventoryLocationsList.SelectedItem.PltId,
                    PilId = InventoryLocationsList.SelectedItem.PilId,
                    ReconditionedPilId = InventoryLocationsList.SelectedItem.ReconditionedPilId,
                    UsedStockPilId = InventoryLocationsList.SelectedItem.UsedStockPilId,
                    LocationName = InventoryLocationsList.SelectedItem.LocationName,
                    NewInventoryStock = InventoryLocationsList.SelectedItem.NewInventoryStock,
                    ReconditionedInventoryStock = InventoryLocationsList.SelectedItem.ReconditionedInventoryStock,
                    UsedInventoryStock = InventoryLocationsList.SelectedItem.UsedInventoryStock,
                    VesselInventoryName = InventoryLocationsList.SelectedItem.VesselInventoryName,
                    MakerReferenceNumber = InventoryLocationsList.SelectedItem.MakerReferenceNumber,
                    DrawingPosition = InventoryLocationsList.SelectedItem.DrawingPosition,
                    PlateSheetNumber = InventoryLocationsList.SelectedItem.PlateSheetNumber,
                    IsCritical = InventoryLocationsList.SelectedItem.IsCritical,
                    IsTechnicalCritical = InventoryLocationsList.SelectedItem.IsTechnicalCritical,
                    IsOperationalCritical = InventoryLocationsList.SelectedItem.IsOperationalCritical,
                    TechnicalMinimumStock = InventoryLocationsList.SelectedItem.TechnicalMinimumStock,
                    OperationalMinimumStock = InventoryLocationsList.SelectedItem.OperationalMinimumStock,
                    MinimumReorderLevel = InventoryLocationsList.SelectedItem.MinimumReorderLevel,
                    MinimumStock = InventoryLocationsList.SelectedItem.MinimumStock,
                    RecommendedROB = InventoryLocationsList.SelectedItem.RecommendedROB,
                    MeasurementUnit = InventoryLocationsList.SelectedItem.MeasurementUnit,
                    TotalQuantity = InventoryLocationsList.SelectedItem.TotalQuantity,
                    ComponentId = InventoryLocationsList.SelectedItem.ComponentId,
                    ComponentName = InventoryLocationsList.SelectedItem.ComponentName
                };
            }

            // ID is the same token under which the constructor registered AddPartToLocation for
            // lists of parts.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddPartToLocation(NavigationContext, this.ID, _vesselId, selectedItem);
        }

        /// <summary>
        /// Adds the parts to location.
        /// </summary>
        /// <param name="partsToAdd">The parts to add.</param>
        private void AddPartToLocation(List<InventoryDetailResponse> partsToAdd)
        {
            // Merges returned parts: a row matches when its VivId is equal and its PltId is blank
            // or equal. For a part (A, L2) against rows (A, L1) and (A, blank), the second row
            // matches and takes PltId L2 with the part's stock and comment.
            if (InventoryLocationsList != null)
            {
                if (partsToAdd != null)
                {
                    foreach (var part in partsToAdd)
                    {
                        var existingRow = InventoryLocationsList.Where(x => x.VivId == part.VivId && (string.IsNullOrWhiteSpace(x.PltId) || x.PltId == part.PltId)).FirstOrDefault();
                        if (existingRow != null)
                        {
                            existingRow.PltId = part.PltId;
                            existingRow.LocationName = part.LocationName;
                            existingRow.NewInventoryStock = part.NewInventoryStock;
                            existingRow.ReconditionedInventoryStock = part.ReconditionedInventoryStock;
                            existingRow.UsedInventoryStock = part.UsedInventoryStock;
                            existingRow.AdjustComment = part.AdjustComment;
                        }
                        else
                        {
                            // Unmatched parts are inserted at the top and hooked to
                            // RaiseCommandChanges so their edits update the commands.
                            InventoryLocationsList.Insert(0, new InventoryDetailResponseViewModel(NavigationContext)
                            {
                                Entity = part,
                                PropertiesChanged = RaiseCommandChanges
                            });
                        }
                    }
                }
            }
            else
            {
                // With no list yet the collection is created here, and the added rows are flagged
                // IsValidateVesselStock, unlike rows inserted in the branch above.
                InventoryLocationsList = new InventoryStockDetailsEditableCollection(NavigationContext);
                InventoryLocationsList.CollectionChanged += OnInventoryLocationListChanged;
                InventoryLocationsList.SelectedItemChanged += SelectedItemChanged;
                InventoryLocationsList.AddRange(partsToAdd.Select(x => new InventoryDetailResponseViewModel(NavigationContext)
                {
                    Entity = x,
                    PropertiesChanged = RaiseCommandChanges,
                    IsValidateVesselStock = true
                }));
            }

            // Re-queries all commands so Save and Cancel reflect the merged rows.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Checks if can export.
        /// </summary>
        /// <returns> True or False. </returns>
        private bool CanExportComponentDetails()
        {
            // Needs the static grid because both SetCulture and CreateWorkbook read it.
            return dataGrid != null && InventoryLocationsList != null && InventoryLocationsList.Any();
        }

        /// <summary>
        /// Exports to excel.
        /// </summary>
        private void ExportComponentDetails()
        {
            // The thread culture follows the grid's language while the workbook is built, so dates
            // and parsed numbers use that culture.
            SetCulture();
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            SaveFileDialog sfd = new SaveFileDialog();
            // The short date has '/' and '\' replaced by '-', followed by hour, minute and second
            // without zero padding, so 09:05:07 gives "9-5-7".
            sfd.FileName = string.Format("Inventory Update by Component_{0} {1}-{2}-{3}", DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            // The null argument formats as empty text, leaving " Excel Files|*" plus the
            // provider's first supported extension.
            sfd.Filter = string.Format("{0} Excel Files|*{1}", null, formatProvider.SupportedExtensions.First());

            if (sfd.ShowDialog() != DialogResult.Cancel)
            {
                using (Stream output = sfd.OpenFile())
                {
                    // The workbook is built and written inside the using block so the file stream
                    // is closed once export finishes.
                    Workbook workbook = this.CreateWorkbook(dataGrid);
                    formatProvider.Export(workbook, output);
                }
            }
            else
            {
                // Clearing the name on cancel is what suppresses the success alert and file
                // opening below.
                sfd.FileName = string.Empty;
            }

            // The culture is put back before the alert so later UI formatting uses the original
            // culture.
            RestoreCulture();
            if (sfd != null && !string.IsNullOrEmpty(sfd.FileName))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Data exported succesfully");
                // The saved path is handed to Process.Start so the file opens after export.
                Process.Start(sfd.FileName);
            }
        }

        /// <summary>
        /// Passes the selected vessel, this view model's ID and the planned-maintenance module key
        /// to the component selection screen.
        /// </summary>
        private void NavigateChangeComponent()
        {
            if (SelectedVessel != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateInventoryUpdateSelectComponent(NavigationContext, SelectedVessel, ID, EnumsHelper.GetKeyValue(VesselModules.PlannedMaintenance));
            }
        }

        /// <summary>
        /// Create a spreadsheet.
        /// </summary>
        /// <param name="grid">The Grid View Object </param>
        /// <returns>The created spreadsheet.</returns>
        private Workbook CreateWorkbook(RadGridView grid)
        {
            // Change history is turned off because the workbook is built once and never undone.
            Workbook workbook = new Workbook();
            Worksheet worksheet = workbook.Worksheets.Add();
            workbook.History.IsEnabled = false;
            // Only bound columns are exported, ordered by their on-screen DisplayIndex.
            IList<GridViewBoundColumnBase> columns = (from c in grid.Columns.OfType<GridViewBoundColumnBase>()
                                                      orderby c.DisplayIndex
                                                      select c).ToList<GridViewBoundColumnBase>();
            // Hidden columns and the column named GridViewDataColumnSetZero are dropped, so the
            // column count used for merges and widths covers visible exported columns only.
            columns.RemoveAll(x => x.IsVisible == false || x.Name == "GridViewDataColumnSetZero");
            worksheet = SpreadsheetHelper.AddImageHeader(worksheet, columns.Count);
            worksheet = SpreadsheetHelper.SetWidthOfColumns(worksheet, grid.GroupDescriptors.Count, columns);
            worksheet = SpreadsheetHelper.SetFormatForColumn(worksheet, columns);

            int rowIndex = 0;
            // With column headers the data rows start one row lower: row 18 instead of 17
            // (zero-based).
            if (grid.ShowColumnHeaders)
            {
                this.AddHeaderRow(workbook, worksheet, grid.GroupDescriptors.Count, columns);
                rowIndex = 1;
            }

            // The fixed header block fills rows 4 to 15; column headers sit on row 17 and data
            // follows.
            this.SetHeaderDetail(worksheet, rowIndex, 0, grid.Items, columns);
            this.AddDataRows(workbook, worksheet, rowIndex, grid.GroupDescriptors.Count, grid.Items, columns);
            return workbook;
        }

        /// <summary>
        ///  Add a header row.
        /// </summary>
        /// <param name="workbook"> The workbook to be exported.</param>
        /// <param name="worksheet">The worksheet to be exported.</param>
        /// <param name="numberOfGroupDescriptors">No of group descriptors.</param>
        /// <param name="columns">List of columns in the Grid View object.</param>
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int numberOfGroupDescriptors, IList<GridViewBoundColumnBase> columns)
        {
            // Headers start at the column given by the number of group descriptors; columns must
            // contain at least one entry because columns[0] is read.
            int startColumnIndex = numberOfGroupDescriptors;
            // 30.75 points become 41 pixels through PointToPixelConverter.
            worksheet.Rows[17].SetHeight(new RowHeight(PointToPixelConverter(30.75), true));
            CellStyle gridHeaderRowStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
            gridHeaderRowStyle = SpreadsheetHelper.SetGridHeaderRowStyle(gridHeaderRowStyle);
            string currentColumnGroup = Convert.ToString(columns[0].ColumnGroupName) ?? string.Empty;
            CellIndex headerCellStartIndex = new CellIndex(11, startColumnIndex);

            // Header text comes from a TextBlock, from the first TextBlock inside a Grid, or from
            // ToString, and is uppercased, so "Location" becomes "LOCATION".
            for (int i = 0; i < columns.Count; i++)
            {
                if (columns[i].Header is TextBlock)
                {
                    worksheet.Cells[17, startColumnIndex + i].SetValue(((TextBlock)columns[i].Header).Text.ToUpper());
                }
                else if (columns[i].Header is Grid)
                {
                    Grid grid = columns[i].Header as Grid;
                    worksheet.Cells[17, startColumnIndex + i].SetValue(grid.FindChildByType<TextBlock>().Text.ToUpper());
                }
                else
                {
                    worksheet.Cells[17, startColumnIndex + i].SetValue((columns[i].Header).ToString().ToUpper());
                }

                worksheet.Cells[17, startColumnIndex + i].SetStyleName("GridHeaderRowStyle");
            }
        }

        /// <summary>
        /// Sets the header detail.
        /// </summary>
        /// <param name="worksheet"> The worksheet.</param>
        /// <param name="startRowIndex"> The start row index.</param>
        /// <param name="startColumnIndex"> The start column index.</param>
        /// <param name="items"> The items.</param>
        /// <param name="columns"> The columns.</param>
        private void SetHeaderDetail(Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            // Fixed widths are in points converted to pixels; 220 points give about 293 pixels.
            worksheet.Rows[3].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));
            worksheet.Columns[0].SetWidth(new ColumnWidth(PointToPixelConverter(220), false));
            worksheet.Columns[3].SetWidth(new ColumnWidth(PointToPixelConverter(80), false));
            worksheet.Columns[1].SetWidth(new ColumnWidth(PointToPixelConverter(220), false));
            worksheet.Columns[4].SetWidth(new ColumnWidth(PointToPixelConverter(100), false));
            // The title spans rows 4 to 5 and columns 0 to 3 as one merged cell.
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(5, 3)].Merge();
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(5, 3)].SetIsBold(true);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(5, 3)].SetUnderline(UnderlineType.Single);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(5, 3)].SetFontSize(PointToPixelConverter(11));
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(5, 3)].SetValue("UPDATE INVENTORY BY COMPONENT");
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(5, 3)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(5, 3)].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            worksheet.Cells[new CellIndex(4, 4)].SetIsBold(true);
            worksheet.Cells[new CellIndex(4, 4)].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[new CellIndex(4, 4)].SetValue("Vessel");
            worksheet.Cells[new CellIndex(4, 4)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(4, 4)].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            // The vessel name is written only when header details have loaded; the merged cell
            // stays empty otherwise.
            worksheet.Cells[new CellIndex(4, 5), new CellIndex(4, 7)].Merge();
            worksheet.Cells[new CellIndex(4, 5)].SetFontSize(PointToPixelConverter(10));
            if (VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null)
            {
                worksheet.Cells[new CellIndex(4, 5)].SetValue(Convert.ToString(VesselHeaderDetail.VesselDetail.Name));
            }

            worksheet.Cells[new CellIndex(4, 5)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(4, 5)].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            worksheet.Cells[new CellIndex(5, 4)].SetIsBold(true);
            worksheet.Cells[new CellIndex(5, 4)].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[new CellIndex(5, 4)].SetValue("Parts");
            worksheet.Cells[new CellIndex(5, 4)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(5, 4)].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            worksheet.Cells[new CellIndex(5, 5)].SetFontSize(PointToPixelConverter(10));
            // The part count is the number of rows in the list, not the number of exported grid
            // items.
            if (InventoryLocationsList != null)
            {
                worksheet.Cells[new CellIndex(5, 5)].SetValue(InventoryLocationsList.Count);
            }

            worksheet.Cells[new CellIndex(5, 5)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(5, 5)].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            // The section band merges across all exported columns, so it needs at least one
            // column.
            worksheet.Cells[new CellIndex(6, 0), new CellIndex(6, columns.Count - 1)].Merge();
            worksheet.Cells[new CellIndex(6, 0)].SetIsBold(true);
            worksheet.Cells[new CellIndex(6, 0)].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[new CellIndex(6, 0)].SetValue("Vessel Details");
            worksheet.Cells[new CellIndex(6, 0)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(6, 0)].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            worksheet.Cells[new CellIndex(7, 0)].SetIsBold(true);
            worksheet.Cells[new CellIndex(7, 0)].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[new CellIndex(7, 0)].SetValue("IMO Number");
            worksheet.Cells[new CellIndex(7, 0)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(7, 0)].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            worksheet.Cells[new CellIndex(7, 4)].SetIsBold(true);
            worksheet.Cells[new CellIndex(7, 4)].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[new CellIndex(7, 4)].SetValue("Type");
            worksheet.Cells[new CellIndex(7, 4)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(7, 4)].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            worksheet.Cells[new CellIndex(8, 0)].SetIsBold(true);
            worksheet.Cells[new CellIndex(8, 0)].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[new CellIndex(8, 0)].SetValue("Built");
            worksheet.Cells[new CellIndex(8, 0)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(8, 0)].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            worksheet.Cells[new CellIndex(8, 4)].SetIsBold(true);
            worksheet.Cells[new CellIndex(8, 4)].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[new CellIndex(8, 4)].SetValue("Age");
            worksheet.Cells[new CellIndex(8, 4)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(8, 4)].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            // Labels are always written, but the IMO, type, built date and age values only when
            // vessel details exist.
            if (VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null)
            {
                worksheet.Cells[new CellIndex(7, 1)].SetFontSize(PointToPixelConverter(10));
                worksheet.Cells[new CellIndex(7, 1)].SetValue(VesselHeaderDetail.VesselDetail.Imo);
                worksheet.Cells[new CellIndex(7, 1)].SetVerticalAlignment(RadVerticalAlignment.Center);
                worksheet.Cells[new CellIndex(7, 1)].SetHorizontalAlignment(RadHorizontalAlignment.Center);

                worksheet.Cells[new CellIndex(7, 5), new CellIndex(7, 6)].Merge();
                worksheet.Cells[new CellIndex(7, 5)].SetFontSize(PointToPixelConverter(10));
                worksheet.Cells[new CellIndex(7, 5)].SetValue(VesselHeaderDetail.VesselDetail.Type);
                worksheet.Cells[new CellIndex(7, 5)].SetVerticalAlignment(RadVerticalAlignment.Center);
                worksheet.Cells[new CellIndex(7, 5)].SetHorizontalAlignment(RadHorizontalAlignment.Center);

                worksheet.Cells[new CellIndex(8, 1)].SetFontSize(PointToPixelConverter(10));
                // The "{0:d}" short date uses the current culture, which SetCulture may have
                // switched to the grid's language.
                worksheet.Cells[new CellIndex(8, 1)].SetValue(string.Format("{0:d}", VesselHeaderDetail.VesselDetail.VesselBuiltDate));
                worksheet.Cells[new CellIndex(8, 1)].SetVerticalAlignment(RadVerticalAlignment.Center);
                worksheet.Cells[new CellIndex(8, 1)].SetHorizontalAlignment(RadHorizontalAlignment.Center);

                worksheet.Cells[new CellIndex(8, 5)].SetFontSize(PointToPixelConverter(10));
                worksheet.Cells[new CellIndex(8, 5)].SetValue(VesselHeaderDetail.VesselDetail.VesselAge);
                worksheet.Cells[new CellIndex(8, 5)].SetVerticalAlignment(RadVerticalAlignment.Center);
                worksheet.Cells[new CellIndex(8, 5)].SetHorizontalAlignment(RadHorizontalAlignment.Center);
            }

            // The component section band on row 10 spans the exported columns like the vessel band
            // above.
            worksheet.Cells[new CellIndex(10, 0), new CellIndex(10, columns.Count - 1)].Merge();
            worksheet.Cells[new CellIndex(10, 0)].SetIsBold(true);
            worksheet.Cells[new CellIndex(10, 0)].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[new CellIndex(10, 0)].SetValue("Component Details");
            worksheet.Cells[new CellIndex(10, 0)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(10, 0)].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            worksheet.Cells[new CellIndex(11, 0)].SetIsBold(true);
            worksheet.Cells[new CellIndex(11, 0)].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[new CellIndex(11, 0)].SetValue("Name");
            worksheet.Cells[new CellIndex(11, 0)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(11, 0)].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            worksheet.Cells[new CellIndex(12, 0)].SetIsBold(true);
            worksheet.Cells[new CellIndex(12, 0)].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[new CellIndex(12, 0)].SetValue("Designer");
            worksheet.Cells[new CellIndex(12, 0)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(12, 0)].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            worksheet.Cells[new CellIndex(13, 0)].SetIsBold(true);
            worksheet.Cells[new CellIndex(13, 0)].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[new CellIndex(13, 0)].SetValue("Model");
            worksheet.Cells[new CellIndex(13, 0)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(13, 0)].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            worksheet.Cells[new CellIndex(11, 4)].SetIsBold(true);
            worksheet.Cells[new CellIndex(11, 4)].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[new CellIndex(11, 4)].SetValue("Position");
            worksheet.Cells[new CellIndex(11, 4)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(11, 4)].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            worksheet.Cells[new CellIndex(12, 4)].SetIsBold(true);
            worksheet.Cells[new CellIndex(12, 4)].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[new CellIndex(12, 4)].SetValue("Maker");
            worksheet.Cells[new CellIndex(12, 4)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(12, 4)].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            // Row 15 records the two search options as Yes/No next to their labels.
            worksheet.Cells[new CellIndex(15, 0)].SetIsBold(true);
            worksheet.Cells[new CellIndex(15, 0)].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[new CellIndex(15, 0)].SetValue("Show child component Inventories ");
            worksheet.Cells[new CellIndex(15, 0)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(15, 0)].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            worksheet.Cells[new CellIndex(15, 1)].SetIsBold(true);
            worksheet.Cells[new CellIndex(15, 1)].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[new CellIndex(15, 1)].SetValue(ShowChildComponentInventories ? "Yes" : "No");
            worksheet.Cells[new CellIndex(15, 1)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(15, 1)].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            worksheet.Cells[new CellIndex(15, 2)].SetIsBold(true);
            worksheet.Cells[new CellIndex(15, 2)].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[new CellIndex(15, 2)].SetValue("Show zero stock inventory ");
            worksheet.Cells[new CellIndex(15, 2)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(15, 2)].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            worksheet.Cells[new CellIndex(15, 3)].SetIsBold(true);
            worksheet.Cells[new CellIndex(15, 3)].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[new CellIndex(15, 3)].SetValue(ShowZeroStockInventory ? "Yes" : "No");
            worksheet.Cells[new CellIndex(15, 3)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(15, 3)].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            // ComponentDetail is set by every vessel load, but the values are still only written
            // when it exists.
            if (ComponentDetail != null)
            {
                worksheet.Cells[new CellIndex(11, 1), new CellIndex(11, 2)].Merge();
                worksheet.Cells[new CellIndex(11, 1)].SetFontSize(PointToPixelConverter(10));
                worksheet.Cells[new CellIndex(11, 1)].SetValue(string.Format("{0}", ComponentDetail.ComponentName));
                worksheet.Cells[new CellIndex(11, 1)].SetVerticalAlignment(RadVerticalAlignment.Center);
                worksheet.Cells[new CellIndex(11, 1)].SetHorizontalAlignment(RadHorizontalAlignment.Center);

                worksheet.Cells[new CellIndex(12, 1), new CellIndex(12, 2)].Merge();
                worksheet.Cells[new CellIndex(12, 1)].SetFontSize(PointToPixelConverter(10));
                worksheet.Cells[new CellIndex(12, 1)].SetValue(string.Format("{0}", ComponentDetail.Designer));
                worksheet.Cells[new CellIndex(12, 1)].SetVerticalAlignment(RadVerticalAlignment.Center);
                worksheet.Cells[new CellIndex(12, 1)].SetHorizontalAlignment(RadHorizontalAlignment.Center);

                worksheet.Cells[new CellIndex(11, 5)].SetFontSize(PointToPixelConverter(10));
                worksheet.Cells[new CellIndex(11, 5)].SetValue(string.Format("{0}", ComponentDetail.ComponentPosition));
                worksheet.Cells[new CellIndex(11, 5)].SetVerticalAlignment(RadVerticalAlignment.Center);
                worksheet.Cells[new CellIndex(11, 5)].SetHorizontalAlignment(RadHorizontalAlignment.Center);

                worksheet.Cells[new CellIndex(12, 5), new CellIndex(12, 7)].Merge();
                worksheet.Cells[new CellIndex(12, 5)].SetFontSize(PointToPixelConverter(10));
                worksheet.Cells[new CellIndex(12, 5)].SetValue(string.Format("{0}", ComponentDetail.MakerName));
                worksheet.Cells[new CellIndex(12, 5)].SetVerticalAlignment(RadVerticalAlignment.Center);
                worksheet.Cells[new CellIndex(12, 5)].SetHorizontalAlignment(RadHorizontalAlignment.Center);

                worksheet.Cells[new CellIndex(13, 1)].SetFontSize(PointToPixelConverter(10));
                worksheet.Cells[new CellIndex(13, 1)].SetValue(string.Format("{0}", ComponentDetail.Model));
                worksheet.Cells[new CellIndex(13, 1)].SetVerticalAlignment(RadVerticalAlignment.Center);
                worksheet.Cells[new CellIndex(13, 1)].SetHorizontalAlignment(RadHorizontalAlignment.Center);
            }
        }

        /// <summary>
        /// Add data rows.
        /// </summary>
        /// <param name="workbook"> The workbook to be exported. </param>
        /// <param name="worksheet"> The worksheet to be exported. </param>
        /// <param name="startRowIndex"> The row index in which the data to be exported. </param>
        /// <param name="startColumnIndex"> The column index in which the data to be exported. </param>
        /// <param name="items"> The items to be exported. </param>
        /// <param name="columns"> The columns to be exported. </param>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            // A named style is built once per export and applied to every data cell; font size is
            // 10 points in pixels.
            CellStyle gridDataRowStyle = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);
            gridDataRowStyle = SpreadsheetHelper.SetGridDataRowStyle(gridDataRowStyle);
            gridDataRowStyle.FontSize = PointToPixelConverter(10);

            // BeginUpdate and EndUpdate group the border and wrap changes into one style update.
            gridDataRowStyle.BeginUpdate();
            gridDataRowStyle.BottomBorder = borderBlack;
            gridDataRowStyle.LeftBorder = borderBlack;
            gridDataRowStyle.RightBorder = borderBlack;
            gridDataRowStyle.IsWrapped = true;
            gridDataRowStyle.EndUpdate();

            for (int i = 0; i < items.Count; i++)
            {
                // 20 points become about 26.7 pixels per data row.
                worksheet.Rows[18 + i].SetHeight(new RowHeight(PointToPixelConverter(20), true));
                for (int j = 0; j < columns.Count; j++)
                {
                    // The value is read through the column's binding for that item.
                    object cellValue = columns[j].GetValueForItem(items[i]);
                    // The +17 offset puts data below the header block; with headers shown
                    // (startRowIndex 1), item 0 lands on row 18.
                    int numbrOfRow = startRowIndex + i + 17;
                    int numberOfColumn = startColumnIndex + j;
                    double temp = 0;
                    // A boxed DateTime matches DateTime?, so dates keep their type; a null value
                    // fails this test and TryParse, ending as an empty string.
                    if (cellValue is DateTime?)
                    {
                        worksheet.Cells[numbrOfRow, numberOfColumn].SetValue((DateTime)cellValue);
                    }
                    else if (double.TryParse(Convert.ToString(cellValue), out temp))
                    {
                        worksheet.Cells[numbrOfRow, numberOfColumn].SetValue(temp);
                    }
                    else
                    {
                        worksheet.Cells[numbrOfRow, numberOfColumn].SetValue(Convert.ToString(cellValue) ?? string.Empty);
                    }

                    worksheet.Cells[numbrOfRow, numberOfColumn].SetStyleName("GridDataRowStyle");
                }
            }
        }

        /// <summary>
        ///     Induces a Point into a Pixel.
        /// </summary>
        /// <param name="point"> The point. </param>
        /// <returns> Total Height Of the Row In Pixels. </returns>
        private double PointToPixelConverter(double point)
        {
            // At 96 DPI one point is 0.75 pixels' worth of the pixel unit inverted, so dividing by
            // 0.75 turns 10 points into about 13.33 pixels.
            return point / 0.75;
        }

        /// <summary>
        ///     Sets the culture.
        /// </summary>
        private void SetCulture()
        {
            // Reads the static grid, so it requires a grid to be attached; the culture is only
            // swapped when the names differ, leaving cultureToRestore null otherwise.
            if (dataGrid.IsLocalizationLanguageRespected)
            {
                CultureInfo info = null;
                info = dataGrid.Language.GetSpecificCulture();
                if (!string.Equals(Thread.CurrentThread.CurrentCulture.Name, info.Name, StringComparison.OrdinalIgnoreCase))
                {
                    this.cultureToRestore = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = info;
                }
            }
        }

        /// <summary>
        ///     Restores the culture.
        /// </summary>
        private void RestoreCulture()
        {
            // Does nothing unless SetCulture actually switched the culture, and clears the saved
            // value after restoring.
            if (this.cultureToRestore != null)
            {
                Thread.CurrentThread.CurrentCulture = this.cultureToRestore;
                this.cultureToRestore = null;
            }
        }

        /// <summary>
        /// Selecteds the item changed.
        /// </summary>
        private void SelectedItemChanged()
        {
            // Only the add-part command depends on the selection, so it is the only one re-queried
            // here.
            if (AddPartToLocationCommand != null)
            {
                AddPartToLocationCommand.RaiseCanExecuteChanged();
            }
        }
        private async Task GetAttributeLookupList(CancellationToken cancelToken)
        {
            // Requests one lookup code and keeps only entries whose LookupCode matches its key
            // value; an empty or cancelled result leaves CommentCategories unchanged.
            List<MaintenanceAttributeLookupCode> lookupCode = new List<MaintenanceAttributeLookupCode>() { MaintenanceAttributeLookupCode.InventoryLocationContainerType };

            List<MaintenanceAttributeLookup> attributeLookups = null;
            try
            {
                attributeLookups = await this.VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(lookupCode, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }

            if (attributeLookups != null && attributeLookups.Any())
            {
                this.CommentCategories = attributeLookups.Where(y => y.LookupCode == EnumsHelper.GetKeyValue(MaintenanceAttributeLookupCode.InventoryLocationContainerType)).ToList();
            }
        }

        /// <summary>
        /// The messenger registration is removed first so no part lists reach AddPartToLocation
        /// while the state below is being torn down.
        /// </summary>
        public override void Cleanup()
        {
            /// Unsubscribe
            Messenger.Default.Unregister<List<InventoryDetailResponse>>(this, ID, AddPartToLocation);

            if (_contextMenu != null)
            {
                _contextMenu.Clear();
                _contextMenu = null;
            }
            if (_saveCommand != null)
            {
                _saveCommand = null;
            }
            if (_cancelCommand != null)
            {
                _cancelCommand = null;
            }
            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }
            if (SelectedVessel != null)
            {
                SelectedVessel = null;
            }
            if (VesselNextPosition != null)
            {
                VesselNextPosition.Cleanup();
                VesselNextPosition = null;
            }
            if (InventoryLocationsList != null)
            {
                // Handlers are detached before Reset so changes raised while emptying the
                // collection do not call back into this view model.
                InventoryLocationsList.PropertiesChanged -= RaiseCommandChanges;
                InventoryLocationsList.CollectionChanged -= OnInventoryLocationListChanged;
                InventoryLocationsList.SelectedItemChanged -= SelectedItemChanged;
                InventoryLocationsList.Reset();
                InventoryLocationsList.Cleanup();
                InventoryLocationsList = null;
            }
            if (SpareDetailsView != null)
            {
                // The detail panel is cleaned up after the list, whose change handler was the one
                // writing its IsEnabled.
                SpareDetailsView.Cleanup();
                SpareDetailsView = null;
            }
            if (_addLocationCommand != null)
            {
                _addLocationCommand = null;
            }
            if (_searchCommand != null)
            {
                _searchCommand = null;
            }
            if (_addPartToLocationCommand != null)
            {
                _addPartToLocationCommand = null;
            }

            if (_exportComponentDetailsCommand != null)
            {
                _exportComponentDetailsCommand = null;
            }

            if (_changeComponentCommand != null)
            {
                _changeComponentCommand = null;
            }

            if (this._commentCategories != null)
            {
                this._commentCategories.Clear();
                this._commentCategories = null;
            }

            _navigateComponentDetailCommand = null;

            // base.Cleanup runs last, after this view model's own references are released.
            cultureToRestore = null;
            base.Cleanup();
        }
    }
}
