/*
 * Runs the lube-oil setup screen for one vessel. It first works out which vessel to show: in
 * vessel view it uses the module's current vessel, and otherwise it uses the navigation parameter
 * or the side filter. It then loads the vessel header, and after that loads the mapped components
 * and the setup statistics at the same time under one fresh cancellation token. To map components
 * it opens the hierarchy explorer, which sends its picks back through the Messenger channel
 * registered in the constructor; only components not already listed are saved, and the lists are
 * then reloaded. Removing a component asks for confirmation, calls the service and reloads, and
 * `Cleanup` must run to unregister the Messenger handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.PMSComponent;
using EvraTo.Framework.Common.Model.Marine.PMSInventory;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;


namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LubeOil
{
    /// <summary>
    /// Shares `_vesselId`, `SelectedVessel` and `ComponentsList` across the load, map, save and
    /// remove paths, so changing how one of them is set affects every service call below.
    /// </summary>
    public class LubeOilVesselSetupViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Taken from the `PMSNavigationParameter` in `RefreshAsync` and invoked with true at the
        /// end of every `RefreshDetailsAsync` run: after a manual refresh, a map-grades save, a
        /// successful mapping or a successful removal.
        /// </summary>
        private Action<bool> OnSave;
        /// <summary>
        /// Vessel identifier passed to every service call and navigation; when it is null or
        /// whitespace, the loaders skip the service and the component list ends up empty.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Filled only from a loaded vessel header and passed to the hierarchy explorer together
        /// with `_vesselId`.
        /// </summary>
        private string _vesselName;

        #region Routed Properties
        /// <summary>
        /// Created only outside vessel view, and only once per instance, in `RefreshAsync`; later
        /// refreshes reuse it.
        /// </summary>
        private SideFilterViewModel _sideFilterView;
        public SideFilterViewModel SideFilterView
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

        private UserMenuItem _selectedVessel;
        public UserMenuItem SelectedVessel
        {
            get
            {
                return _selectedVessel;
            }

            set
            {
                // `Set` returns true only when the value really changes, and only then are the
                // can-execute states of map grades and remove re-evaluated.
                if (Set(() => SelectedVessel, ref _selectedVessel, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// True only when `SelectedVessel` is a vessel-type menu item; the vessel-view branch of
        /// `RefreshAsync` never sets it.
        /// </summary>
        private bool _isVesselSelected;
        public bool IsVesselSelected
        {
            get
            {
                return _isVesselSelected;
            }

            set
            {
                Set(() => IsVesselSelected, ref _isVesselSelected, value);
            }
        }

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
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
        /// Replaced with a new collection on every load rather than edited in place, so bindings
        /// always see a whole new list.
        /// </summary>
        private SpecialisedObservableCollection<LubeOilComponentDetailResponseViewModel> _componentsList;
        public SpecialisedObservableCollection<LubeOilComponentDetailResponseViewModel> ComponentsList
        {
            get
            {
                return _componentsList;
            }
            set
            {
                Set(() => ComponentsList, ref _componentsList, value);
            }
        }

        private MenuItem _manageComponentGroup;
        public MenuItem ManageComponentGroup
        {
            get
            {
                // Built lazily on first read, so the permission check in
                // `GetManageComponentGroupMenu` runs once and its result is kept until `Cleanup`.
                return _manageComponentGroup ?? (_manageComponentGroup = GetManageComponentGroupMenu());
            }
        }

        /// <summary>
        /// Only replaced when the statistics service returns a response, so a skipped or cancelled
        /// load keeps the previous statistics.
        /// </summary>
        private LubeOilSetupStatisticsDetailViewModel _lubeOilStatisticsDetail;
        public LubeOilSetupStatisticsDetailViewModel LubeOilStatisticsDetail
        {
            get
            {
                return _lubeOilStatisticsDetail;
            }
            set
            {
                Set(() => LubeOilStatisticsDetail, ref _lubeOilStatisticsDetail, value);
            }
        }
        #endregion

        #region Routed Commands

        private RelayCommand _mapGradesCommand;
        public RelayCommand MapGradesCommand
        {
            get
            {
                // Enabled only while a component row is selected and the user holds the map-grades
                // security key; `RaiseCommandChanges` re-checks this.
                return _mapGradesCommand ?? (_mapGradesCommand = new RelayCommand(NavigateToMapGradesDialogView, CanNavigateToMapGradesDialogView));
            }
        }

        private RelayCommand _mapComponentCommand;
        public RelayCommand MapComponentCommand
        {
            get
            {
                // Has no can-execute check; whether the user can reach it is decided when the menu
                // item is added in `GetManageComponentGroupMenu`.
                return _mapComponentCommand ?? (_mapComponentCommand = new RelayCommand(MapComponent));
            }
        }

        private RelayCommand<LubeOilComponentDetailResponseViewModel> _navigateComponentDetailsCommand;
        public RelayCommand<LubeOilComponentDetailResponseViewModel> NavigateComponentDetailsCommand
        {
            get
            {
                // The command parameter is the grid row whose component is opened for viewing.
                return _navigateComponentDetailsCommand ?? (_navigateComponentDetailsCommand = new RelayCommand<LubeOilComponentDetailResponseViewModel>(NavigateComponentDetails));
            }
        }

        private RelayCommand<LubeOilComponentDetailResponseViewModel> _navigateToViewGradesDialogCommand;
        public RelayCommand<LubeOilComponentDetailResponseViewModel> NavigateToViewGradesDialogCommand
        {
            get
            {
                // The command parameter is the row whose grades are shown; this uses the row
                // itself, not `ComponentsList.SelectedItem`.
                return _navigateToViewGradesDialogCommand ?? (_navigateToViewGradesDialogCommand = new RelayCommand<LubeOilComponentDetailResponseViewModel>(NavigateToLubeOilViewGradesDialog));
            }
        }

        private RelayCommand _removeComponentCommand;
        public RelayCommand RemoveComponentCommand
        {
            get
            {
                // Enabled only with a non-empty list, a selected row and the remove security key.
                return _removeComponentCommand ?? (_removeComponentCommand = new RelayCommand(RemoveComponent, CanRemoveComponent));
            }
        }

        private RelayCommand _refreshCommand;
        public RelayCommand RefreshCommand
        {
            get
            {
                // Reloads only the components and statistics, not the vessel header, and then
                // invokes `OnSave`.
                return _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshDetails));
            }
        }
        #endregion
        #region constructor


        public LubeOilVesselSetupViewModel()
            : base("LO Vessel Setup", "LO Vessel Setup", new ResourceIcon("LubeOilSetupGeometry"))
        {
            // The channel token is `ID` plus the description of `HierarchySelection.PartNumber`,
            // which pairs with the `ID` and `PartNumber` passed to the hierarchy explorer in
            // `MapComponent`; `Cleanup` unregisters it with the same token.
            Messenger.Default.Register<object>(this, ID + EnumsHelper.GetDescription(HierarchySelection.PartNumber), AddComponents);

        }

        #endregion

        #region Routed Methods
        /// <summary>
        /// Refresh view data.
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public override async Task RefreshAsync(object parameter)
        {
            // `param` stays null when no parameter is given, so `param?.SelectedVessel` below is
            // safe to read in that case.
            PMSNavigationParameter param = null;
            if (parameter != null)
            {
                param = parameter as PMSNavigationParameter;
                OnSave = param.OnSave;
            }

            // In vessel view the vessel comes only from the module's vessel details, and no side
            // filter is built.
            if (IsVesselView)
            {
                if (VMService.ModuleService.VesselDetails != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselDetails.VesselId))
                {
                    _vesselId = VMService.ModuleService.VesselDetails.VesselId;
                    // Builds a vessel-type menu item from the id so that `GetVesselHeaderDetail`
                    // treats it as a vessel.
                    SelectedVessel = new UserMenuItem
                    {
                        Identifier = _vesselId,
                        UserMenuItemType = UserMenuItemType.Vessel
                    };
                }
            }
            else
            {
                // A vessel passed in the parameter replaces the current selection and closes the
                // vessel pane of an existing side filter.
                if (param?.SelectedVessel != null)
                {
                    SelectedVessel = param.SelectedVessel;
                    if (SideFilterView != null)
                    {
                        SideFilterView.IsVesselsOpen = false;
                    }
                }

                // When no new vessel is passed, the earlier `SelectedVessel` is kept and its
                // identifier becomes `_vesselId` again.
                if (SelectedVessel != null)
                {
                    IsVesselSelected = SelectedVessel.UserMenuItemType == UserMenuItemType.Vessel;
                    _vesselId = SelectedVessel.Identifier;
                }

                // The side filter starts with the vessel pane open, seeded with the current
                // selection, which may be null on the first visit.
                if (SideFilterView == null)
                {
                    PlannedMaintenanceStartParameter _sideViewParam = null;
                    if (_sideViewParam == null)
                    {
                        _sideViewParam = new PlannedMaintenanceStartParameter();
                        _sideViewParam.SetUserMenuItem(SelectedVessel);
                    }

                    SideFilterView = new SideFilterViewModel(_sideViewParam, NavigationContext, ID, false, false, false)
                    {
                        IsVesselsOpen = true
                    };
                    // Filter changes come back through `ApplyFilterAction`, which resets the
                    // vessel and reloads the data.
                    SideFilterView.ApplyFilterAction += ApplyFilterAction;
                }
            }
            // Runs only after the vessel has been resolved, because every loader reads
            // `SelectedVessel` or `_vesselId`.
            await GetViewDataAsync();
        }

        /// <summary>
        /// To Raise Command Changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Commands are created lazily, so only those already created by a binding are
            // notified.
            if (_mapGradesCommand != null)
            {
                _mapGradesCommand.RaiseCanExecuteChanged();
            }
            if (_removeComponentCommand != null)
            {
                _removeComponentCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion

        /// <summary>
        /// Gets the manage component group menu.
        /// </summary>
        /// <returns>the manage component group Menu.</returns>
        private MenuItem GetManageComponentGroupMenu()
        {
            MenuItem _manageComponentGrp = new MenuItem();

            // Looks up a fixed security key of the module; without that permission the returned
            // menu has no items.
            var mapComponentSecurityKey = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "DBC5660E-1579-43C2-8870-BEBF7A7ECE0C");
            if (mapComponentSecurityKey.Permission)
            {
                _manageComponentGrp.Items.Add(new MenuItem("Map Component", "Map Component", "PlusGeometry", MapComponentCommand)
                {
                    DisplaySize = DisplaySize.IconOrLabel
                });
            }

            return _manageComponentGrp;
        }

        /// <summary>
        /// To apply filter.
        /// </summary>
        private void ApplyFilterAction(PlannedMaintenanceStartParameter parameter)
        {
            // A choice in `VesselLookup` takes priority over a choice in the `Vessels` list; if
            // neither has a selection, the vessel stays as it was, but the data still reloads.
            if (SideFilterView != null)
            {
                if (SideFilterView.VesselLookup != null && SideFilterView.VesselLookup.SelectedItem != null)
                {
                    SideFilterView.IsVesselsOpen = false;
                    // Both `_vesselId` and `SelectedVessel` come from the same lookup entity, so
                    // they stay in step.
                    _vesselId = SideFilterView.VesselLookup.SelectedItem.Entity.VesselId;
                    SelectedVessel = new UserMenuItem()
                    {
                        Identifier = SideFilterView.VesselLookup.SelectedItem.Entity.VesselId,
                        UserMenuItemType = UserMenuItemType.Vessel
                    };
                    IsVesselSelected = SelectedVessel.UserMenuItemType == UserMenuItemType.Vessel;
                }
                else if (SideFilterView.Vessels != null && SideFilterView.Vessels.SelectedItem != null && SideFilterView.Vessels.SelectedItem.Entity != null)
                {
                    SideFilterView.IsVesselsOpen = false;
                    _vesselId = IsVesselSelected ? SelectedVessel.Identifier : null;
                    SelectedVessel = SideFilterView.Vessels.SelectedItem.Entity;
                    IsVesselSelected = SelectedVessel.UserMenuItemType == UserMenuItemType.Vessel;
                }
                // Starts the load without awaiting it, so `RaiseCommandChanges` runs before the
                // new list arrives; `OnSelectedItemChanged` on the new list raises the changes
                // again later.
                _ = GetViewDataAsync();
            }
            RaiseCommandChanges();
        }


        /// <summary>
        /// Asynchronously Get View Data.
        /// </summary>
        private async Task GetViewDataAsync()
        {
            // Busy indicator is a counter, and the `finally` block keeps `AddIsBusy` and
            // `RemoveIsBusy` paired even when a call fails.
            AddIsBusy();
            try
            {
                //load composite data
                await GetVesselHeaderDetail();

                // The current token is released and a new one created before each load, save or
                // removal, and the two loaders share this one token.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                // Both loaders catch their own cancellation, so the catch here only sees
                // cancellation raised elsewhere in the block.
                await Task.WhenAll(GetLubeOilMappedComponents(token), GetLubeOilStatisticsAsync(token));
            }
            catch (OperationCanceledException) { } //Do Nothing
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// To Get Vessel Header Detail.
        /// </summary>
        /// <returns></returns>
        private async Task GetVesselHeaderDetail()
        {
            // Disposes the old header first, so choosing a non-vessel item leaves
            // `VesselHeaderDetail` null.
            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }

            if (SelectedVessel != null && SelectedVessel.UserMenuItemType == UserMenuItemType.Vessel)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID)
                {
                    VesselId = SelectedVessel.Identifier
                };
                // Adds a second busy count around the header refresh, on top of the one held by
                // `GetViewDataAsync`.
                AddIsBusy();
                await VesselHeaderDetail.RefreshDetail();
                // Checked again after the await, because the property can be replaced or cleared
                // while the refresh runs.
                if (VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null)
                {
                    _vesselName = VesselHeaderDetail.VesselDetail.Name;
                }
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// To get the lube oil mapped components.
        /// </summary>
        /// <param name="token">Cancellation token.</param>
        /// <returns></returns>
        private async Task GetLubeOilMappedComponents(CancellationToken token)
        {
            List<LubeOilComponentDetailResponse> response = null;
            try
            {
                // With no vessel id the service is not called, `response` stays null and the list
                // becomes empty.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    response = await VMService.DataService.VesselPMSService.GetLubeOilMappedComponents(_vesselId, token);
                }
            }
            catch (OperationCanceledException) { }

            if (response != null && response.Any())
            {
                // Wraps each response item in a view model and hooks selection changes, so
                // selecting a row updates the map-grades and remove commands.
                ComponentsList = new SpecialisedObservableCollection<LubeOilComponentDetailResponseViewModel>(response.Select(x => new LubeOilComponentDetailResponseViewModel(x, NavigationContext)))
                {
                    OnSelectedItemChanged = OnSelectedItemChanged
                };
            }
            else
            {
                // The empty collection has no selection hook, which is harmless because it has no
                // rows to select.
                ComponentsList = new SpecialisedObservableCollection<LubeOilComponentDetailResponseViewModel>();
            }
        }


        /// <summary>
        /// To Get Lube Oil Statistics.
        /// </summary>
        /// <param name="token">cancellation token.</param>
        /// <returns>Task.</returns>
        private async Task GetLubeOilStatisticsAsync(CancellationToken token)
        {

            LubeOilSetupStatisticsDetail response = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    response = await VMService.DataService.VesselPMSService.GetLubeOilSetupStatistics(_vesselId, token);
                }
            }
            catch (OperationCanceledException) { }

            // A null response, from a missing vessel id or a cancellation, keeps the last
            // statistics on screen.
            if (response != null)
            {
                LubeOilStatisticsDetail = new LubeOilSetupStatisticsDetailViewModel(response, NavigationContext);
            }
        }

        /// <summary>
        /// To refresh the view details.
        /// </summary>
        private void RefreshDetails()
        {
            // Lets commands and callbacks without async support start the refresh without awaiting
            // it.
            _ = RefreshDetailsAsync();
        }

        /// <summary>
        /// To refresh the view details.
        /// </summary>
        private async Task RefreshDetailsAsync()
        {
            AddIsBusy();
            try
            {
                // Uses a fresh token, just like `GetViewDataAsync`, but does not reload the vessel
                // header.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                await Task.WhenAll(GetLubeOilMappedComponents(token), GetLubeOilStatisticsAsync(token));
            }
            catch (OperationCanceledException) { } //Do Nothing
            finally
            {
                RemoveIsBusy();
            }

            // Runs after the busy count is released, whether the loads finished or were cancelled.
            OnSave?.Invoke(true);
        }

        /// <summary>
        /// To map component action.
        /// </summary>
        private void MapComponent()
        {
            // `ID` is passed as the origin, and together with `PartNumber` it forms the Messenger
            // channel that `AddComponents` listens on; the components already mapped are
            // preselected and component rows are disabled.
            HierarchyExplorerParameter parameter = new HierarchyExplorerParameter(_vesselId, _vesselName, ID, HierarchySelection.PartNumber)
            {
                IsDisableComponent = true,
                SelectedComponents = GetSelectedComponents(),
                PopupOriginModule = EnumsHelper.GetKeyValue(VesselModules.DeficiencyReport)
            };

            VMService.ModuleNavigationService.Common.NavigateHierarchyExplorer(NavigationContext, parameter);
        }

        /// <summary>
        /// Get pre Selected Components.
        /// </summary>
        private List<HierarchyExplorerMappingDetailViewModel> GetSelectedComponents()
        {
            // Returns null, not an empty list, when nothing is mapped yet.
            List<HierarchyExplorerMappingDetailViewModel> selectedComponents = null;
            if (ComponentsList != null && ComponentsList.Any())
            {
                selectedComponents = new List<HierarchyExplorerMappingDetailViewModel>();
                ComponentsList.ForEach(component => selectedComponents.Add(new HierarchyExplorerMappingDetailViewModel(new Contracts.Custom.Common.HierarchyExplorerMappingDetail
                {
                    PtrId = component.PtrId,
                    PgrId = component.PgrId,
                    SystemArea = component.SystemArea,
                    ComponentName = component.ComponentName,
                    Model = component.Model,
                    Maker = component.Maker
                }, NavigationContext)));
            }
            return selectedComponents;
        }

        /// <summary>
        /// To add selected Components.
        /// </summary>
        /// <param name="selectedItem"></param>
        private void AddComponents(object selectedItem)
        {
            // Messages on this channel that are not a list of hierarchy mapping view models are
            // ignored.
            if (selectedItem is List<HierarchyExplorerMappingDetailViewModel>)
            {
                _ = SaveMappedComponentAsync(selectedItem as List<HierarchyExplorerMappingDetailViewModel>);
            }
        }

        /// <summary>
        /// To save mapped Component(s).
        /// </summary>
        /// <returns></returns>
        private async Task SaveMappedComponentAsync(List<HierarchyExplorerMappingDetailViewModel> selectedItem)
        {
            // A null or empty selection does nothing, with no alert shown.
            if (selectedItem != null && selectedItem.Any())
            {
                UpdateResponse<bool> response = null;
                // Components already in the list are dropped. For example, with A and B mapped and
                // A, B and C picked, only C is sent; with only A and B picked, the request is
                // empty, no call is made, and the error alert appears.
                List<SaveVesParticularExtraInfoRequest> request = GetRequest(selectedItem);
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                try
                {
                    if (request != null && request.Any())
                    {
                        response = await VMService.DataService.VesselPMSService.SaveVesParticularExtraInfoDetails(request, token);
                    }
                }
                catch (OperationCanceledException) { } //Do Nothing
                finally
                {
                    RemoveIsBusy();
                }

                // Any null response leads to the error alert, whether it came from an empty
                // request, a cancellation or a failure reported by the service.
                if (response != null && response.Result)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Components mapped successfully.");
                    await RefreshDetailsAsync();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Component mapping failed.");
                }
            }
        }

        /// <summary>
        /// get vessel request.
        /// </summary>
        /// <param name="selectedItem"></param>
        /// <returns></returns>
        private List<SaveVesParticularExtraInfoRequest> GetRequest(List<HierarchyExplorerMappingDetailViewModel> selectedItem)
        {
            List<SaveVesParticularExtraInfoRequest> request = new List<SaveVesParticularExtraInfoRequest>();
            // Filters by `PtrId` against `ComponentsList`, which must not be null here; each new
            // component is marked as using lube oil.
            foreach (var component in selectedItem.Where(x => !ComponentsList.Select(c => c.PtrId).Contains(x.PtrId)))
            {
                request.Add(new SaveVesParticularExtraInfoRequest
                {
                    PtrId = component.PtrId,
                    EquipmentUsesLubeOil = true
                });
            }
            return request;
        }

        /// <summary>
        /// Checks whether the lube oil setup map grades dialog view can be opened.
        /// </summary>
        /// <returns></returns>
        private bool CanNavigateToMapGradesDialogView()
        {
            // Looks up the map-grades security key on every can-execute check, and only after a
            // row is selected.
            return ComponentsList != null && ComponentsList.SelectedItem != null && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "652253D6-660D-4A09-A316-20F44ACC07D2").Permission;
        }

        /// <summary>
        /// To navigate to the map grades dialog view.
        /// </summary>
        private void NavigateToMapGradesDialogView()
        {
            // The dialog gets `RefreshDetails` as its save action, so saving grades reloads the
            // list and statistics and then invokes `OnSave`.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToLubeOilSetupMapGradesDialogView(NavigationContext, new PMSNavigationParameter
            {
                VesselId = _vesselId,
                PtrId = ComponentsList.SelectedItem.PtrId,
                SaveAction = RefreshDetails
            });
        }

        /// <summary>
        /// To Handle the Selected Item Changed event.
        /// </summary>
        /// <param name="selectedItem"></param>
        private void OnSelectedItemChanged(LubeOilComponentDetailResponseViewModel selectedItem)
        {
            // The changed item itself is not used; the commands re-read
            // `ComponentsList.SelectedItem`.
            RaiseCommandChanges();
        }

        /// <summary>
        /// To navigate component details.
        /// </summary>
        /// <param name="selectedItem"></param>
        private void NavigateComponentDetails(LubeOilComponentDetailResponseViewModel selectedItem)
        {
            // Opens the component editor for the row's `PtrId` on the current `SelectedVessel`;
            // the other arguments are fixed as written.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, null, selectedItem.PtrId, null, SelectedVessel, null, true, false, false, null, false);
        }

        /// <summary>
        /// To navigate to LubeOil viewGrades Dialog.
        /// </summary>
        /// <param name="selectedItem"></param>
        private void NavigateToLubeOilViewGradesDialog(LubeOilComponentDetailResponseViewModel selectedItem)
        {
            // Passes only the vessel id and the row's `PtrId`, with no save action, so closing
            // this dialog does not reload the screen.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToLubeOilViewGradesDialog(NavigationContext, new PMSNavigationParameter
            {
                VesselId = _vesselId,
                PtrId = selectedItem.PtrId
            });
        }
        #region LubeOil

        /// <summary>
        /// To Check whether can remove component or not.
        /// </summary>
        /// <returns>True if can remove otherwise False.</returns>
        private bool CanRemoveComponent()
        {
            // Checks the selection before the security lookup, so the key is only queried when a
            // row is selected.
            return ComponentsList != null && ComponentsList.Any()
                && ComponentsList.SelectedItem != null && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "028E1384-8D7B-4B0F-9EFC-ECF702874B2B").Permission;
        }

        /// <summary>
        /// To Remove component.
        /// </summary>
        private void RemoveComponent()
        {
            // The confirm callback gets a nullable bool, and only an explicit true starts the
            // removal.
            VMService.DialogService.Confirm("Are you sure you want to remove the selected component?", (obj) =>
            {
                if (obj.HasValue && obj.Value)
                {
                    _ = RemoveComponentAsync();
                }
            });
        }

        /// <summary>
        /// Asynchronously Remove Component.
        /// </summary>
        /// <returns>Task.</returns>
        private async Task RemoveComponentAsync()
        {
            // Checks the selection again, because it can change or clear while the confirmation is
            // open.
            if (ComponentsList != null && ComponentsList.Any() && ComponentsList.SelectedItem != null && !string.IsNullOrWhiteSpace(ComponentsList.SelectedItem.PtrId))
            {
                UpdateResponse<bool> response = null;
                RemoveComponenLubeOilMappingRequest request = new RemoveComponenLubeOilMappingRequest
                {
                    PtrId = ComponentsList.SelectedItem.PtrId
                };

                AddIsBusy();
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                try
                {
                    if (request != null && !string.IsNullOrWhiteSpace(request.PtrId))
                    {
                        response = await VMService.DataService.VesselPMSService.RemoveComponentLubeOilMapping(request, token);
                    }
                }
                catch (OperationCanceledException) { } //Do Nothing
                finally
                {
                    RemoveIsBusy();
                }

                // A null response from cancellation also shows the failure alert; only a true
                // result reloads the data.
                if (response != null && response.Result)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Component removed successfully.");
                    await RefreshDetailsAsync();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to remove component.");
                }
            }
        }
        #endregion

        /// <summary>
        /// Cleanup.
        /// </summary>
        public override void Cleanup()
        {
            // Writes the backing fields directly, so no property-changed notifications fire during
            // teardown.
            if (_sideFilterView != null)
            {
                _sideFilterView.Cleanup();
                _sideFilterView = null;
            }

            if (_selectedVessel != null)
            {
                _selectedVessel = null;
            }

            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_componentsList != null)
            {
                _componentsList.Cleanup();
                _componentsList = null;
            }

            if (_manageComponentGroup != null)
            {
                _manageComponentGroup.Cleanup();
                _manageComponentGroup = null;
            }

            if (_lubeOilStatisticsDetail != null)
            {
                _lubeOilStatisticsDetail.Cleanup();
                _lubeOilStatisticsDetail = null;
            }

            // Must use the same token as the constructor; otherwise the Messenger would keep
            // sending hierarchy results to this instance.
            Messenger.Default.Unregister<object>(this, ID + EnumsHelper.GetDescription(HierarchySelection.PartNumber), AddComponents);

            // Nulling the commands means any later read of a command property builds a new
            // command.
            _mapComponentCommand = null;
            _mapGradesCommand = null;
            _navigateComponentDetailsCommand = null;
            _removeComponentCommand = null;
            _navigateToViewGradesDialogCommand = null;
            _refreshCommand = null;
            base.Cleanup();
        }
    }
}
