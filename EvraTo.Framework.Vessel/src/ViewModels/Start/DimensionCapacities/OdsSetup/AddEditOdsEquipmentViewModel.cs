/*
 * Backs a dialog that adds, edits or shows the ODS details of one piece of vessel equipment, along
 * with the work orders mapped to it. RefreshAsync reads a parameter dictionary and picks a mode
 * from IsForAdd: null means view, true means add and false means edit. It then builds the
 * hierarchy explorer and loads categories, equipment detail and, outside add mode, work orders and
 * component header info. In add mode those loads wait until a component is picked in the explorer.
 * SaveData copies the changed work order mappings into the equipment entity and sends it to the
 * environmental service, and closing the view broadcasts a refresh message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.HierarchyExplorer;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.Vessel.ViewModels.Start.DimensionCapacities.OdsSetup
{
    public class AddEditOdsEquipmentViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Identifiers read from the navigation parameters. _componentId goes into every data
        /// request and is replaced when a component is chosen in the hierarchy explorer.
        /// </summary>
        string _vesselId;
        string _vesselName;
        string _componentId;

        /// <summary>
        /// Install date passed in by the caller; GetEquipmentDetail copies it into the equipment
        /// detail only in add mode.
        /// </summary>
        DateTime? _shipsureInstallDate;
        SpecialisedObservableCollection<ODSEquipmentWorkOrderResponseViewModel> _workOrders;
        EquipmentContainingODSDetailViewModel _equipmentDetail;
        ComponentSearchResponseViewModel _additionalEquipmentDetail;
        int _workOrderCount;
        HierarchyExplorerControlViewModel _hierarchyExplorer;

        SpecialisedObservableCollection<CategoriesDetailViewModel> _typeList;
        CategoriesDetailViewModel _selectedType;
        bool _isSelectAll;
        int _selectedItemCount;
        bool _isViewMode;
        /// <summary>
        /// Three-way mode flag: null is view, true is add, false is edit. RefreshAsync, Validate
        /// and GetEquipmentDetail all branch on it.
        /// </summary>
        bool? _isForAdd;
        bool _isHirearchyVisible;
        /// <summary>
        /// Snapshot of the full work order list, used while WorkOrders is filtered down to the
        /// selected items so the full list can be put back.
        /// </summary>
        SpecialisedObservableCollection<ODSEquipmentWorkOrderResponseViewModel> _localEquipmentList;
        bool _isShowSelectedWorkOrder;
        /// <summary>
        /// Total number of work orders loaded, set alongside WorkOrderCount; ShowSelectedWorkOrder
        /// changes WorkOrderCount but leaves this one alone.
        /// </summary>
        int _allItemCount;

        public SpecialisedObservableCollection<ODSEquipmentWorkOrderResponseViewModel> WorkOrders
        {
            get => _workOrders;
            set => Set(() => WorkOrders, ref _workOrders, value);
        }

        public EquipmentContainingODSDetailViewModel EquipmentDetail
        {
            get => _equipmentDetail;
            set => Set(() => EquipmentDetail, ref _equipmentDetail, value);
        }

        public ComponentSearchResponseViewModel AdditionalEquipmentDetail
        {
            get => _additionalEquipmentDetail;
            set => Set(() => AdditionalEquipmentDetail, ref _additionalEquipmentDetail, value);
        }

        public int WorkOrderCount
        {
            get => _workOrderCount;
            set => Set(() => WorkOrderCount, ref _workOrderCount, value);
        }

        public HierarchyExplorerControlViewModel HierarchyExplorer
        {
            get => _hierarchyExplorer;
            set => Set(() => HierarchyExplorer, ref _hierarchyExplorer, value);
        }

        public SpecialisedObservableCollection<CategoriesDetailViewModel> TypeList
        {
            get => _typeList;
            set => Set(() => TypeList, ref _typeList, value);
        }

        public CategoriesDetailViewModel SelectedType
        {
            get => _selectedType;

            set
            {
                // Writes back only when the value actually changes, is not null, a detail exists
                // and the view is editable. The substance name is cleared unless the type
                // description is "Other", compared without case, so a typed substance name
                // survives only for that type.
                if (Set(() => SelectedType, ref _selectedType, value))
                {
                    if (value != null && EquipmentDetail != null && !IsViewMode)
                    {
                        EquipmentDetail.RefrigerantTypeId = value.EncId;
                        EquipmentDetail.RefrigerantType = value.EncDescription;
                        if (!string.IsNullOrWhiteSpace(value.EncDescription) && !value.EncDescription.ToLower().Equals("Other".ToLower()))
                        {
                            EquipmentDetail.SubstanceName = null;
                        }
                    }
                }
                // Runs even when Set reports no change, so command state is re-evaluated on every
                // assignment.
                RaiseCommandChanges();
            }
        }

        public bool IsSelectAll
        {
            get => _isSelectAll;

            set
            {
                // Pushes the new value to every work order, iterating over a copy of the list.
                if (Set(() => IsSelectAll, ref _isSelectAll, value))
                {
                    if (WorkOrders != null && WorkOrders.Any())
                    {
                        WorkOrders.ToList().ForEach(x => x.IsSelected = value);
                    }
                }
            }
        }

        public int SelectedItemCount
        {
            get => _selectedItemCount;
            set => Set(() => SelectedItemCount, ref _selectedItemCount, value);
        }

        public bool IsViewMode
        {
            get => _isViewMode;
            set => Set(() => IsViewMode, ref _isViewMode, value);
        }

        public bool? IsForAdd
        {
            get => _isForAdd;
            set => Set(() => IsForAdd, ref _isForAdd, value);
        }

        public bool IsHirearchyVisible
        {
            get => _isHirearchyVisible;
            set => Set(() => IsHirearchyVisible, ref _isHirearchyVisible, value);
        }

        public bool IsShowSelectedWorkOrder
        {
            get => _isShowSelectedWorkOrder;
            set => Set(() => IsShowSelectedWorkOrder, ref _isShowSelectedWorkOrder, value);
        }

        public int AllItemCount
        {
            get => _allItemCount;
            set => Set(() => AllItemCount, ref _allItemCount, value);
        }

        /// <summary>
        /// Subscribes to Closed so the setup list is told to refresh; Cleanup removes this handler.
        /// </summary>
        public AddEditOdsEquipmentViewModel() : base(string.Empty,
            string.Empty, null)
        {
            Closed += AddEditOdsEquipmentViewModel_Closed;
        }

        RelayCommand<ODSEquipmentWorkOrderResponseViewModel> _onClickJobNameNavigationCommand;
        /// <summary>
        /// Commands are created lazily on first access, which is why RaiseCommandChanges uses
        /// null-conditional calls on the backing fields.
        /// </summary>
        public RelayCommand<ODSEquipmentWorkOrderResponseViewModel> OnClickJobNameNavigationCommand => _onClickJobNameNavigationCommand ?? (_onClickJobNameNavigationCommand = new RelayCommand<ODSEquipmentWorkOrderResponseViewModel>(OnClickJobNameNavigation));
        RelayCommand _saveCommand;
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(SaveData, CanSaveData));

        RelayCommand _showSelectedWorkOrderCommand;
        public RelayCommand ShowSelectedWorkOrderCommand => _showSelectedWorkOrderCommand ?? (_showSelectedWorkOrderCommand = new RelayCommand(ShowSelectedWorkOrder, CanShowSelectedWorkOrder));

        /// <summary>
        /// Does nothing unless the parameter is a Dictionary&lt;string, object&gt;. A key that is
        /// absent leaves the previous field value in place.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                CreateValidations();

                Dictionary<string, object> _parameter = parameter as Dictionary<string, object>;
                if (_parameter.ContainsKey("VesId"))
                {
                    _vesselId = (string)_parameter["VesId"];
                }
                if (_parameter.ContainsKey("IsForAdd"))
                {
                    IsForAdd = (bool?)_parameter["IsForAdd"];
                }
                if (_parameter.ContainsKey("VesselName"))
                {
                    _vesselName = (string)_parameter["VesselName"];
                }
                if (_parameter.ContainsKey("ComponentId"))
                {
                    _componentId = (string)_parameter["ComponentId"];
                }
                if (_parameter.ContainsKey("ShipsureInstallDate"))
                {
                    _shipsureInstallDate = (DateTime?)_parameter["ShipsureInstallDate"];
                }
                // Exactly one of these three blocks matches, and it sets the title, whether the
                // view is read-only, and whether the component picker is shown.
                if (!_isForAdd.HasValue)
                {
                    Title = "View Equipment Detail";
                    IsViewMode = true;
                    IsHirearchyVisible = false;
                }
                if (_isForAdd.HasValue && _isForAdd.Value)
                {
                    Title = "Add Equipment";
                    IsViewMode = false;
                    IsHirearchyVisible = true;
                }
                if (_isForAdd.HasValue && !_isForAdd.Value)
                {
                    Title = "Edit Equipment Detail";
                    IsViewMode = false;
                    IsHirearchyVisible = false;
                }
                // Built after the mode is known so the explorer button is disabled in view mode.
                InitialiseHierarchyExplorer();

                ReleaseCurrentCancelationToken();
                // This one token is shared by every load that follows in this refresh.
                var token = GetCurrentCancellationToken();

                // Categories must be loaded before equipment detail, because GetEquipmentDetail
                // looks up SelectedType in TypeList; in the other order, the saved refrigerant
                // type would not be matched.
                await GetEnvironmentalCategories(token);
                await GetEquipmentDetail(token);

                // View and edit modes load work orders and header info in parallel. Add mode has
                // no component yet, so OnComponentSelectionChanged loads them later.
                if (!_isForAdd.HasValue || (_isForAdd.HasValue && !_isForAdd.Value))
                {
                    await Task.WhenAll(GetWorkOrders(token), GetAdditionalComponentInfo(token));
                }
                // Created after GetWorkOrders, so the ?.Clear inside GetWorkOrders does nothing on
                // the first load.
                _localEquipmentList = new SpecialisedObservableCollection<ODSEquipmentWorkOrderResponseViewModel>();
            }
        }

        public override void RaiseCommandChanges()
        {
            _saveCommand?.RaiseCanExecuteChanged();
            _showSelectedWorkOrderCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// The blank-component alert applies only in add mode. A null EquipmentDetail counts as
        /// invalid, and all three results must be true for the method to return true.
        /// </summary>
        public override bool Validate()
        {
            bool result = true;
            if (HierarchyExplorer != null && HierarchyExplorer.SelectedComponent == null && _isForAdd.HasValue && _isForAdd.Value)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Component cannot be blank");
                result = false;
            }
            bool equipmentResult = EquipmentDetail != null && EquipmentDetail.Validate();
            return base.Validate() && equipmentResult && result;

        }

        private void CreateValidations()
        {
            // Registers the rule that a refrigerant type must be chosen; base.Validate in Validate
            // reports it.
            AddPropertyValidation(() => SelectedType, () => SelectedType == null ? "Type cannot be blank" : string.Empty);
        }

        /// <summary>
        /// Toggles between the full list and the selected items only. For example, with 5 orders of
        /// which 2 are ticked, turning the filter on copies all 5 into the snapshot and leaves 2 in
        /// WorkOrders, so WorkOrderCount and SelectedItemCount are both 2. Turning it off restores
        /// the 5 from the snapshot. The item objects are shared, so ticks changed while filtered
        /// carry back.
        /// </summary>
        private void ShowSelectedWorkOrder()
        {
            IsShowSelectedWorkOrder = !IsShowSelectedWorkOrder;
            if (IsShowSelectedWorkOrder)
            {
                if (_localEquipmentList != null && WorkOrders != null && WorkOrders.Any())
                {
                    _localEquipmentList.Clear();
                    _localEquipmentList.AddRange(WorkOrders);
                    WorkOrders.Clear();
                    WorkOrders.AddRange(_localEquipmentList.Where(x => x.IsSelected == true));
                }
            }
            else
            {
                WorkOrders.Clear();
                WorkOrders.AddRange(_localEquipmentList);
            }
            WorkOrderCount = WorkOrders.Count;
            SelectedItemCount = WorkOrders.Where(x => x.IsSelected == true).Count();
            RaiseCommandChanges();
        }

        private bool CanShowSelectedWorkOrder()
        {
            // Enabled when there are items and either the filter is already on, so it can be
            // switched off, or at least one item is selected.
            return WorkOrders != null && WorkOrders.Any() && (IsShowSelectedWorkOrder || WorkOrders.Any(x => x.IsSelected == true));
        }

        /// <summary>
        /// Disposes the previous list and resets the filter before loading. A new collection is
        /// assigned before the request so the busy indicator is shown on it. A cancelled request
        /// leaves the list empty.
        /// </summary>
        async Task GetWorkOrders(CancellationToken token)
        {
            CleanUpWorkOrder();
            IsShowSelectedWorkOrder = false;
            _localEquipmentList?.Clear();
            List<ODSEquipmentWorkOrderResponse> response = null;
            ODSEquipmentWorkOrderRequest request = new ODSEquipmentWorkOrderRequest() { ComponentId = _componentId, VesselId = _vesselId };
            WorkOrders = new SpecialisedObservableCollection<ODSEquipmentWorkOrderResponseViewModel>();

            WorkOrders.AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselEnvManService.GetODSEquipmentWorkOrderDetails(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                WorkOrders.RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                WorkOrders.AddRange(response.Select(x =>
                {
                    ODSEquipmentWorkOrderResponseViewModel workOrder = new ODSEquipmentWorkOrderResponseViewModel(x, NavigationContext);

                    // An item starts ticked when the response carries a non-blank PsaId.
                    workOrder.IsSelected = (string.IsNullOrWhiteSpace(x.PsaId)) ? false : true;
                    // Each item calls back here when its selection changes, which keeps the counts
                    // and command state current.
                    workOrder.OnItemSelectionChange = OnWorkOrderItemSelectionChanged;
                    return workOrder;
                }));
                WorkOrderCount = AllItemCount = WorkOrders.Count();
                SelectedItemCount = WorkOrders.Where(x => x.IsSelected == true).Count();
                // Called after the initial IsSelected and callback assignments, so those happen
                // before the start mark rather than after it.
                WorkOrders.ToList().ForEach(x => { x.SetStartMarkDirty(); });
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Recounts after any single item's selection changes. While the filter is on, WorkOrders
        /// holds only the filtered items, so both counts take that smaller number.
        /// </summary>
        void OnWorkOrderItemSelectionChanged()
        {
            if (WorkOrders != null && WorkOrders.Any())
            {
                WorkOrderCount = AllItemCount = WorkOrders.Count();
                SelectedItemCount = WorkOrders.Where(x => x.IsSelected == true).Count();
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// The service is called only when both the component and vessel ids are non-blank.
        /// Otherwise, as in add mode before a component is picked, an empty detail is created and
        /// the type is cleared.
        /// </summary>
        async Task GetEquipmentDetail(CancellationToken token)
        {
            CleanupEquipmentDetail();

            AddIsBusy();
            EquipmentContainingODSDetail response = null;
            EquipmentContainingODSDetailRequest request = new EquipmentContainingODSDetailRequest() { ComponentId = _componentId, VesselId = _vesselId };
            try
            {
                if (!string.IsNullOrWhiteSpace(request.ComponentId) && !string.IsNullOrWhiteSpace(request.VesselId))
                {
                    response = await VMService.DataService.VesselEnvManService.GetEquipmentContainingODSInfo(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null)
            {
                EquipmentDetail = new EquipmentContainingODSDetailViewModel(response, NavigationContext);
                if (!string.IsNullOrWhiteSpace(EquipmentDetail.RefrigerantTypeId) && TypeList != null && TypeList.Any())
                {
                    // FirstOrDefault yields null when no category has that EncId, which clears
                    // SelectedType.
                    var selectedType = TypeList.Where(x => x.EncId == EquipmentDetail.RefrigerantTypeId).FirstOrDefault();
                    SelectedType = selectedType;
                }
            }
            else
            {
                EquipmentDetail = new EquipmentContainingODSDetailViewModel(NavigationContext);
                SelectedType = null;
            }

            // The vessel id is stamped on every detail, fetched or new.
            EquipmentDetail.VesselId = _vesselId;
            if(_isForAdd.HasValue && _isForAdd.Value)
            {
                EquipmentDetail.DateOfInstallation = _shipsureInstallDate;
            }
            // Subscribed so that any edit to the detail re-evaluates the save command;
            // CleanupEquipmentDetail removes the handler.
            EquipmentDetail.PropertyChanged += EquipmentDetail_PropertyChanged;
            // Called last so the assignments above come before the start mark.
            EquipmentDetail.SetStartMarkDirty();
        }

        /// <summary>
        /// Returns the service's answer on whether the component already has an ODS entry, or false
        /// if the request is cancelled.
        /// </summary>
        async Task<bool> ValidateComponentSelection(CancellationToken token)
        {
            bool response = false;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselEnvManService.CheckEquipmentAlreadyHasODS(_componentId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            return response;
        }

        private void EquipmentDetail_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Loads header info for the current component. A null response keeps whatever
        /// AdditionalEquipmentDetail already holds.
        /// </summary>
        async Task GetAdditionalComponentInfo(CancellationToken token)
        {
            ComponentSearchResponse response = null;

            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselPMSService.GetComponentHeaderInfo(_componentId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null)
            {
                AdditionalEquipmentDetail = new ComponentSearchResponseViewModel(response, NavigationContext);
            }
        }

        /// <summary>
        /// Asks only for EquipmentContainingODS categories whose Parameter1 is System; on cancel or
        /// an empty response, TypeList stays empty.
        /// </summary>
        async Task GetEnvironmentalCategories(CancellationToken token)
        {
            List<CategoriesDetail> response = null;
            TypeList = new SpecialisedObservableCollection<CategoriesDetailViewModel>();
            AddIsBusy();
            try
            {
                EnvironmentCategoryRequest request = new EnvironmentCategoryRequest()
                {
                    CategoriesTypeEnum = new List<EnvironmentCategoriesType>() { EnvironmentCategoriesType.EquipmentContainingODS },
                    Parameter1List = new List<string>() { EnvironmentCategoryParameter1.System.GetKeyValue() }
                };
                response = await VMService.DataService.VesselServiceCoreAPI.GetEnvironmentalCategories(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                TypeList.AddRange(response.Select(x => new CategoriesDetailViewModel(x, NavigationContext)));
            }
        }

        private void InitialiseHierarchyExplorer()
        {
            // Configures the explorer to pick a single component on this vessel, with this view's
            // ID passed along.
            HierarchyExplorerParameter parameter = new HierarchyExplorerParameter(_vesselId, _vesselName, ID, HierarchySelection.Component)
            {
                PopupOriginModule = VesselModules.PlannedMaintenance.GetKeyValue(),
                IsVcalloutVisible = false
            };

            HierarchyExplorer = new HierarchyExplorerControlViewModel(NavigationContext, parameter)
            {
                OnComponentChanged = OnComponentSelectionChanged,
                IsButtonEnabled = !IsViewMode
            };
        }

        /// <summary>
        /// Runs when the explorer's component changes. A fresh token is taken, then a component
        /// that already has an ODS entry is rejected with an alert and cleared from the explorer.
        /// Otherwise, header info, work orders and equipment detail reload in parallel for the new
        /// component.
        /// </summary>
        public async void OnComponentSelectionChanged()
        {
            if (HierarchyExplorer != null && HierarchyExplorer.SelectedComponent != null)
            {
                _componentId = HierarchyExplorer.SelectedComponent.PtrId;

                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();
                var validateComponentSelection = await ValidateComponentSelection(token);
                if(validateComponentSelection)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Selected component already added in the ODS equipment containing list.");
                    HierarchyExplorer.SelectedComponent = null;
                    HierarchyExplorer.HierarchyExplorerContent = null;
                }
                else
                {
                    await Task.WhenAll(GetAdditionalComponentInfo(token), GetWorkOrders(token), GetEquipmentDetail(token));
                }
                
                // Mirrors the explorer's outcome onto the detail: after a rejection the detail's
                // component id and name are set to null, and after an accepted pick they are set
                // from the selection.
                if (HierarchyExplorer.SelectedComponent != null)
                {
                    EquipmentDetail.ComponentId = _componentId;
                    EquipmentDetail.ComponentName = HierarchyExplorer.SelectedComponent.ComponentName;
                }
                else
                {
                    EquipmentDetail.ComponentId = null;
                    EquipmentDetail.ComponentName = null;
                }
            }
            else
            {
                // Clearing the explorer selection clears the component id used by later requests.
                _componentId = null;
            }
            RaiseCommandChanges();
        }

        void OnClickJobNameNavigation(ODSEquipmentWorkOrderResponseViewModel data)
        {
            if(data != null)
            {
                // Opens the work order in planned maintenance with this view as parent and the
                // current vessel preselected.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkOrder(new EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter() { WorkOrderId = data.PwoId,  ScheduleTaskId = data.PstId, ComponentId = _componentId, ParentId = ID, ShowBlueRibbonActions = true, SelectedVessel = new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem() { Identifier = _vesselId, UserMenuItemType = DataServices.Shared.Enumerations.Common.UserMenuItemType.Vessel } });
            }
        }

        /// <summary>
        /// Validate runs first so its alerts are shown, and the save goes ahead only if something
        /// is dirty and every check passed.
        /// </summary>
        async void SaveData()
        {
            EvraTo.DataServices.Shared.Contracts.UpdateResponse<EquipmentContainingODSDetail> result = null;
            bool isValid = Validate();
            if (CanSaveData() && isValid)
            {
                if (WorkOrders != null && WorkOrders.Any())
                {
                    AddIsBusy();
                    // Set Original Id not in null and deleted or Current co id is null and is selected
                    EquipmentDetail.Entity.MappedWorkOrder = new List<ODSEquipmentWorkOrderResponse>();
                    // Two kinds of item are sent. An item with no PsaId is sent when it is ticked
                    // and not deleted, as a new mapping with AttributeValue "True". An item with a
                    // PsaId is sent only when it is both dirty and IsDeleted, with AttributeValue
                    // following its tick. Each item's Entity is changed in place and added to the
                    // detail's MappedWorkOrder list.
                    WorkOrders.Where(x => (x.PsaId == null && x.IsSelected && !x.IsDeleted) || (x.PsaId != null && x.IsDirty && x.IsDeleted)).ToList().ForEach(x =>
                    {
                        var mappedWorkOrder = x.Entity;
                        mappedWorkOrder.DataType = ComponentParameterDataType.Boolean;
                        mappedWorkOrder.AttributeValue = x.IsSelected ? "True" : "False";
                        mappedWorkOrder.MlaIdAttribute = ScheduleTaskAttribute.Ods.GetKeyValue();
                        EquipmentDetail.Entity.MappedWorkOrder.Add(mappedWorkOrder);
                    });
                }
                try
                {
                    ReleaseCurrentCancelationToken();
                    result = await VMService.DataService.VesselEnvManService.SaveEquipmentContainingODSDetail(EquipmentDetail.Entity, false, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                // A null result, as after a cancelled save, shows no message; success closes the
                // view, which in turn raises Closed.
                if (result != null)
                {
                    if (result.OperationSuccess)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Success, "Equipment detail have been saved successfully.");
                        CloseAfterSave();
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Error while saving equipment detail.");
                    }
                }
            }
        }

        private void AddEditOdsEquipmentViewModel_Closed(object sender, EventArgs evntArgs)
        {
            // Sends true under the "RefreshOdsEquipmentSetup" token on the default Messenger, so
            // recipients registered for that token can reload.
            Messenger.Default.Send(true, "RefreshOdsEquipmentSetup");
        }

        private bool CanSaveData()
        {
            // Save is enabled when the equipment detail, any work order or the hierarchy explorer
            // reports itself dirty.
            return (EquipmentDetail != null && EquipmentDetail.IsDirty) || (WorkOrders != null && WorkOrders.Any(x => x.IsDirty) || (HierarchyExplorer != null && HierarchyExplorer.IsDirty));
        }

        /// <summary>
        /// Unhooks Closed, then cleans up and nulls each owned child view model before the base
        /// cleanup.
        /// </summary>
        public override void Cleanup()
        {
            Closed -= AddEditOdsEquipmentViewModel_Closed;
            CleanUpWorkOrder();
            CleanupEquipmentDetail();
            if (AdditionalEquipmentDetail != null)
            {
                AdditionalEquipmentDetail.Cleanup();
                AdditionalEquipmentDetail = null;
            }

            if (HierarchyExplorer != null)
            {
                HierarchyExplorer.Cleanup();
                HierarchyExplorer = null;
            }

            if (TypeList != null)
            {
                TypeList.Cleanup();
                TypeList = null;
            }

            if (SelectedType != null)
            {
                SelectedType.Cleanup();
                SelectedType = null;
            }

            if (_localEquipmentList != null)
            {
                _localEquipmentList.Cleanup();
                _localEquipmentList = null;
            }
      
            base.Cleanup();
        }

        /// <summary>
        /// Cleans up and nulls the list and resets the shown count; AllItemCount and
        /// SelectedItemCount are left unchanged.
        /// </summary>
        void CleanUpWorkOrder()
        {
            if (WorkOrders != null)
            {
                WorkOrders.Cleanup();
                WorkOrders = null;
                WorkOrderCount = 0;
            }
        }

        void CleanupEquipmentDetail()
        {
            if (EquipmentDetail != null)
            {
                EquipmentDetail.Cleanup();
                // Removes the handler so a discarded detail no longer drives command state.
                EquipmentDetail.PropertyChanged -= EquipmentDetail_PropertyChanged;
                EquipmentDetail = null;

            }
        }
    }
}
