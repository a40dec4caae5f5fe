/*
 * Drives a dialog that enters or edits one ODS gas supply-to-ship record and its serial-numbered
 * bottle or drum rows. RefreshAsync reads an EnvironmentalManagementParameter, copies any shared
 * record into a fresh detail view model, and loads serial-number suggestions, gas types and
 * conditions together before filling SupplyList. Choosing a part (its VivId) pulls the supplied
 * item's details from the service and replaces the rows. The spare search dialog answers through a
 * Messenger message keyed by this view model's ID. Saving validates, builds the entity's serial
 * list and totals, sends the result to the parent's ParentId token, then either closes or resets
 * for the next entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;
using EvraTo.Framework.Resource.Properties;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.AddDischargeWaste
{
    /// <summary>
    /// View model for adding ODS gas supply details
    /// </summary>
    public class AddSupplyDetailsOdsViewModel : BaseNavigationViewModel
    {
        #region Private Variables

        private bool _isinitialised;
        /// <summary>
        /// Set only by SaveODSGasSupplyDetailClose; SaveODSGasSupplyDetail reads it to close after
        /// a successful save instead of clearing the form for another entry.
        /// </summary>
        private bool _close;
        /// <summary>
        /// Navigation parameter kept from RefreshAsync; MapSpare, the item requests and the save
        /// message read its MenuItem, RequisitionDetail and ParentId later.
        /// </summary>
        private EnvironmentalManagementParameter _param;
        /// <summary>
        /// Taken from the menu item's Identifier and sent as VesselId in every service request.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// The discharge record id (WasteDischargeId), sent as EnzId in item requests.
        /// </summary>
        private string _dischargeId;
        /// <summary>
        /// VivIds of parts already in the parent's list. CheckVivIdExists rejects them, each save
        /// appends the saved VivId, and MapSpare passes them as AddedPartIds.
        /// </summary>
        private List<string> _selectedIds;

        private bool _isEntityCreated;
        /// <summary>
        /// Running result of Validate; each check can only turn it false.
        /// </summary>
        private bool _isValidate;
        /// <summary>
        /// Last known order-line RodId. It is the fallback when PartNameList has no entry for the
        /// chosen VivId, and it is cleared after each save.
        /// </summary>
        private string _rodId;
        private List<string> _serialNumberList;

        private bool _isRequisitionMode;

        private ODSGasSupplytoShipDetailViewModel _odsGasSupplyDetail;

        /// <summary>
        /// Order-line rows loaded only in requisition mode; VivDetailsChangeAsync looks up the
        /// RodId for a chosen VivId here.
        /// </summary>
        private List<ODSGasSupplytoShipDetail> _partNameList;

        private List<CategoriesDetail> _gasTypeList;
        private CategoriesDetail _selectedGas;
        private bool _isSubstanceNameVisible;

        private PartSerialNumberCollectionViewModel _supplyList;

        private bool _isInEditMode;
        private bool _isViewMode;
        /// <summary>
        /// In normal mode this holds the vessel inventory conditions without WriteOff. In
        /// requisition mode it is rebuilt from the order line's inventory locations.
        /// </summary>
        private List<MaintenanceAttributeLookupViewModel> _conditionList;
        /// <summary>
        /// Filled only on the requisition path of GetConditionList, one entry per distinct PltId.
        /// </summary>
        private List<MaintenanceAttributeLookupViewModel> _locationList;
        #endregion

        #region Public Properties
        /// <summary>
        /// Serial Number List for Auto suggestion
        /// </summary>
        public List<string> SerialNumberList
        {
            get => _serialNumberList;
            set => Set(() => SerialNumberList, ref _serialNumberList, value);
        }

        public bool IsRequisitionMode
        {
            get => _isRequisitionMode;
            set => Set(() => IsRequisitionMode, ref _isRequisitionMode, value);
        }

        /// <summary>
        /// ODS Supply Detail
        /// </summary>
        public ODSGasSupplytoShipDetailViewModel OdsGasSupplyDetail
        {
            get { return _odsGasSupplyDetail; }
            set
            { Set(() => OdsGasSupplyDetail, ref _odsGasSupplyDetail, value); }
        }

        /// <summary>
        /// Part Name List
        /// </summary>
        public List<ODSGasSupplytoShipDetail> PartNameList
        {
            get { return _partNameList; }
            set { Set(() => PartNameList, ref _partNameList, value); }
        }
        /// <summary>
        /// Gas Type list
        /// </summary>
        public List<CategoriesDetail> GasTypeList
        {
            get { return _gasTypeList; }
            set
            {
                Set(() => GasTypeList, ref _gasTypeList, value);
            }
        }
        /// <summary>
        /// Selected Gas Type
        /// </summary>
        public CategoriesDetail SelectedGas
        {
            get { return _selectedGas; }
            set
            {
                Set(() => SelectedGas, ref _selectedGas, value);
                // Runs on every assignment, even when the value is unchanged, and always clears
                // SubstanceName. Code that must keep a substance name sets or restores it after
                // assigning SelectedGas.
                SelectedGasChanged();
            }
        }
        /// <summary>
        /// Substance Name Field Visibility
        /// </summary>
        public bool IsSubstanceNameVisible
        {
            get { return _isSubstanceNameVisible; }
            set { Set(() => IsSubstanceNameVisible, ref _isSubstanceNameVisible, value); }
        }
        /// <summary>
        /// Supply List
        /// </summary>
        public PartSerialNumberCollectionViewModel SupplyList
        {
            get { return _supplyList; }
            set { Set(() => SupplyList, ref _supplyList, value); }
        }

        public bool IsInEditMode
        {
            get { return _isInEditMode; }
            set => Set(() => IsInEditMode, ref _isInEditMode, value);
        }

        public bool IsViewMode
        {
            get { return _isViewMode; }
            set => Set(() => IsViewMode, ref _isViewMode, value);
        }

        /// <summary>
        /// Condition List 
        /// </summary>
        public List<MaintenanceAttributeLookupViewModel> ConditionList
        {
            get { return _conditionList; }
            set
            {
                Set(() => ConditionList, ref _conditionList, value);
            }
        }

        /// <summary>
        /// Location List
        /// </summary>
        public List<MaintenanceAttributeLookupViewModel> LocationList
        {
            get { return _locationList; }
            set
            {
                Set(() => LocationList, ref _locationList, value);
            }
        }

        private RelayCommand<ODSGasPartSerialNumberDetailViewModel> _openAttachmentsCommand;

        public RelayCommand<ODSGasPartSerialNumberDetailViewModel> OpenAttachmentsCommand
        {
            // Rows always allow opening attachments; editing inside the dialog is governed by
            // CanUpdateAttachment.
            get { return _openAttachmentsCommand ?? (_openAttachmentsCommand = new RelayCommand<ODSGasPartSerialNumberDetailViewModel>(OpenAttachments, CanOpenAttachments)); }
        }

        private RelayCommand _saveCommand;
        /// <summary>
        /// Gets the SaveCommand.
        /// </summary>
        public RelayCommand SaveCommand
        {
            // Save and Save & Close share CanSaveODSDetail; RaiseCommandChanges re-evaluates both
            // when busy state or the detail changes.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(SaveODSGasSupplyDetail, CanSaveODSDetail)); }
        }

        private RelayCommand _saveCloseCommand;
        /// <summary>
        /// Gets the SaveCloseCommand.
        /// </summary>
        public RelayCommand SaveCloseCommand
        {
            get { return _saveCloseCommand ?? (_saveCloseCommand = new RelayCommand(SaveODSGasSupplyDetailClose, CanSaveODSDetail)); }
        }

        private RelayCommand _mapSpareCommand;
        /// <summary>
        /// Gets the MapSpareCommand.
        /// </summary>
        public RelayCommand MapSpareCommand
        {
            get { return _mapSpareCommand ?? (_mapSpareCommand = new RelayCommand(MapSpare)); }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public AddSupplyDetailsOdsViewModel() : base("Supply Items", "Supply Items")
        {
            // The spare search dialog is opened with ParentId = ID, so its
            // SearchSparePartResponseViewModel reply is delivered here to MapSpare(partDetail).
            // Cleanup removes this registration.
            Messenger.Default.Register<SearchSparePartResponseViewModel>(this, ID, MapSpare);
            // The gas rule checks OdsGasTypeId on the detail, not SelectedGas itself, so a type id
            // restored from the shared record passes even before the gas list loads. With no
            // detail the rule yields no error.
            AddPropertyValidation(() => SelectedGas, () => OdsGasSupplyDetail != null && string.IsNullOrWhiteSpace(OdsGasSupplyDetail.OdsGasTypeId) ? string.Format("{0} cannot be blank", "Gas Type") : string.Empty);
        }

        #endregion Constructors

        #region Protected Methods

        /// <summary>
        /// Nothing to set up here; all loading happens in RefreshAsync, which needs the navigation
        /// parameter.
        /// </summary>
        protected override void Initialise()
        {
        }

        public override async Task RefreshAsync(object parameter)
        {
            // Anything other than an EnvironmentalManagementParameter with a MenuItem leaves the
            // view model unloaded.
            _param = parameter as EnvironmentalManagementParameter;
            if (_param != null && _param.MenuItem != null)
            {
                IsRequisitionMode = _param.IsRequisitionMode;
                IsViewMode = _param.IsViewMode;
                _vesselId = _param.MenuItem.Identifier;
                _dischargeId = _param.WasteDischargeId;
                IsInEditMode = _param.IsEditMode;
                _selectedIds = _param.SelectedEventIds;
                // RaiseCommandChanges is passed in so edits to serial rows refresh the save
                // commands' enabled state.
                SupplyList = new PartSerialNumberCollectionViewModel(NavigationContext, _vesselId, null, RaiseCommandChanges);
                // SharedObject carries the record being edited and is null when a new record is
                // added.
                var supplyDetail = (ODSGasSupplytoShipDetailViewModel)_param.SharedObject;
                // Scalar fields are copied into a new entity so edits here do not touch the
                // caller's view model until save sends the result back. The list-valued properties
                // are assigned from the shared entity as they stand.
                OdsGasSupplyDetail = _param.SharedObject != null ?
                    new ODSGasSupplytoShipDetailViewModel(new ODSGasSupplytoShipDetail()
                    {
                        DrawingPosition = supplyDetail.DrawingPosition,
                        MakerReferenceNumber = supplyDetail.MakerReferenceNumber,
                        IsDeleted = supplyDetail.IsDeleted,
                        IsNewEntity = supplyDetail.IsNewEntity,
                        Mass = supplyDetail.Mass,
                        OdsGasType = supplyDetail.OdsGasType,
                        OdsGasTypeId = supplyDetail.OdsGasTypeId,
                        PartName = supplyDetail.PartName,
                        PartSerialNumberDetail = supplyDetail.Entity.PartSerialNumberDetail,
                        QuantityReceived = supplyDetail.QuantityReceived,
                        RodId = supplyDetail.RodId,
                        SerialNumberDetail = supplyDetail.Entity.SerialNumberDetail,
                        SparePartDetail = supplyDetail.Entity.SparePartDetail,
                        SsnId = supplyDetail.SsnId,
                        SubstanceName = supplyDetail.SubstanceName,
                        TotalBottleDrumCount = supplyDetail.TotalBottleDrumCount,
                        TotalMass = supplyDetail.TotalMass,
                        VivId = supplyDetail.VivId
                    }, NavigationContext, false) :
                    new ODSGasSupplytoShipDetailViewModel(new ODSGasSupplytoShipDetail(), NavigationContext, false);
                // Choosing a part on the detail calls back into OnVivIdChange to load that part's
                // supply details.
                OdsGasSupplyDetail.VivIdChange = OnVivIdChange;
                _rodId = OdsGasSupplyDetail.RodId;
                // Any earlier load is cancelled, and the three loads below share one new token.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                // All three must finish first: the gas list lets the existing gas type be
                // selected, and the condition list is needed to resolve each row's
                // SelectedCondition below.
                await Task.WhenAll(GetSerialNumberList(token), GetGasTypeList(token), GetConditionList(token));

                if (supplyDetail != null && supplyDetail.Entity.PartSerialNumberDetail != null &&
                    supplyDetail.Entity.PartSerialNumberDetail.Any())
                {
                    // Restores the edited record's serial rows together with the document list
                    // kept for them at the previous save.
                    SupplyList.AddItems(supplyDetail.Entity.PartSerialNumberDetail, supplyDetail.SerialNumberListForDocuments);

                    if (ConditionList != null && ConditionList.Any())
                    {
                        // Each row's stored ConditionId is matched to the loaded conditions; a row
                        // whose id is not found gets a null selection.
                        SupplyList.ToList().ForEach(x =>
                            x.SelectedCondition = ConditionList.Where(z => z.AttributeId == x.ConditionId)
                                .FirstOrDefault());
                    }
                }
                // An existing discharge opened for edit whose record has no rows yet reloads them
                // from the service. Otherwise only the part list is fetched, which does nothing
                // outside requisition mode.
                if (!string.IsNullOrWhiteSpace(_dischargeId) && SupplyList != null &&
                    !SupplyList.Any() && IsInEditMode)
                {
                    await VivDetailsChangeAsync();
                }
                else
                {
                    await GetPartList(token);
                }
                // The handler is attached last, so property changes made while loading do not go
                // through OdsGasSupplyDetail_PropertyChanged.
                OdsGasSupplyDetail.SetStartMarkDirty();
                OdsGasSupplyDetail.PropertyChanged += OdsGasSupplyDetail_PropertyChanged;
            }
        }

        /// <summary>
        /// Fills the serial-number suggestions for the vessel. A cancelled load leaves the list as
        /// it was, and the busy counter is always released.
        /// </summary>
        private async Task GetSerialNumberList(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                SerialNumberList = await VMService.DataService.VesselEnvManService.GetUniqueSerialNumberSearch(_vesselId, token);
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
        /// The load is started without being awaited, so the callback returns at once. Blank VivIds
        /// and rejected duplicates do nothing.
        /// </summary>
        private void OnVivIdChange()
        {
            if (!string.IsNullOrWhiteSpace(OdsGasSupplyDetail.VivId) && CheckVivIdExists())
            {
                this.VivDetailsChangeAsync();
            }
        }

        /// <summary>
        /// True when no ids are tracked, when the VivId is not among them, or in edit mode.
        /// Example: _selectedIds = ["A"] and VivId "A" shows the error and returns false; in edit
        /// mode it returns true with no alert.
        /// </summary>
        private bool CheckVivIdExists()
        {
            bool isValid = _selectedIds == null ||
                           !_selectedIds.Any(x => x == OdsGasSupplyDetail.VivId);
            if (!isValid && !IsInEditMode)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Selected part name already added in Supply to Ship List.");
            }
            return isValid || IsInEditMode;
        }

        /// <summary>
        /// Replaces the detail's fields and serial rows with what the service reports for the
        /// chosen VivId and RodId. If the call is cancelled or returns null, nothing is changed.
        /// </summary>
        private async Task VivDetailsChangeAsync()
        {
            // RodId comes from the PartNameList row with the same VivId, else the remembered
            // _rodId if it is not blank, else null.
            OdsGasSupplyDetail.RodId = (PartNameList != null &&
                PartNameList.FirstOrDefault(x => x.VivId == OdsGasSupplyDetail.VivId) != null)
                ? PartNameList.FirstOrDefault(x => x.VivId == OdsGasSupplyDetail.VivId)
                    .RodId
                : ! string.IsNullOrWhiteSpace(_rodId) ? _rodId : null;
            if (!string.IsNullOrWhiteSpace(OdsGasSupplyDetail.RodId) &&
                !OdsGasSupplyDetail.RodId.Equals(_rodId))
            {
                _rodId = OdsGasSupplyDetail.RodId;
            }

            // Requisition conditions and locations depend on RodId or VivId, so they are reloaded
            // for the new part.
            if (IsRequisitionMode)
            {
                await GetConditionList(GetCurrentCancellationToken());
            }

            AddIsBusy();
            ODSGasSupplytoShipDetail detail = null;
            ODSSupplyPartItemRequest request = new ODSSupplyPartItemRequest()
            {
                VesselId = _vesselId,
                EnzId = _dischargeId,
                RodId = OdsGasSupplyDetail.RodId,
                VivId = OdsGasSupplyDetail.VivId,
                CoyId = _param != null && _param.RequisitionDetail != null ? _param.RequisitionDetail.CoyId : null,
                OrderNumber = _param != null && _param.RequisitionDetail != null ? _param.RequisitionDetail.OrderNumber : null
            };
            try
            {
                detail = await VMService.DataService.VesselEnvManService.GetSuppliedPartItemDetail(request, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (detail != null)
            {
                /// Set the Mapped Details
                OdsGasSupplyDetail.PartName = detail.PartName;
                OdsGasSupplyDetail.DrawingPosition = detail.DrawingPosition;
                OdsGasSupplyDetail.MakerReferenceNumber = detail.MakerReferenceNumber;
                OdsGasSupplyDetail.QuantityReceived = detail.QuantityReceived;
                if (!string.IsNullOrWhiteSpace(detail.OdsGasTypeId))
                {
                    // Assigning SelectedGas clears SubstanceName, so the substance name is set
                    // after it. An unknown type id leaves no gas selected.
                    SelectedGas = GasTypeList.FirstOrDefault(x => x.EncId == detail.OdsGasTypeId);
                    OdsGasSupplyDetail.SubstanceName = detail.SubstanceName;
                }
                else
                {
                    SelectedGas = null;
                }
                if (SupplyList != null && SupplyList.Any())
                {
                    // Rows are marked clean before removal so that clearing the old part's rows is
                    // not counted as an edit.
                    SupplyList.ToList().ForEach(x => x.ClearIsDirty());

                    SupplyList.ClearIsDirty();

                    SupplyList.Clear();
                }

                if (detail != null && detail.PartSerialNumberDetail != null &&
                    detail.PartSerialNumberDetail.Any())
                {
                    // Rows from the service carry no document list, so null is passed for it.
                    SupplyList.AddItems(detail.PartSerialNumberDetail, null);

                    if (ConditionList != null && ConditionList.Any())
                    {
                        // Same condition matching as in RefreshAsync, for the newly loaded rows.
                        SupplyList.ToList().ForEach(x =>
                            x.SelectedCondition = ConditionList.Where(z => z.AttributeId == x.ConditionId)
                                .FirstOrDefault());
                    }
                }
            }
        }

        private void SelectedGasChanged()
        {
            // The substance name field is shown only for a gas flagged IsOther.
            IsSubstanceNameVisible = SelectedGas != null && SelectedGas.IsOther;
            OdsGasSupplyDetail.SubstanceName = null;
            if (SelectedGas != null)
            {
                // The gas type's EncId and EncDescription are copied onto the detail; clearing the
                // selection blanks both.
                OdsGasSupplyDetail.OdsGasTypeId = SelectedGas.EncId;
                OdsGasSupplyDetail.OdsGasType = SelectedGas.EncDescription;
            }
            else
            {
                OdsGasSupplyDetail.OdsGasTypeId = null;
                OdsGasSupplyDetail.OdsGasType = null;
            }
        }

        /// <summary>
        /// Navigatre to Map Spare index page
        /// </summary>
        private void MapSpare()
        {
            // ParentId = ID is the Messenger token the constructor registered, so the chosen spare
            // comes back to MapSpare(partDetail). AddedPartIds is null when nothing has been added
            // yet. RefreshAsync must have run first, since _param.MenuItem is read.
            OrderLineParameters masterParam = new OrderLineParameters(NavigationContext)
            {
                VesselId = _vesselId,
                VesselName = _param.MenuItem.DisplayText,
                ParentId = this.ID,
                AddedPartIds = _selectedIds != null && _selectedIds.Any() ? _selectedIds : null,
                IsFinalSave = true
            };
            VMService.ModuleNavigationService.Common.NavigateMapSparesDailogue(NavigationContext, masterParam);
        }

        /// <summary>
        /// Requests only the OdsGas category, filtered by its OdsGas parameter key.
        /// </summary>
        private async Task GetGasTypeList(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                var req = new EnvironmentCategoryRequest()
                {
                    CategoriesTypeEnum = new List<EnvironmentCategoriesType>() { EnvironmentCategoriesType.OdsGas },
                    Parameter1List = new List<string>()
                    {
                        EnvironmentCategoryParameter1.OdsGas.GetKeyValue()
                    }
                };

                GasTypeList = await VMService.DataService.VesselServiceCoreAPI.GetEnvironmentalCategories(req, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Preselects the stored gas once the list arrives, and only if nothing is selected
            // yet. The substance name is saved and put back because the SelectedGas setter clears
            // it; for example, a saved "Other" gas keeps its typed substance name.
            if (SelectedGas == null && !string.IsNullOrWhiteSpace(OdsGasSupplyDetail.OdsGasTypeId))
            {
                var substanceName = OdsGasSupplyDetail.SubstanceName;
                SelectedGas = GasTypeList != null &&
                              GasTypeList.FirstOrDefault(x => x.EncId == OdsGasSupplyDetail.OdsGasTypeId) != null
                    ? GasTypeList.FirstOrDefault(x => x.EncId == OdsGasSupplyDetail.OdsGasTypeId)
                    : null;
                OdsGasSupplyDetail.SubstanceName = substanceName;
            }
        }

        /// <summary>
        /// Only requisition mode has an order-line part list. The discharge id is sent as EnzId
        /// only in edit mode; a new entry sends none.
        /// </summary>
        private async Task GetPartList(CancellationToken token)
        {
            if (IsRequisitionMode)
            {
                AddIsBusy();
                ODSSupplyPartItemRequest request = new ODSSupplyPartItemRequest()
                {
                    RodId = OdsGasSupplyDetail.RodId,
                    VesselId = _vesselId,
                    CoyId = _param.RequisitionDetail != null ? _param.RequisitionDetail.CoyId : null,
                    OrderNumber = _param.RequisitionDetail != null ? _param.RequisitionDetail.OrderNumber : null,
                    VivId = OdsGasSupplyDetail.VivId,
                    EnzId = IsInEditMode ? _dischargeId : null
                };

                try
                {
                    /// Get List of Suppiies for Dropdown
                    PartNameList = await VMService.DataService.PurchasingDataserviceAPI.GetOrderLineDetail(request, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Refreshes only the commands already created; the null checks skip ones the view has not
        /// requested yet.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            _saveCommand?.RaiseCanExecuteChanged();
            _saveCloseCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Outside requisition mode this loads the inventory condition lookup. In requisition mode
        /// it loads order-line locations by RodId, or stock details by VivId when there is no
        /// RodId, and builds both the condition and location lists from them.
        /// </summary>
        private async Task GetConditionList(CancellationToken cancelToken)
        {
            AddIsBusy();
            List<MaintenanceAttributeLookup> conditionData = null;
            List<VesselInventoryLocation> conditionLocationList = null;
            /// Get the inventory stock condition
            try
            {
                if (!IsRequisitionMode)
                {
                    conditionData = await VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(
                        new List<MaintenanceAttributeLookupCode>()
                        {
                            MaintenanceAttributeLookupCode.VesselInventoryCondition
                        }, cancelToken);
                }
                else if (OdsGasSupplyDetail != null)
                {
                    // RodId takes priority; VivId is used only when RodId is blank, and with
                    // neither no request is made.
                    if (!string.IsNullOrWhiteSpace(OdsGasSupplyDetail.RodId))
                    {
                        conditionLocationList = await VMService.DataService.VesselEnvManService.GetOrderLineInventoryLocationDetail(OdsGasSupplyDetail.RodId, cancelToken);
                    }
                    else if (!string.IsNullOrWhiteSpace(OdsGasSupplyDetail.VivId))
                    {
                        conditionLocationList =
                            await VMService.DataService.VesselServiceCoreAPI.GetInventoryStockDetails(OdsGasSupplyDetail.VivId, cancelToken);                        
                    }
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A failed, cancelled or empty load keeps the previous ConditionList.
            if (conditionData != null && conditionData.Any() && !IsRequisitionMode)
            {
                ConditionList = conditionData.Select(x => new MaintenanceAttributeLookupViewModel(x, NavigationContext)).ToList();
                var writtenOffCondition =
                    ConditionList.Where(x => x.AttributeId == InventoryLocationConditionType.WriteOff.GetKeyValue());
                if (writtenOffCondition != null && writtenOffCondition.Any())
                {
                    // Only the first WriteOff entry is removed, so a written-off condition cannot
                    // be chosen for supplied items.
                    ConditionList.Remove(writtenOffCondition.FirstOrDefault());
                }
            }
            
            if (conditionLocationList != null && conditionLocationList.Any())
            {
                // Both lists are rebuilt from scratch and de-duplicated by id. Example: rows
                // (Mla1, Plt1) and (Mla1, Plt2) give one condition and two locations.
                ConditionList = new List<MaintenanceAttributeLookupViewModel>();
                LocationList = new List<MaintenanceAttributeLookupViewModel>();
                conditionLocationList.ForEach(x =>
                {
                    if (ConditionList != null && !ConditionList.Any(y => y.AttributeId == x.MlaId))
                    {
                        ConditionList.Add(new MaintenanceAttributeLookupViewModel(new MaintenanceAttributeLookup()
                        {
                            AttributeDescription = x.LocationCondition,
                            AttributeId = x.MlaId,
                            AttributeName = x.LocationCondition
                        }, NavigationContext));
                    }                    
                    if (LocationList != null && !LocationList.Any(y => y.AttributeId == x.PltId))
                    {
                        LocationList.Add(new MaintenanceAttributeLookupViewModel(new MaintenanceAttributeLookup()
                        {
                            AttributeDescription = x.LocationName,
                            AttributeId = x.PltId,
                            AttributeName = x.LocationName
                        }, NavigationContext));
                    }
                });
            }
        }

        /// <summary>
        /// Check if this page is able to close
        /// </summary>
        /// <returns></returns>
        public override bool CanClose()
        {
            // Closing is not blocked here, whatever the dirty state.
            return true;
        }

        protected override void OnIsBusyChanged()
        {
            base.OnIsBusyChanged();
            // Busy state is part of CanSaveODSDetail, so the save buttons must re-evaluate
            // whenever it changes.
            RaiseCommandChanges();
        }

        private bool CanOpenAttachments(ODSGasPartSerialNumberDetailViewModel detail)
        {
            return true;
        }

        private void OpenAttachments(ODSGasPartSerialNumberDetailViewModel detail)
        {

            // A row that already holds document items passes them in memory and sends a null
            // SourceId. A row without them sends its SsnId as SourceId instead.
            var dicParameters = new Dictionary<string, object>
            {
                { "ParentId", ID },
                {  "SourceId",  (detail.DocumentItems != null && detail.DocumentItems.Any()) ? null : detail.SsnId},
                {  "AttachmentParameters", GetAttachmentParameters(detail.SsnId)},
                { "Attachments", detail.DocumentItems }
            };
            VMService.ModuleNavigationService.Common.NavigateViewAttachmentsDialog(NavigationContext, dicParameters);
        }

        private AttachmentParameters GetAttachmentParameters(string SsnId)
        {
            // Adding, editing and deleting attachments all follow CanUpdateAttachment, so they are
            // disabled in view mode.
            return new AttachmentParameters
            {
                IsFinalSave = false,
                DocumentSubModule = SubModule.ODSGasSupplyDetail,
                Category = DocumentCategory.OdsGasMassDetails,
                SourceId = SsnId,
                IsLinkButtonVisible = false,
                CanAddFunc = CanUpdateAttachment,
                CanEditFunc = CanUpdateAttachment,
                CanDeleteFunc = CanUpdateAttachment,
                EtxId = "GLAS00000151"
            };
        }

        private bool CanUpdateAttachment(object arg)
        {
            return !IsViewMode;
        }

        /// <summary>
        /// Map the spare details to the order line
        /// </summary>
        /// <param name="partDetail"></param>
        private void MapSpare(SearchSparePartResponseViewModel partDetail)
        {
            // Copies the chosen spare's identity and descriptive fields onto the current detail;
            // nothing happens when there is no detail, no entity or no reply.
            if (OdsGasSupplyDetail != null && OdsGasSupplyDetail.Entity != null && partDetail != null)
            {
                OdsGasSupplyDetail.VivId = partDetail.VivId;
                OdsGasSupplyDetail.PartName = partDetail.VesselInventoryName;
                OdsGasSupplyDetail.MakerReferenceNumber = partDetail.MakerReferenceNumber;
                OdsGasSupplyDetail.DrawingPosition = partDetail.DrawingPosition;
                OdsGasSupplyDetail.SparePartDetail = partDetail.Entity;
            }
        }

        /// <summary>
        /// check if the save command has to be enabled
        /// </summary>
        /// <returns></returns>
        private bool CanSaveODSDetail()
        {
            // Enabled when not busy and the detail is dirty, or whenever the navigation context is
            // dirty, even while busy. Example: a clean detail in a dirty context still enables
            // save.
            return (!IsBusy && OdsGasSupplyDetail != null && OdsGasSupplyDetail.IsDirty) || (NavigationContext != null && NavigationContext.IsDirty);
        }

        /// <summary>
        /// Validate the viewmodel properties
        /// </summary>
        /// <returns></returns>
        public override bool Validate()
        {
            // base.Validate runs the gas-type rule; CheckVivIdExists shows its own alert for a
            // duplicate part.
            _isValidate = base.Validate() && this.CheckVivIdExists();
            // Deleted rows do not count, so a list whose rows are all deleted fails here.
            if (SupplyList == null || !SupplyList.Any(x => !x.IsDeleted))
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "At lease one serial number detail is required.");
                _isValidate = false;
            }
            else if (SupplyList != null && IsRequisitionMode && OdsGasSupplyDetail != null && SupplyList.Count(x => !x.IsDeleted) >
                (OdsGasSupplyDetail.QuantityReceived.HasValue ? OdsGasSupplyDetail.QuantityReceived : 0))
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, $"Serial number details count must be less than or equal to received quantity {OdsGasSupplyDetail.QuantityReceived ?? 0 }");
                _isValidate = false;
            }

            // Compares serial numbers among non-deleted rows only. Example: active rows "S1",
            // "S1", "S2" fail, while a deleted "S1" beside an active "S1" passes.
            if (SupplyList != null && SupplyList.Where(z=>!z.IsDeleted).Any(x => SupplyList.Where(a => !a.IsDeleted).Count(y => y.SerialNumber == x.SerialNumber) > 1))
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, $"Details list have duplicate serial numbered records.");
                _isValidate = false;
            }

            if (SupplyList != null)
            {
                var activeSupplies = SupplyList.Where(z => !z.IsDeleted).ToList();
                // x.Validate() is evaluated before _isValidate, so every active row runs its own
                // validation even after an earlier failure.
                activeSupplies.ForEach(x => _isValidate = x.Validate() && _isValidate);
            }

            // The detail's own validation runs last; a null detail makes the result false.
            _isValidate = (OdsGasSupplyDetail != null && OdsGasSupplyDetail.Validate() && _isValidate);
            return _isValidate;
        }

        /// <summary>
        /// Save the ODS Gas Detail
        /// </summary>
        private void SaveODSGasSupplyDetail()
        {
            // Nothing is saved or sent when validation fails; the form and dirty flags stay as
            // they are.
            if (Validate())
            {
                if (OdsGasSupplyDetail != null && SupplyList != null && SupplyList.Any())
                {
                    OdsGasSupplyDetail.SerialNumberListForDocuments = new List<ODSGasPartSerialNumberDetailViewModel>();
                    // Keeps rows that already have an SsnId even when deleted, so the deletion is
                    // carried to the parent. Deleted rows without an SsnId are dropped.
                    OdsGasSupplyDetail.Entity.PartSerialNumberDetail =
                        SupplyList.Where(y => (!string.IsNullOrWhiteSpace(y.SsnId) || !y.IsDeleted)).Select(x => x.Entity).ToList();

                    if (OdsGasSupplyDetail.Entity.PartSerialNumberDetail != null)
                    {
                        OdsGasSupplyDetail.Entity.PartSerialNumberDetail.ForEach(x =>
                        {
                            // Every kept row is stamped with the same UI source and status before
                            // being sent.
                            x.MlaIdUISource = SpareSerailNoUISource.VLPTimeOut.GetKeyValue();
                            x.MlaIdStatus = SpareSerialNoStatus.AcceptedOrUpdated.GetKeyValue();
                            if (!x.IsDeleted)
                            {
                                // Only non-deleted rows are matched back by serial number to
                                // collect the row view models whose documents go with the record.
                                var serialNumberSourceList =
                                    SupplyList.FirstOrDefault(y => (!string.IsNullOrWhiteSpace(y.SsnId) || !y.IsDeleted) && y.SerialNumber == x.SerialNumber);
                                if (serialNumberSourceList != null)
                                {
                                    OdsGasSupplyDetail.SerialNumberListForDocuments.Add(serialNumberSourceList);
                                }
                            }
                        });
                    }
                    /// Set for counting total bottle count -- for Index page
                    OdsGasSupplyDetail.Entity.TotalBottleDrumCount = SupplyList.Count(y => !y.IsDeleted);

                    OdsGasSupplyDetail.Entity.TotalMass =
                        SupplyList.Where(y => !y.IsDeleted)
                            .Sum(x => x.Entity.Mass != null ? x.Entity.Mass : 0.0M);
                }

                // Dirty flags are cleared before the message goes out and the form closes or
                // resets.
                ClearAllIsDirty();
                // The parent receives a new view model over the same entity, keyed by its
                // ParentId, along with the row view models that were kept.
                Messenger.Default.Send(new ODSGasSupplytoShipDetailViewModel(OdsGasSupplyDetail.Entity, NavigationContext, false)
                {
                    SerialNumberListForDocuments = OdsGasSupplyDetail.SerialNumberListForDocuments,
                    PartSerialNumberDetailModel = SupplyList.Where(y => (!string.IsNullOrWhiteSpace(y.SsnId) || !y.IsDeleted)).ToList()
                }
        , _param.ParentId);
                if (_close)
                {
                    CloseAfterSave();
                }
                else
                {
                    if (_selectedIds == null)
                    {
                        _selectedIds = new List<string>();
                    }
                    // Recording the saved VivId stops the same part from being added again in this
                    // session.
                    _selectedIds.Add(OdsGasSupplyDetail.VivId);
                    ///Clear the Dirty
                    ClearAllIsDirty();
                    // A new blank detail needs the VivIdChange callback hooked again so that
                    // choosing a part still loads its details.
                    OdsGasSupplyDetail = new ODSGasSupplytoShipDetailViewModel(NavigationContext, false);
                    OdsGasSupplyDetail.VivIdChange = OnVivIdChange;
                    IsInEditMode = false;
                    if (SelectedGas != null)
                    {
                        // Clearing the gas also resets the new detail's gas type and substance
                        // name through SelectedGasChanged.
                        SelectedGas = null;
                    }

                    if (SupplyList != null && SupplyList.Any())
                    {
                        SupplyList.Clear();
                    }
                    if (PartNameList == null && IsRequisitionMode)
                    {
                        // Fetched in the background only if the part list was never loaded.
                        _ = GetPartList(GetCurrentCancellationToken());
                    }
                }
                // Cleared so the next part's RodId is not taken from the record just saved.
                _rodId = null;
            }
        }

        private void SaveODSGasSupplyDetailClose()
        {
            // Sets the close flag before saving, so a successful save closes the dialog instead of
            // resetting it.
            this._close = true;
            this.SaveODSGasSupplyDetail();
        }

        /// <summary>
        /// Clear all the dirty flag
        /// </summary>
        private void ClearAllIsDirty()
        {
            // Clears dirty state on the detail, on the serial list, its rows and their document
            // items, on the navigation context and its parent, and finally on this view model.
            if (OdsGasSupplyDetail != null)
                OdsGasSupplyDetail.ClearIsDirty();
            if (SupplyList != null)
            {
                SupplyList.ClearIsDirty();
                if (SupplyList != null && SupplyList.Any())
                {
                    SupplyList.ToList()
                        .ForEach(item =>
                        {
                            item.ClearIsDirty();
                            if (item.DocumentItems != null)
                            {
                                item.DocumentItems.ClearIsDirty();
                                item.DocumentItems.ToList().ForEach(x => x.ClearIsDirty());
                            }
                        });
                }
            }
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
                if (NavigationContext.ParentNavigationContext != null)
                {
                    NavigationContext.ParentNavigationContext.ClearIsDirty();
                }
            }

            ClearIsDirty();
        }


        /// <summary>
        /// Raise the Command can execute method based on changes made to the viewmodel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        private void OdsGasSupplyDetail_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            // Any change on the detail can change its IsDirty, which CanSaveODSDetail depends on.
            RaiseCommandChanges();
        }

        #endregion Protected Methods

        #region public methods
        public override void Cleanup()
        {
            // Dirty flags are cleared first, then the messenger registration is removed and child
            // view models are cleaned up before base cleanup.
            ClearAllIsDirty();
            Messenger.Default.Unregister<SearchSparePartResponseViewModel>(this, ID, MapSpare);
            if (OdsGasSupplyDetail != null)
            {
                OdsGasSupplyDetail.Cleanup();
                this.OdsGasSupplyDetail = null;
            }

            if (SupplyList != null)
            {
                SupplyList.Cleanup();
                SupplyList = null;
            }
            this._saveCommand = null;
            base.Cleanup();
        }

        #endregion Public methods
    }
}
