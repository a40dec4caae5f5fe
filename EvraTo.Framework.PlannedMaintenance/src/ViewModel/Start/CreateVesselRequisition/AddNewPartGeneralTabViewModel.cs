/*
 * Backs the general tab used to add or edit a vessel inventory part. Callers pass the part through
 * Refresh. RefreshAsync then rebuilds the stock-location and alternative part number collections
 * and loads the lookups for units, dangerous goods, currency and part types concurrently, together
 * with a catalogue-match check. Edits to stock locations recalculate the part's remaining-on-board
 * and vessel stock. SetSave copies new locations, the mapped component and new alternative part
 * numbers onto the part entity. ValidateInCatalogue opens a spares-validation view on the parent
 * context and asks the host to close this popup through ClosePopup. Cleanup detaches the handlers
 * and releases everything, including the Parameters object it was given.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Contracts.Custom.PlannedMaintenance;

using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

using EvraTo.Contracts.Custom.Catalogue;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportWorkDone;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    /// <summary>
    /// Tab titled "GENERAL" whose state comes from the OrderLineParameters passed at construction
    /// and from the VesselInventoryViewModel passed to Refresh.
    /// </summary>
    public class AddNewPartGeneralTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// Invoked through RaiseValueChanged when remaining-on-board is recalculated or the
        /// alternative part list reports a change, so the host can react to edits. Cleanup sets it
        /// to null.
        /// </summary>
        public Action ValueChanged;
        /// <summary>
        /// Invoked after the validation view is opened so the host can close this tab's popup.
        /// Cleanup sets it to null.
        /// </summary>
        public Action ClosePopup;


        /// <summary>
        /// Rebuilt by CheckAndValidateSpares on every refresh and passed unchanged to the
        /// validation view, so that view receives the same request that produced _validateResult.
        /// </summary>
        private ValidateCatalogueRequest _validateRequest;
        /// <summary>
        /// Either null or a non-empty list of matches. ValidateInCatalogue uses that difference to
        /// choose between opening the view and showing an alert.
        /// </summary>
        private List<ValidateCatalogueResponse> _validateResult;
        /// <summary>
        /// Copied from Parameters in the constructor and in Refresh. When it is null or empty, the
        /// validate command is disabled and no catalogue request is sent.
        /// </summary>
        private List<AvailableCatalogResponse> _catalogueIds;


        private bool _isValidateInCatalogueVisible;
        /// <summary>
        /// True only when Parameters is present, in edit mode, and not from the defect manager. It
        /// is computed in the constructor and again in Refresh.
        /// </summary>
        public bool IsValidateInCatalogueVisible
        {
            get
            {
                return _isValidateInCatalogueVisible;
            }
            set
            {
                Set(() => this.IsValidateInCatalogueVisible, ref _isValidateInCatalogueVisible, value);
            }
        }

        private bool _isCatalogueIdAvailable;
        /// <summary>
        /// Set in RefreshAsync when the part already carries a non-blank CatalogueItemId. A true
        /// value disables the validate command.
        /// </summary>
        public bool IsCatalogueIdAvailable
        {
            get
            {
                return _isCatalogueIdAvailable;
            }
            set
            {
                Set(() => this.IsCatalogueIdAvailable, ref _isCatalogueIdAvailable, value);
            }
        }

        private VesselInventoryViewModel _partDetails;
        /// <summary>
        /// Replaced on each Refresh with a non-null parameter. The previous instance is cleaned up
        /// before the new one is assigned.
        /// </summary>
        public VesselInventoryViewModel PartDetails
        {
            get
            {
                return _partDetails;
            }
            set
            {
                Set(() => PartDetails, ref _partDetails, value);
            }
        }

        private string _vesselCurrency;
        public string VesselCurrency
        {
            get
            {
                return _vesselCurrency;
            }
            set
            {
                Set(() => VesselCurrency, ref _vesselCurrency, value);
            }
        }

        private List<Lookup> _dangerousGoods;
        public List<Lookup> DangerousGoods
        {
            get
            {
                return _dangerousGoods;
            }
            set
            {
                Set(() => DangerousGoods, ref _dangerousGoods, value);
            }
        }

        private List<Lookup> _unitList;
        public List<Lookup> UnitList
        {
            get
            {
                return _unitList;
            }
            set
            {
                Set(() => UnitList, ref _unitList, value);
            }
        }

        private EvraTo.Framework.Common.Module.ViewModel.CommonMapSpare.CommonAdjustStockDetailCollectionViewModel _stockDetailList;
        /// <summary>
        /// Rebuilt on every RefreshAsync. Its value and collection change events both drive
        /// CalculateTotalStockAndRob.
        /// </summary>
        public EvraTo.Framework.Common.Module.ViewModel.CommonMapSpare.CommonAdjustStockDetailCollectionViewModel StockDetailList
        {
            get
            {
                return _stockDetailList;
            }
            set
            {
                Set(() => StockDetailList, ref _stockDetailList, value);
            }
        }

        private EvraTo.Framework.Common.Module.ViewModel.CommonMapSpare.CommonAlternativePartCollectionViewModel _alternativePartNumberList;
        /// <summary>
        /// Rebuilt on every RefreshAsync from the part entity's alternative part numbers. Its value
        /// changes are forwarded through ValueChanged.
        /// </summary>
        public EvraTo.Framework.Common.Module.ViewModel.CommonMapSpare.CommonAlternativePartCollectionViewModel AlternativePartNumberList
        {
            get
            {
                return _alternativePartNumberList;
            }
            set
            {
                Set(() => AlternativePartNumberList, ref _alternativePartNumberList, value);
            }
        }

        /// <summary>
        /// Supplies the mode flags, vessel id, inventory id, component id and catalogue ids.
        /// RefreshAsync, CheckAndValidateSpares and SetSave read it without always checking for
        /// null, so a refresh needs a non-null value.
        /// </summary>
        private OrderLineParameters _parameters;
        public OrderLineParameters Parameters
        {
            get
            {
                return _parameters;
            }
            set
            {
                Set(() => Parameters, ref _parameters, value);
            }
        }

        private bool _isMappedComponentVisible;
        /// <summary>
        /// Set to true only when a new part is being added (not edit mode) and component details
        /// are present. In that case ComponentList is also filled for selection.
        /// </summary>
        public bool IsMappedComponentVisible
        {
            get
            {
                return _isMappedComponentVisible;
            }
            set
            {
                Set(() => IsMappedComponentVisible, ref _isMappedComponentVisible, value);
            }
        }

        private SpecialisedObservableCollection<Lookup> _componentList;
        public SpecialisedObservableCollection<Lookup> ComponentList
        {
            get
            {
                return _componentList;
            }
            set
            {
                Set(() => ComponentList, ref _componentList, value);
            }
        }

        private Lookup _selectedComponent;
        /// <summary>
        /// In add mode, SetSave maps the part to this component alone and writes its identifier
        /// back to Parameters.ComponentId. For line item orders with components, a null value fails
        /// validation.
        /// </summary>
        public Lookup SelectedComponent
        {
            get
            {
                return _selectedComponent;
            }
            set
            {
                Set(() => SelectedComponent, ref _selectedComponent, value);
            }
        }

        private bool _isCriticalEnabled;
        /// <summary>
        /// Read-only. The value is set once in the constructor from a module security key
        /// permission.
        /// </summary>
        public bool IsCriticalEnabled
        {
            get
            {
                return _isCriticalEnabled;
            }
        }

        private List<MaintenanceAttributeLookup> _partTypeList;
        public List<MaintenanceAttributeLookup> PartTypeList
        {
            get
            {
                return _partTypeList;
            }
            set
            {
                Set(() => PartTypeList, ref _partTypeList, value);
            }
        }

        private RelayCommand _addLocationCommand;
        /// <summary>
        /// Created lazily on first read. It can execute only when Parameters has a non-blank vessel
        /// id.
        /// </summary>
        public RelayCommand AddLocationCommand
        {
            get
            {
                return _addLocationCommand ?? (_addLocationCommand = new RelayCommand(NavigateAddLocation, CanNavigateAddLocation));
            }
        }

        #region Commands

        private RelayCommand _validateInCatalogueCommand;
        /// <summary>
        /// Created lazily on first read. Its enabled state is re-evaluated by RaiseCommandChanges
        /// after each refresh.
        /// </summary>
        public RelayCommand ValidateInCatalogueCommand
        {
            get
            {
                return _validateInCatalogueCommand ?? (_validateInCatalogueCommand = new RelayCommand(ValidateInCatalogue, CanValidateInCatalogue));
            }
        }

        #endregion

        /// <summary>
        /// Parameters is assigned first because the visibility flag and the catalogue ids below are
        /// read from it.
        /// </summary>
        public AddNewPartGeneralTabViewModel(INavigationContext navigationContext, VesselInventoryViewModel sharedObject, OrderLineParameters componentDetails)
            : base(navigationContext, "GENERAL", true, true)
        {
            Parameters = componentDetails;
            IsValidateInCatalogueVisible = Parameters != null && Parameters.IsEditMode && !Parameters.IsFromDefectManager;

            // The backing field is assigned directly rather than through Set, so the change
            // notification is raised by hand on the next line.
            _isCriticalEnabled = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "A8A94B94-86FF-4C60-AAFB-3CD360891947").Permission;
            RaisePropertyChanged(() => this.IsCriticalEnabled);

            if (componentDetails != null)
            {
                _catalogueIds = componentDetails.CatalogueIds;
                // The component picker is used only when creating a new part that came with
                // component details. Edit mode keeps the existing mappings.
                if (componentDetails.ComponentDetails != null && !componentDetails.IsEditMode)
                {
                    IsMappedComponentVisible = true;
                    ComponentList = componentDetails.ComponentDetailList;
                }
            }
        }

        /// <summary>
        /// Design-time constructor using the design navigation context. Parameters stays null here.
        /// </summary>
        public AddNewPartGeneralTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "GENERAL", true)
        {
            if (IsInDesignMode)
            {
                
            }
        }

        /// <summary>
        /// The parameter is cast to VesselInventoryViewModel. A null parameter keeps the current
        /// part but still reruns RefreshAsync.
        /// </summary>
        public override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                if (PartDetails != null)
                {
                    // The old part is cleaned up before the reference is overwritten, so the
                    // replaced instance is not left behind.
                    PartDetails.Cleanup();
                }
                PartDetails = parameter as VesselInventoryViewModel;
                // This flag is set on every part passed in through Refresh.
                PartDetails.IsValidateVesselStock = true;

                // Recomputed here because Parameters has a public setter and may have changed
                // since construction.
                IsValidateInCatalogueVisible = Parameters != null && Parameters.IsEditMode && !Parameters.IsFromDefectManager;

                if (Parameters != null)
                {
                    _catalogueIds = Parameters.CatalogueIds;

                    if (Parameters.ComponentDetails != null && !Parameters.IsEditMode)
                    {
                        IsMappedComponentVisible = true;
                        ComponentList = Parameters.ComponentDetailList;
                    }
                }

            }
            // RefreshAsync is started without being awaited, so Refresh returns before the lookups
            // and the catalogue check finish. Progress is tracked through the busy counter.
            RefreshAsync();
        }

        /// <summary>
        /// The part's own validation always runs. The base property rules, such as the
        /// component-required rule, are combined in only for line item orders. Because
        /// base.Validate is evaluated before the &amp;&amp; result check, both run and all errors
        /// surface. Example: a valid part with no selected component on a line item order returns
        /// false.
        /// </summary>
        public override bool Validate()
        {

            bool result = true;
            result = PartDetails.Validate();

            if (Parameters != null && Parameters.OrderType == PurchaseOrderType.LineItem)
            {
                result = base.Validate() && result;
            }

            return result;
        }

        /// <summary>
        /// Reading either property creates its command if needed, so both commands re-query their
        /// can-execute conditions here.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (ValidateInCatalogueCommand != null)
            {
                ValidateInCatalogueCommand.RaiseCanExecuteChanged();
            }

            if (AddLocationCommand != null)
                AddLocationCommand.RaiseCanExecuteChanged();

        }

        /// <summary>
        /// A cancelled lookup leaves companyInfo null, so VesselCurrency keeps its previous value.
        /// Other exceptions escape through the returned task into the Task.WhenAll in RefreshAsync.
        /// </summary>
        private async Task GetVesselCurrencyCode(CancellationToken cancelToken)
        {
            AddIsBusy();
            AccountCompanyInfo companyInfo = null;
            try
            {
                if (_parameters != null)
                {
                    companyInfo = await VMService.DataService.PurchasingDataserviceAPI.GetVesselAccountCompanyInfo(_parameters.VesselId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (companyInfo != null)
            {
                VesselCurrency = companyInfo.CUR_ID;
            }
        }

        #region Navigation Methods

        /// <summary>
        /// Uses the same vessel-id condition that NavigateAddLocation checks again before
        /// navigating.
        /// </summary>
        private bool CanNavigateAddLocation()
        {
            return Parameters != null && !string.IsNullOrWhiteSpace(Parameters.VesselId);
        }

        private void NavigateAddLocation()
        {
            if (Parameters != null && !string.IsNullOrWhiteSpace(Parameters.VesselId))
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddInventoryLocation(NavigationContext, Parameters.VesselId);
            }
        }

        #endregion

        #region Validate In Catalouge

        /// <summary>
        /// All three conditions must hold: the user has the security permission, the part has no
        /// catalogue item yet, and at least one catalogue id exists. The permission is looked up on
        /// every evaluation. An empty match result is not checked here and is handled by
        /// ValidateInCatalogue instead.
        /// </summary>
        private bool CanValidateInCatalogue()
        {
            return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "AEA8B6BF-1E89-471B-A8AF-CF608BB6ACE4").Permission &&
                   !IsCatalogueIdAvailable &&
                   _catalogueIds != null && _catalogueIds.Any();
        }

        /// <summary>
        /// When matches exist, the view opens at once if nothing was edited, and only after
        /// confirmation otherwise. Without matches, the alert tells apart the case with no
        /// catalogues from the case with catalogues but no potential matches.
        /// </summary>
        private void ValidateInCatalogue()
        {
            if (_validateResult != null && _validateResult.Any())
            {
                if (IsPopUpDirty())
                {
                    VMService.DialogService.Confirm("All changes will be lost. Do you want to continue?", Confirm);
                }
                else
                {
                    OpenValidateInCatalogues();
                    RaiseClosePopup();
                }
            }
            else if (_catalogueIds == null || !_catalogueIds.Any())
            {
                VMService.DialogService.Alert("Catalogue(s) not available to validate");
            }
            else
            {
                VMService.DialogService.Alert("No potential matches found to validate");
            }
        }

        /// <summary>
        /// True when the part itself is dirty or any stock location row is dirty. Both are checked
        /// after RefreshAsync has called SetStartMarkDirty.
        /// </summary>
        private bool IsPopUpDirty()
        {
            return (PartDetails != null && PartDetails.IsDirty) || (StockDetailList != null && StockDetailList.Any(detail => detail.IsDirty));
        }

        /// <summary>
        /// Receives the dialog result. Only an explicit true opens the validation view and closes
        /// the popup, while false or null does nothing.
        /// </summary>
        private void Confirm(bool? close)
        {
            if (close == true)
            {
                OpenValidateInCatalogues();
                RaiseClosePopup();
            }
        }

        private void RaiseClosePopup()
        {
            if (ClosePopup != null)
                ClosePopup();
        }

        /// <summary>
        /// Navigates on Parameters.ParentNavigationContext rather than this tab's context and
        /// passes the stored request and results. Nothing happens when Parameters is null.
        /// </summary>
        private void OpenValidateInCatalogues()
        {
            if (_parameters != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateValidateSparesView(_parameters.ParentNavigationContext, _validateRequest,
                                               _validateResult, false, false, null, false, false, true);

            }
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Order matters here. The collections and IsCatalogueIdAvailable are set first, then all
        /// loads run. Dirty tracking starts only after the loads finish, and command states and
        /// validation rules follow because they depend on the loaded values.
        /// </summary>
        public async Task RefreshAsync()
        {
            AlternativePartNumberList = new EvraTo.Framework.Common.Module.ViewModel.CommonMapSpare.CommonAlternativePartCollectionViewModel(NavigationContext,
                           PartDetails != null
                           && PartDetails.Entity != null
                           ? PartDetails.Entity.AlternativePartNumberDetails : null, PartDetails != null
                           && PartDetails.Entity != null ? Parameters.VesselInventoryId : null
                           );
            // Alternative part edits do not affect stock totals, so they only notify the host
            // through ValueChanged.
            AlternativePartNumberList.OnValueChanged += RaiseValueChanged;

            StockDetailList = new EvraTo.Framework.Common.Module.ViewModel.CommonMapSpare.CommonAdjustStockDetailCollectionViewModel(NavigationContext, Parameters.VesselId,
                Parameters.VesselInventoryId, PartDetails != null && PartDetails.Entity != null ? PartDetails.Entity.VesselInventoryLocationDetails : null, false);
            // Both quantity edits and row additions or removals recalculate the totals, so the two
            // events are wired to the same calculation.
            StockDetailList.OnValueChanged += CalculateTotalStockAndRob;
            StockDetailList.CollectionChanged += StockDetailList_CollectionChanged;

            IsCatalogueIdAvailable = (PartDetails != null && !string.IsNullOrWhiteSpace(PartDetails.CatalogueItemId));

            CancellationToken cancelToken = CreateCurrentCancelationToken();

            // The five loads run concurrently. CheckAndValidateSpares takes the current
            // cancellation token itself rather than the one created above. If any load throws
            // something other than a cancellation, the await rethrows it and the steps below are
            // skipped.
            await Task.WhenAll(new Task[]{
                GetMeasurementUnits(cancelToken),
                GetDangerousGoods(cancelToken),
                CheckAndValidateSpares(),
                GetVesselCurrencyCode(cancelToken),
                GetPartTypeList(cancelToken)
            });

            // Called only after every load has completed.
            if (PartDetails != null)
                PartDetails.SetStartMarkDirty();

            // The validate command depends on _catalogueIds and IsCatalogueIdAvailable, which are
            // both final at this point.
            RaiseCommandChanges();

            // The component-required rule is added only for line item orders that actually offer
            // components to choose from.
            if (Parameters.OrderType == PurchaseOrderType.LineItem)
            {
                if (ComponentList != null && ComponentList.Any())
                {
                    AddValidationRules();
                }
            }
        }

        /// <summary>
        /// Adding or removing a location row recalculates the totals just as a value edit does.
        /// </summary>
        void StockDetailList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs eventArgs)
        {
            CalculateTotalStockAndRob();

        }

        private async Task GetDangerousGoods(CancellationToken cancelToken)
        {
            AddIsBusy();
            try
            {
                DangerousGoods = await VMService.DataService.VesselServiceCoreAPI.GetDangerousGoodsType(cancelToken);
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
        /// After loading, the unit whose Identifier is "serv" is removed from the list, if present.
        /// A cancelled load leaves UnitList as it was before.
        /// </summary>
        private async Task GetMeasurementUnits(CancellationToken cancelToken)
        {
            AddIsBusy();
            try
            {
                UnitList = await VMService.DataService.SSMarinePMSOrdersAPI.GetMeasurementUnitList(null, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (UnitList != null && UnitList.Any())
            {
                var serviceUnit = UnitList.FirstOrDefault(x => x.Identifier == "serv");
                if (serviceUnit != null)
                {
                    UnitList.Remove(serviceUnit);
                }
            }
        }

        /// <summary>
        /// Remaining-on-board is recalculated first, and the host is notified during that step.
        /// Vessel stock is updated afterwards.
        /// </summary>
        private void CalculateTotalStockAndRob()
        {
            CalculateTotalNewROB();
            CalculateVesselStock();
        }

        /// <summary>
        /// Only Serviceable and Unserviceable locations with a quantity are counted. The sum uses
        /// ROBAfter in edit mode and Quantity otherwise. Example in add mode: Serviceable 5,
        /// Unserviceable 2 and another condition 3 gives a remaining-on-board of 7. An empty list
        /// leaves the value unchanged and raises nothing.
        /// </summary>
        private void CalculateTotalNewROB()
        {
            if (StockDetailList != null && StockDetailList.Any())
            {
                PartDetails.RemainingOnBoard = StockDetailList.Where(x => (x.MlaId == InventoryLocationConditionType.Serviceable.GetKeyValue() || x.MlaId == InventoryLocationConditionType.Unserviceable.GetKeyValue()) && x.Quantity.HasValue).Sum(location => Parameters != null && Parameters.IsEditMode ? location.ROBAfter : location.Quantity);
                RaiseValueChanged();
            }
        }

        /// <summary>
        /// Sums every location regardless of condition, using Quantity when not in edit mode and
        /// ROBAfter in edit mode. With the same 5, 2 and 3 the vessel stock is 10. The nullable Sum
        /// skips nulls and returns 0 rather than null, so .Value does not throw.
        /// </summary>
        private void CalculateVesselStock()
        {
            if (PartDetails != null && StockDetailList != null && StockDetailList.Any())
            {
                PartDetails.VesselStock = StockDetailList.Sum(location => !(Parameters != null && Parameters.IsEditMode) ? location.Quantity : location.ROBAfter).Value;
            }
        }

        /// <summary>
        /// Copies pending edits onto PartDetails.Entity before saving. Missing lists are created
        /// first so the appends below always have a target.
        /// </summary>
        public void SetSave()
        {
            if (PartDetails != null && PartDetails.Entity != null)
            {
                if (PartDetails.Entity.VesselInventoryLocationDetails == null)
                {
                    PartDetails.Entity.VesselInventoryLocationDetails = new List<VesselInventoryLocation>();
                }

                if (PartDetails.Entity.VesselInventoryLocationDetails != null && StockDetailList != null && StockDetailList.Any())
                {
                    // Only rows with a blank PilId are appended, which is how new locations are
                    // told apart from existing ones.
                    PartDetails.Entity.VesselInventoryLocationDetails.AddRange(StockDetailList.Where(x => string.IsNullOrWhiteSpace(x.PilId)).Select(x => x.Entity).ToList());
                }

                if (PartDetails.Entity.MappedComponents == null)
                {
                    PartDetails.Entity.MappedComponents = new List<VesselInventoryEquip>();
                }

                if (PartDetails.Entity.MappedComponents != null && Parameters != null)
                {
                    // Component mappings are written only when adding a part. Edit mode leaves
                    // MappedComponents as they are.
                    if (!Parameters.IsEditMode)
                    {
                        if (ComponentList != null && SelectedComponent != null)
                        {
                            // A chosen component replaces any existing mappings with exactly one
                            // entry. Its identifier is also stored in Parameters.ComponentId.
                            PartDetails.Entity.MappedComponents.Clear();

                            PartDetails.Entity.MappedComponents.Add(new VesselInventoryEquip()
                            {
                                PtrId = SelectedComponent.Identifier,
                                Deleted = false
                            });
                            Parameters.ComponentId = SelectedComponent.Identifier;
                        }
                        else
                        {
                            // Without a selection, a mapping for Parameters.ComponentId is
                            // appended and existing entries are not cleared.
                            PartDetails.Entity.MappedComponents.Add(new VesselInventoryEquip()
                            {
                                PtrId = Parameters.ComponentId,
                                Deleted = false
                            });
                        }
                    }
                }

                if (Parameters.IsEditMode)
                {
                    if (PartDetails.Entity.AlternativePartNumberDetails == null)
                    {
                        PartDetails.Entity.AlternativePartNumberDetails = new List<AlternativePartNumber>();
                    }

                    if (PartDetails.Entity.AlternativePartNumberDetails != null
                       && AlternativePartNumberList != null && AlternativePartNumberList.Any())
                    {
                        // Only rows with a blank ApnId are appended. These are the alternative
                        // part numbers added in this tab.
                        PartDetails.Entity.AlternativePartNumberDetails.AddRange(AlternativePartNumberList.Where(x => string.IsNullOrWhiteSpace(x.ApnId)).Select(x => x.Entity).ToList());
                    }
                }
            }
        }

        private void RaiseValueChanged()
        {
            if (ValueChanged != null)
                ValueChanged();
        }

        /// <summary>
        /// The empty string is returned when a component is selected. The message is returned when
        /// SelectedComponent is null.
        /// </summary>
        private void AddValidationRules()
        {
            AddPropertyValidation(() => SelectedComponent,
                               () => (SelectedComponent == null ? "Component cannot be blank." : string.Empty));
        }

        /// <summary>
        /// The request is always rebuilt, even without catalogue ids, so OpenValidateInCatalogues
        /// has a request to pass along. The service is called only when catalogue ids exist, and
        /// only page 1 is requested. A non-empty result replaces _validateResult. Any other
        /// outcome, including cancellation, clears and nulls the previous result, so
        /// ValidateInCatalogue then reports no potential matches.
        /// </summary>
        private async Task CheckAndValidateSpares()
        {
            _validateRequest = new ValidateCatalogueRequest();
            _validateRequest.VesselId = Parameters.VesselId;
            _validateRequest.CatalogueIds = (_catalogueIds != null && _catalogueIds.Any()) ? _catalogueIds.Select(x => x.CatId).ToList() : new List<string>();
            _validateRequest.ScanType = (short)ValidateCatalogueScanType.Spares;
            _validateRequest.VivIds = new List<string>();
            _validateRequest.VivIds.Add(Parameters.VesselInventoryId);
            _validateRequest.PtrId = Parameters.ComponentId;


            PagedResponse<List<ValidateCatalogueResponse>> result = null;
            AddIsBusy();
            try
            {
                if (_catalogueIds != null && _catalogueIds.Any())
                {
                    result = await VMService.DataService.PurchasingDataserviceAPI.ValidateCatalogue(new CorePagedRequest<ValidateCatalogueRequest>(new PagedRequest { PageNumber = 1 }, _validateRequest), GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.Result != null && result.Result.Any())
            {
                _validateResult = result.Result;
            }
            else if (_validateResult != null)
            {
                _validateResult.Clear();
                _validateResult = null;
            }
        }

        /// <summary>
        /// Requests maintenance attributes for the PartType code only. A cancelled load leaves
        /// PartTypeList unchanged.
        /// </summary>
        private async Task GetPartTypeList(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                PartTypeList = await VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(new List<MaintenanceAttributeLookupCode>() { MaintenanceAttributeLookupCode.PartType }, token);

            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

        }

        #endregion


        /// <summary>
        /// Event handlers are detached before each collection is cleaned up. The Parameters object
        /// passed in at construction is also cleaned up and dropped, so callers should not use it
        /// afterwards. The commands are nulled, so their getters would create new ones.
        /// base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_partDetails != null)
            {
                _partDetails.Cleanup();
                _partDetails = null;
            }

            if (_dangerousGoods != null)
            {
                _dangerousGoods.Clear();
                _dangerousGoods = null;
            }

            if (_stockDetailList != null)
            {
                _stockDetailList.CollectionChanged -= StockDetailList_CollectionChanged;
                _stockDetailList.OnValueChanged -= CalculateTotalStockAndRob;
                _stockDetailList.Cleanup();
                _stockDetailList = null;
            }

            if (_alternativePartNumberList != null)
            {
                _alternativePartNumberList.OnValueChanged -= RaiseValueChanged;
                _alternativePartNumberList.Cleanup();
                _alternativePartNumberList = null;
            }

            if (_unitList != null)
            {
                _unitList.Clear();
                _unitList = null;
            }

            if (_parameters != null)
            {
                _parameters.Cleanup();
                _parameters = null;
            }

            if (ValueChanged != null)
            {
                ValueChanged = null;
            }

            if (_componentList != null)
            {
                _componentList.Cleanup();
                _componentList = null;
            }

            if (_selectedComponent != null)
            {
                _selectedComponent = null;
            }

            if (_catalogueIds != null)
            {
                _catalogueIds.Clear();
                _catalogueIds = null;
            }

            if (_partTypeList != null)
            {
                _partTypeList.Clear();
                _partTypeList = null;
            }

            ClosePopup = null;
            _validateInCatalogueCommand = null;
            _addLocationCommand = null;
            base.Cleanup();
        }
    }
}
