/*
 * Backs an editing tab for one vessel inventory part, together with its stock locations,
 * alternative part numbers and mapped components. The constructor stores the order-line
 * parameters, and Refresh later supplies the part, builds the mapped-component list and starts
 * RefreshAsync. RefreshAsync rebuilds the other child collections and loads lookups, currency and
 * catalogue matches concurrently. Change events from every child are funnelled into ValueChanged,
 * and stock edits also recompute totals on the part. Validate checks the part and its mappings,
 * SetSave merges new child rows into the part entity before saving, and Cleanup detaches handlers
 * and releases every child.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Catalogue;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.CommonMapSpare
{
    public partial class CommonAddNewPartGeneralTabViewModel : TabItemViewModel
    {

        #region Field Declarations
        /// <summary>
        /// Raised through RaiseValueChanged whenever the part totals, stock rows, alternative part
        /// numbers or mapped components change; Cleanup sets it to null.
        /// </summary>
        public Action ValueChanged;
        /// <summary>
        /// Invoked right after navigating to the catalogue validation view, so the host can close
        /// this popup.
        /// </summary>
        public Action ClosePopup;
        #region Visiblitly Boolean
        /// <summary>
        /// Built by CheckAndValidateSpares on every refresh and passed unchanged to the validation
        /// view by OpenValidateInCatalogues.
        /// </summary>
        private ValidateCatalogueRequest _validateRequest;
        /// <summary>
        /// Either null or non-empty: CheckAndValidateSpares stores only a non-empty result and
        /// otherwise clears and nulls it, so ValidateInCatalogue can test it for matches.
        /// </summary>
        List<ValidateCatalogueResponse> _validateResult = null;
        /// <summary>
        /// Taken from the parameters; an empty or null list disables the validate command and skips
        /// the catalogue request.
        /// </summary>
        List<AvailableCatalogResponse> _catalogueIds = null;
        private bool _isValidateInCatalogueVisible = false;
        /// <summary>
        /// True when the part already carries a catalogue item id, which disables the validate
        /// command.
        /// </summary>
        private bool _isCatalogueIdAvailable;
        #endregion

        #region VM and Model
        VesselInventoryViewModel _partDetails;
        private string _vesselCurrency;

        #endregion

        #region Lists
        private List<Lookup> _dangerousGoods;
        private List<Lookup> _unitList;
        private CommonAdjustStockDetailCollectionViewModel _stockDetailList;
        private CommonAlternativePartCollectionViewModel _alternativePartNumberList;
        #endregion
        #region Parameters

        private OrderLineParameters _parameters;

        #endregion



        #region Mapped Components

        /// <summary>
        /// Set to true by the constructor only when the parameters have no ComponentDetails;
        /// Refresh sets it to true in both of its branches.
        /// </summary>
        bool _isMappedComponentVisible;

        private CommonSparesMappedComponentListViewModel _mappedComponentsList;

        #region Locations
        /// <summary>
        /// Created on first access; it can execute only while the parameters carry a non-blank
        /// VesselId.
        /// </summary>
        public RelayCommand AddLocationCommand
        {
            get
            {
                return _addLocationCommand ?? (_addLocationCommand =
                           new RelayCommand(NavigateAddLocation, CanNavigateAddLocation));
            }
        }
        #endregion
        private bool _isCriticalEnabled = false;

        private List<MaintenanceAttributeLookup> _partTypeList = null;
        private bool _addPartWithoutLocation;
        RelayCommand _addLocationCommand;
        RelayCommand _validateInCatalogueCommand;

        #endregion

        #region Sap Ex Catalogue
        /// <summary>
        /// Created on first access; CanValidateInCatalogue decides whether it can execute.
        /// </summary>
        public RelayCommand ValidateInCatalogueCommand
        {
            get
            {
                return _validateInCatalogueCommand ?? (_validateInCatalogueCommand =
                           new RelayCommand(ValidateInCatalogue, CanValidateInCatalogue));
            }
        }
        #endregion
        #endregion
        #region Constructor
        /// <summary>
        /// The part itself is supplied later through Refresh; the constructor only stores the
        /// parameters, works out visibility flags and reads one permission.
        /// </summary>
        public CommonAddNewPartGeneralTabViewModel(INavigationContext navigationContext, VesselInventoryViewModel sharedObject, OrderLineParameters componentDetails) : base(navigationContext, "GENERAL", true, true)
        {
            this.Parameters = componentDetails;
            // Hidden when there are no parameters, when not in edit mode, or when
            // IsFromDefectManager is set.
            IsValidateInCatalogueVisible = this.Parameters != null && this.Parameters.IsEditMode && !Parameters.IsFromDefectManager;
            // The field is written directly, bypassing the setter, so the next line raises the
            // change notification by hand.
            _isCriticalEnabled = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "A8A94B94-86FF-4C60-AAFB-3CD360891947").Permission;
            this.RaisePropertyChanged(() => this.IsCriticalEnabled);
            if (componentDetails != null)
            {
                this._catalogueIds = componentDetails.CatalogueIds;
            }
            // Applies only when parameters are given but their ComponentDetails is null.
            if (componentDetails != null && componentDetails.ComponentDetails == null)
                IsMappedComponentVisible = true;
        }
        #endregion

        #region Methods
        /// <summary>
        /// On Update WizardParameters and refreshes
        /// </summary>
        /// <param name="parameter"></param>
        public override void Refresh(object parameter)
        {
            // With a null parameter the current part and mapped list are kept, but RefreshAsync
            // still runs.
            if (parameter != null)
            {
                // The previous part is cleaned up before it is replaced; the PartDetails setter
                // alone does not do this.
                if (PartDetails != null)
                    PartDetails.Cleanup();

                // The parameter must be a VesselInventoryViewModel, because the next line
                // dereferences the result of this cast.
                PartDetails = parameter as VesselInventoryViewModel;
                PartDetails.IsValidateVesselStock = true;
                IsValidateInCatalogueVisible = this.Parameters != null && this.Parameters.IsEditMode && !Parameters.IsFromDefectManager;
                if (Parameters != null)
                {
                    _catalogueIds = Parameters.CatalogueIds;

                    // Without ComponentDetails the list starts from the part's existing mapped
                    // components; with them it starts from one new, non-deleted entry built from
                    // those details.
                    if (Parameters.ComponentDetails == null)
                    {
                        IsMappedComponentVisible = true;
                        MappedComponentsList = new CommonSparesMappedComponentListViewModel(NavigationContext, PartDetails.Entity.MappedComponents, Parameters.VesselId, Parameters.VesselName);
                        // Edits in the mapped list are passed on as ValueChanged.
                        MappedComponentsList.ValueChanged += RaiseValueChanged;
                    }
                    else if (Parameters.ComponentDetails != null)
                    {
                        IsMappedComponentVisible = true;
                        MappedComponentsList = new CommonSparesMappedComponentListViewModel(NavigationContext, new List<VesselInventoryEquip>() { new VesselInventoryEquip() { PtrId = Parameters.ComponentDetails.ComponentId, ComponentName = Parameters.ComponentDetails.ComponentName, Deleted = false, ComponentMaker = Parameters.ComponentDetails.MakerName, ComponentType = Parameters.ComponentDetails.Model, ComponentPosition = Parameters.ComponentDetails.ComponentPosition } }, Parameters.VesselId, Parameters.VesselName);
                        MappedComponentsList.ValueChanged += RaiseValueChanged;
                    }
                }
            }
            // RefreshAsync is started but not awaited, so Refresh returns while the loads are
            // still running.
            var res = RefreshAsync();
        }

        /// <summary>
        /// Validate
        /// </summary>
        /// <returns></returns>
        public override bool Validate()
        {
            // Results are combined with AND: the part is always checked, the base tab check
            // applies only to ordered spares, and unless the part may be added without a location,
            // at least one non-deleted mapped component is required. Example: if the part is valid
            // but one component fails, the result is false and "Invalid number fitted." is shown.
            bool isValid = true;

            isValid = PartDetails.Validate();
            if (Parameters != null && this.Parameters.OrderType == PurchaseOrderType.OrderedSpare)
            {
                // base.Validate() comes first so it runs even when the part has already failed.
                isValid = base.Validate() && isValid;
            }
            // Parameters is dereferenced here without the null check used on the line above.
            if (!Parameters.AddPartWithoutLocation)
            {
                if (MappedComponentsList != null && MappedComponentsList.Any(component => !(component.Deleted)))
                {
                    MappedComponentsList.Where(component => !(component.Deleted)).ToList().ForEach(component =>
                    {
                        // component.Validate() comes first so every component is checked, even
                        // after an earlier failure.
                        isValid = component.Validate() && isValid;
                    });
                    // This alert fires whenever isValid is false at this point, including when
                    // only the part itself failed.
                    if (!isValid)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Invalid number fitted.");
                    }
                }
                else if (MappedComponentsList == null || !MappedComponentsList.Any(component => !(component.Deleted)))
                {
                    isValid = false;
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Atleast one component should be mapped to the spare.");
                }
            }
            return isValid;
        }
        /// <summary>
        /// Called after RefreshAsync, because IsCatalogueIdAvailable and the catalogue ids it
        /// recomputes feed the CanExecute checks.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (ValidateInCatalogueCommand != null)
                ValidateInCatalogueCommand.RaiseCanExecuteChanged();

            if (AddLocationCommand != null)
                AddLocationCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// A cancelled request is ignored and leaves VesselCurrency unchanged; no request is made
        /// without parameters.
        /// </summary>
        private async Task GetVesselCurrencyCode(CancellationToken cancelToken)
        {
            // Every AddIsBusy in this class is paired with a RemoveIsBusy in a finally block, so
            // the busy count is balanced even on failure.
            AddIsBusy();
            AccountCompanyInfo companyInfo = null;
            try
            {
                if (_parameters != null)
                {
                    companyInfo = await VMService.DataService.PurchasingDataserviceAPI.GetVesselAccountCompanyInfo(_parameters.VesselId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (companyInfo != null)
                VesselCurrency = companyInfo.CUR_ID;
        }


        private bool CanNavigateAddLocation()
        {
            return Parameters != null && !string.IsNullOrWhiteSpace(Parameters.VesselId);
        }

        /// <summary>
        /// The guard repeats the CanExecute condition, so executing the command without parameters
        /// does nothing.
        /// </summary>
        private void NavigateAddLocation()
        {
            if (Parameters != null && !string.IsNullOrWhiteSpace(Parameters.VesselId))
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddInventoryLocation(NavigationContext, Parameters.VesselId, null);
        }

        /// <summary>
        /// Can Validate In Catalogue
        /// </summary>
        /// <returns></returns>
        private bool CanValidateInCatalogue()
        {
            // Enabled only when the part has no catalogue item id and at least one catalogue id
            // exists.
            return !IsCatalogueIdAvailable && _catalogueIds != null && _catalogueIds.Any();
        }
        /// <summary>
        /// Validate In Catalogue
        /// </summary>
        private void ValidateInCatalogue()
        {
            // There are three outcomes: if matches exist, the validation view opens (after
            // confirmation if there are unsaved edits); if there are no catalogue ids, one alert
            // is shown; otherwise a different alert says no matches were found.
            if (_validateResult != null && _validateResult.Any())
            {
                // Opening the validation view closes this popup and loses its edits, so dirty data
                // must be confirmed first.
                if (IsPopUpDirty())
                    VMService.DialogService.Confirm("All changes will be lost. Do you want to continue?", Confirm);
                else
                {
                    OpenValidateInCatalogues();
                    RaiseClosePopup();
                }
            }
            else if (_catalogueIds == null || !_catalogueIds.Any())
                VMService.DialogService.Alert("Catalogue(s) not available to validate");
            else
                VMService.DialogService.Alert("No potential matches found to validate");
        }

        /// <summary>
        /// Is Pop Up Dirty
        /// </summary>
        /// <returns></returns>
        private bool IsPopUpDirty()
        {
            // The popup counts as dirty when the part is dirty or any stock row is dirty;
            // alternative part numbers and mapped components are not checked.
            return (PartDetails != null && PartDetails.IsDirty) || (StockDetailList != null && StockDetailList.Any(detail => detail.IsDirty));
        }

        /// <summary>
        /// on confirm
        /// </summary>
        /// <param name="close"></param>
        private void Confirm(bool? close)
        {
            // Only an explicit true proceeds; false or null leaves the popup open.
            if (close == true)
            {
                OpenValidateInCatalogues();
                RaiseClosePopup();
            }
        }

        /// <summary>
        /// Raise Close Popup
        /// </summary>
        private void RaiseClosePopup()
        {
            if (ClosePopup != null)
                ClosePopup();
        }

        /// <summary>
        /// Open Validate In Catalogue
        /// </summary>
        private void OpenValidateInCatalogues()
        {
            if (_parameters != null)
            {
                // Navigation uses the parent navigation context, not this tab's context, and
                // passes the cached request and results.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateValidateSparesView(_parameters.ParentNavigationContext, _validateRequest, _validateResult, false, false, null, false, false, true);
            }
        }
        /// <summary>
        /// Refresh Async
        /// </summary>
        /// <returns></returns>
        public async Task RefreshAsync()
        {

            // The child collections are rebuilt on every refresh. When the part or its entity is
            // null they start empty, and the alternative list gets no inventory id.
            AlternativePartNumberList = new CommonAlternativePartCollectionViewModel(NavigationContext, PartDetails != null && PartDetails.Entity != null ? PartDetails.Entity.AlternativePartNumberDetails : null, PartDetails != null && PartDetails.Entity != null ? Parameters.VesselInventoryId : null);
            AlternativePartNumberList.OnValueChanged += RaiseValueChanged;

            StockDetailList = new CommonAdjustStockDetailCollectionViewModel(NavigationContext, Parameters.VesselId, Parameters.VesselInventoryId, PartDetails != null && PartDetails.Entity != null ? PartDetails.Entity.VesselInventoryLocationDetails : null, false);

            // Both value edits and row additions or removals recompute the remaining-on-board and
            // vessel-stock totals.
            StockDetailList.OnValueChanged += CalculateTotalStockAndRob;
            StockDetailList.CollectionChanged += StockDetailList_CollectionChanged;

            // A blank or whitespace catalogue item id counts as not available.
            IsCatalogueIdAvailable = PartDetails != null && !string.IsNullOrWhiteSpace(PartDetails.CatalogueItemId);

            // The currency, unit, dangerous-goods and part-type loads share this token;
            // CheckAndValidateSpares reads GetCurrentCancellationToken itself.
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            // All five loads run concurrently. Each one swallows OperationCanceledException, so
            // cancellation completes WhenAll normally instead of throwing.
            await Task.WhenAll(GetMeasurementUnits(cancelToken), GetDangerousGoods(cancelToken), CheckAndValidateSpares(), GetVesselCurrencyCode(cancelToken), GetPartTypeList(cancelToken));

            // Runs only after every load has finished, and only when a part is present.
            if (PartDetails != null)
                PartDetails.SetStartMarkDirty();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Get Dangerous Goods
        /// </summary>
        /// <param name="cancelToken"></param>
        /// <returns></returns>
        private async Task GetDangerousGoods(CancellationToken cancelToken)
        {
            AddIsBusy();

            try
            {
                DangerousGoods = await VMService.DataService.VesselServiceCoreAPI.GetDangerousGoodsType(cancelToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Get Measurement Units
        /// </summary>
        /// <param name="cancelToken"></param>
        /// <returns></returns>
        private async Task GetMeasurementUnits(CancellationToken cancelToken)
        {
            AddIsBusy();

            try
            {
                UnitList = await VMService.DataService.SSMarinePMSOrdersAPI.GetMeasurementUnitList(null, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // Runs even after a cancelled load, acting on whatever UnitList still holds.
            if (UnitList != null && UnitList.Any())
            {
                // The unit whose Identifier is "serv" is removed, so it is never offered as a
                // choice; the removal raises no property change.
                var serviceUnit = UnitList.FirstOrDefault(x => x.Identifier == "serv");
                if (serviceUnit != null)
                    UnitList.Remove(serviceUnit);
            }
        }

        /// <summary>
        /// A stock row changed: the vessel's stock and remaining on board are worked out again and the
        /// change is passed on.
        /// </summary>
        private void CalculateTotalStockAndRob()
        {
            // Totals are recomputed before the notification is sent. CalculateTotalNewROB also
            // raises ValueChanged when rows exist, so subscribers get two calls.
            CalculateTotalNewROB();
            CalculateVesselStock();
            RaiseValueChanged();
        }

        /// <summary>
        /// A stock row was added or removed: the totals follow.
        /// </summary>
        private void StockDetailList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            CalculateTotalStockAndRob();
        }

        /// <summary>
        /// Sums only rows in the SLC or NAS condition that have a Quantity. Edit mode sums ROBAfter
        /// and otherwise sums Quantity, and null values are skipped by Sum. Example (not edit
        /// mode): SLC 3, NAS 2 and another condition 5 give 5. With no rows the old value is kept.
        /// </summary>
        private void CalculateTotalNewROB()
        {
            if (StockDetailList != null && StockDetailList.Any())
            {
                PartDetails.RemainingOnBoard = StockDetailList.Where(x => (x.MlaId == InventoryLocationConditionType.SLC.GetKeyValue() || x.MlaId == InventoryLocationConditionType.NAS.GetKeyValue()) && x.Quantity.HasValue).Sum(location => Parameters != null && Parameters.IsEditMode ? location.ROBAfter : location.Quantity);
                RaiseValueChanged();
            }
        }

        /// <summary>
        /// Unlike the remaining-on-board total, this counts every row whatever its condition. Sum
        /// over nullable values returns 0 rather than null, so .Value does not throw. Example: 3, 2
        /// and 5 give 10.
        /// </summary>
        private void CalculateVesselStock()
        {
            if (PartDetails != null && StockDetailList != null && StockDetailList.Any())
            {
                PartDetails.VesselStock = StockDetailList.Sum(location => Parameters != null && Parameters.IsEditMode ? location.ROBAfter : location.Quantity).Value;
            }
        }

        /// <summary>
        /// Copies unsaved child rows into the part entity before saving. Only stock rows with a
        /// blank PilId and alternative numbers with a blank ApnId are appended; rows that already
        /// have ids are left out. Rows are appended on each call, not replaced.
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
                    PartDetails.Entity.VesselInventoryLocationDetails.AddRange(StockDetailList.Where(x => string.IsNullOrWhiteSpace(x.PilId)).Select(x => x.Entity)?.ToList());
                }

                // Guarantees the entity has a non-null mapped-component list; nothing is added to
                // it here.
                if (PartDetails.Entity.MappedComponents == null)
                {
                    PartDetails.Entity.MappedComponents = new List<VesselInventoryEquip>();
                }
                // Alternative part numbers are merged only in edit mode.
                if (Parameters.IsEditMode)
                {
                    if (PartDetails.Entity.AlternativePartNumberDetails == null)
                        PartDetails.Entity.AlternativePartNumberDetails = new List<AlternativePartNumber>();

                    if (PartDetails.Entity.AlternativePartNumberDetails != null && AlternativePartNumberList != null && AlternativePartNumberList.Any())
                    {
                        PartDetails.Entity.AlternativePartNumberDetails.AddRange(AlternativePartNumberList.Where(x => string.IsNullOrWhiteSpace(x.ApnId)).Select(x => x.Entity)?.ToList());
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
        /// Rebuilds the catalogue-validation request from the current parameters. The service is
        /// called only when catalogue ids exist, and only page 1 is requested. Clearing the old
        /// result when nothing comes back keeps stale matches from reaching ValidateInCatalogue.
        /// </summary>
        private async Task CheckAndValidateSpares()
        {
            _validateRequest = new ValidateCatalogueRequest();
            _validateRequest.VesselId = Parameters.VesselId;
            // With no catalogue ids the request gets an empty list rather than null.
            _validateRequest.CatalogueIds = _catalogueIds != null && _catalogueIds.Any() ? _catalogueIds.Select(x => x.CatId).ToList() : new List<string>();
            _validateRequest.ScanType = 2;
            // The request holds exactly one inventory id: the current part's.
            _validateRequest.VivIds = new List<string>();
            _validateRequest.VivIds.Add(Parameters.VesselInventoryId);
            _validateRequest.PtrId = Parameters.ComponentId;
            PagedResponse<List<ValidateCatalogueResponse>> result = null;
            AddIsBusy();
            try
            {
                if (_catalogueIds != null && _catalogueIds.Any())
                {
                    result = await VMService.DataService.PurchasingDataserviceAPI.ValidateCatalogue(new CorePagedRequest<ValidateCatalogueRequest>(new PagedRequest() { PageNumber = 1 }, _validateRequest), GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException) { }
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
        /// Loads maintenance attributes for the ComponentPartType code only; a cancelled load
        /// leaves the list unchanged.
        /// </summary>
        private async Task GetPartTypeList(CancellationToken token)
        {
            AddIsBusy();

            try
            {
                PartTypeList = await VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(new List<MaintenanceAttributeLookupCode>() { MaintenanceAttributeLookupCode.ComponentPartType }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }
        #endregion
        #region Cleanup
        /// <summary>
        /// Handlers are detached before each child's own Cleanup, so released children cannot call
        /// back into this tab. The parameters object and the commands are released too, and base
        /// cleanup runs last.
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
                ValueChanged = null;
            if (MappedComponentsList != null)
            {
                MappedComponentsList.ValueChanged -= RaiseValueChanged;
                MappedComponentsList.Cleanup();
                MappedComponentsList = null;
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
            // The commands are only nulled; reading them again would create new ones.
            ClosePopup = null;
            _validateInCatalogueCommand = null;
            _addLocationCommand = null;
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// These hand-written setters raise a change notification even when the value does not
        /// change.
        /// </summary>
        public bool IsValidateInCatalogueVisible
        {
            get { return _isValidateInCatalogueVisible; }
            set
            {
                _isValidateInCatalogueVisible = value;
                RaisePropertyChanged(() => IsValidateInCatalogueVisible);
            }
        }

        public bool IsCatalogueIdAvailable
        {
            get { return _isCatalogueIdAvailable; }
            set
            {
                _isCatalogueIdAvailable = value;
                RaisePropertyChanged(() => IsCatalogueIdAvailable);
            }
        }

        public string VesselCurrency
        {
            get { return _vesselCurrency; }
            set
            {
                _vesselCurrency = value;
                RaisePropertyChanged(() => VesselCurrency);
            }
        }

        public List<Lookup> DangerousGoods
        {
            get { return _dangerousGoods; }
            set
            {
                _dangerousGoods = value;
                RaisePropertyChanged(() => DangerousGoods);
            }
        }

        public List<Lookup> UnitList
        {
            get { return _unitList; }
            set
            {
                _unitList = value;
                RaisePropertyChanged(() => UnitList);
            }
        }

        public CommonAdjustStockDetailCollectionViewModel StockDetailList
        {
            get { return _stockDetailList; }
            set
            {
                _stockDetailList = value;
                RaisePropertyChanged(() => StockDetailList);
            }
        }

        public CommonAlternativePartCollectionViewModel AlternativePartNumberList
        {
            get { return _alternativePartNumberList; }
            set
            {
                _alternativePartNumberList = value;
                RaisePropertyChanged(() => AlternativePartNumberList);
            }
        }

        public CommonSparesMappedComponentListViewModel MappedComponentsList
        {
            get { return _mappedComponentsList; }
            set
            {
                _mappedComponentsList = value;
                RaisePropertyChanged(() => MappedComponentsList);
            }
        }

        public bool IsCriticalEnabled
        {
            get { return _isCriticalEnabled; }
            set
            {
                _isCriticalEnabled = value;
                RaisePropertyChanged(() => IsCriticalEnabled);
            }
        }

        public List<MaintenanceAttributeLookup> PartTypeList
        {
            get { return _partTypeList; }
            set
            {
                _partTypeList = value;
                RaisePropertyChanged(() => PartTypeList);
            }
        }

        public bool IsMappedComponentVisible
        {
            get { return _isMappedComponentVisible; }
            // MvvmLight's Set raises the notification only when the value actually changes.
            set { Set(() => IsMappedComponentVisible, ref _isMappedComponentVisible, value); }
        }

        /// <summary>
        /// Setting this does not recompute the catalogue ids or the visibility flags; only the
        /// constructor and Refresh do that.
        /// </summary>
        public OrderLineParameters Parameters
        {
            get { return _parameters; }
            set { Set(() => Parameters, ref _parameters, value); }
        }

        /// <summary>
        /// Assigning here neither cleans up the previous part nor rebuilds the child collections;
        /// Refresh does both.
        /// </summary>
        public VesselInventoryViewModel PartDetails
        {
            get { return _partDetails; }
            set { Set(() => PartDetails, ref _partDetails, value); }
        }
    }
}
