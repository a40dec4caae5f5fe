/*
 * Backs a dialog where bottle or drum serial-number rows are entered for one gas supply or
 * discharge detail. RefreshAsync reads the navigation parameter, builds OdsGasSupplyDetail and
 * SupplyList, and loads serial numbers, conditions and, only when the gas type is editable, gas
 * types. When the part changes, VivDetailsChangeAsync or OnVivIdChange refills SupplyList from the
 * rows the parent passed in. A mapped spare arrives as a message keyed by this view model's ID.
 * Saving validates, copies the rows into the entity with totals, sends them to the parent keyed by
 * its ParentId, clears dirty flags and closes; RefreshAsync must run first because the other paths
 * read the state it sets.
 */
using Telerik.Windows.Controls.Input;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Add_Discharge_Waste
{
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Common;
    using EvraTo.DataServices.Shared.Enumerations.Document;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Module.ViewModel.Data;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.ModuleNavigation.Common;
    using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;


    public class AddUniqueIdentifierNavigationViewModel : BaseNavigationViewModel
    {
        #region "Private member(s)"

        /// <summary>
        /// Navigation parameter saved by RefreshAsync and null until then; MapSpare,
        /// VivDetailsChangeAsync and the save path later read its MenuItem, gas type and ParentId.
        /// </summary>
        private EnvironmentalManagementParameter _param;

        /// <summary>
        /// Rows handed over by the parent through SharedObject, or null if that object is not this
        /// list type; they are the source for refilling SupplyList whenever the part changes.
        /// </summary>
        private List<UniqueIdentifierSerialNumberDetailViewModel> _selectedList;

        /// <summary>
        /// Taken from the menu item's Identifier and passed to every service call and to the map
        /// spares navigation.
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// Running result of Validate; each check ANDs its outcome into it, so one failure keeps it
        /// false.
        /// </summary>
        private bool _isValidate = false;

        /// <summary>
        /// Equipment from the parameter, used only to prefill the component details when opening
        /// map spares.
        /// </summary>
        private Contracts.Custom.EnvironmentalManagement.EquipmentContainingODSDetailResponse _selectedEquipment;

        private Contracts.Custom.EnvironmentalManagement.CategoriesDetail _selectedGas;

        private List<Contracts.Custom.EnvironmentalManagement.CategoriesDetail> _gasTypeList;

        private List<string> _serialNumberList;

        private bool _isSubstanceNameVisible;

        private string _usedQtyLabel;

        /// <summary>
        /// True only when the parent supplied no gas type id and the dialog is not in view mode; it
        /// decides whether gas types are loaded and whether the user's gas choice survives a part
        /// change.
        /// </summary>
        private bool _isGasTypeEnable;

        private ODSGasSupplytoShipDetailViewModel _odsGasSupplyDetail;

        /// <summary>
        /// Serial-number rows edited in the dialog; each row has an IsDeleted flag, and Validate
        /// and save act on the rows where it is false.
        /// </summary>
        private UniqueIdentifierNumberCollectionViewModel _supplyList;

        private bool _isInEditMode;

        private bool _isViewMode;

        /// <summary>
        /// Condition lookups with the written-off entry removed; the save path resolves each row's
        /// ConditionId to a name through this list.
        /// </summary>
        private List<MaintenanceAttributeLookupViewModel> _conditionList;


        #endregion


        #region "Public propety member"
        public Contracts.Custom.EnvironmentalManagement.CategoriesDetail SelectedGas
        {
            get { return this._selectedGas; }
            // SelectedGasChanged runs on every assignment, even when Set sees no change, so
            // assigning clears SubstanceName and rewrites the gas fields on OdsGasSupplyDetail,
            // which must already exist.
            set
            {
                this.Set(() => this.SelectedGas, ref this._selectedGas, value);
                this.SelectedGasChanged();
            }
        }

        public List<Contracts.Custom.EnvironmentalManagement.CategoriesDetail> GasTypeList
        {
            get { return this._gasTypeList; }
            set { Set(() => GasTypeList, ref this._gasTypeList, value); }
        }

        public List<string> SerialNumberList
        {
            get { return this._serialNumberList; }
            set { Set(() => SerialNumberList, ref this._serialNumberList, value); }
        }
        public bool IsSubstanceNameVisible
        {
            get { return this._isSubstanceNameVisible; }
            set { Set(() => IsSubstanceNameVisible, ref this._isSubstanceNameVisible, value); }
        }

        public string UseQtyLabel
        {
            get { return this._usedQtyLabel; }
            set { Set(() => UseQtyLabel, ref this._usedQtyLabel, value); }
        }

        public bool IsGasTypeEnable
        {
            get { return this._isGasTypeEnable; }
            set { Set(() => IsGasTypeEnable, ref this._isGasTypeEnable, value); }
        }

        public ODSGasSupplytoShipDetailViewModel OdsGasSupplyDetail
        {
            get { return this._odsGasSupplyDetail; }
            set { Set(() => OdsGasSupplyDetail, ref this._odsGasSupplyDetail, value); }
        }

        public UniqueIdentifierNumberCollectionViewModel SupplyList
        {
            get { return this._supplyList; }
            set { Set(() => SupplyList, ref this._supplyList, value); }
        }

        public bool IsInEditMode
        {
            get { return this._isInEditMode; }
            set { Set(() => IsInEditMode, ref this._isInEditMode, value); }
        }

        public bool IsViewMode
        {
            get { return this._isViewMode; }
            set { Set(() => IsViewMode, ref this._isViewMode, value); }
        }

        /// <summary>
        /// Property to maintain the Condition List.
        /// </summary>
        public List<MaintenanceAttributeLookupViewModel> ConditionList
        {
            get { return this._conditionList; }
            set { Set(() => ConditionList, ref this._conditionList, value); }
        }

        #endregion

        #region "Command Event"

        private RelayCommand<ODSGasPartSerialNumberDetailViewModel> _openAttachmentsCommand;

        private RelayCommand _saveCloseCommand;

        private RelayCommand _mapSpareCommand;

        /// <summary>
        /// The 'OpenAttachmentsCommand' command
        /// </summary>
        public RelayCommand<ODSGasPartSerialNumberDetailViewModel> OpenAttachmentsCommand
        {
            get
            {
                // Created on first access; the can-execute side always returns true, so
                // attachments can be opened in view mode too, where CanUpdateAttachment makes them
                // read-only.
                return _openAttachmentsCommand
                    ?? (_openAttachmentsCommand = new RelayCommand<ODSGasPartSerialNumberDetailViewModel>(
                                          (parameter) => OpenAttachments(parameter), (parameter) => CanOpenAttachments(parameter)));
            }
        }

        /// <summary>
        /// The 'SaveCloseCommand' command
        /// </summary>
        public RelayCommand SaveCloseCommand
        {
            get
            {
                // Can-execute reads IsBusy and the detail's dirty flag, so RaiseCommandChanges has
                // to be called whenever either changes.
                return _saveCloseCommand
                    ?? (_saveCloseCommand = new RelayCommand(
                                          () => SaveODSGasSupplyDetailClose(), () => CanSaveODSDetail()));
            }
        }

        /// <summary>
        /// The 'MapSpareCommand' command, used to navigate map spares screen
        /// </summary>
        public RelayCommand MapSpareCommand
        {
            get
            {
                // Calls the parameterless MapSpare overload, which opens the map spares dialog;
                // the chosen part comes back through the message registered in the constructor.
                return _mapSpareCommand
                    ?? (_mapSpareCommand = new RelayCommand(
                                          () => MapSpare()));
            }
        }
        #endregion

        #region "Constructor"

        /// <summary>
        /// Initializes a new instance of the AddUniqueIdentifierNavigationViewModel class.
        /// </summary>
        public AddUniqueIdentifierNavigationViewModel()
            : base("Add Bottle/Drum No.", "Add Bottle/Drum No.", null)
        {
            // The token is this.ID, the same value MapSpare passes as ParentId, so only answers
            // meant for this dialog reach the MapSpare(partDetail) handler; Cleanup unregisters
            // with the same token and handler.
            Messenger.Default.Register<SearchSparePartResponseViewModel>(this, this.ID, MapSpare);

            // The error depends on OdsGasTypeId rather than SelectedGas itself; SelectedGasChanged
            // keeps the two in step. It reports only while the gas type is editable, so a gas
            // fixed by the parent never fails this rule.
            this.AddPropertyValidation(() => this.SelectedGas, () => this.IsGasTypeEnable && this.OdsGasSupplyDetail != null && string.IsNullOrWhiteSpace(this.OdsGasSupplyDetail.OdsGasTypeId) ? string.Format("{0} cannot be blank", "Gas Type") : string.Empty);
        }

        /// <summary>
        /// Empty because every piece of setup needs the navigation parameter, which first arrives
        /// in RefreshAsync.
        /// </summary>
        protected override void Initialise()
        {

        }

        /// <summary>
        /// Initialise for navigation refresh
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            // If the parameter is not an EnvironmentalManagementParameter or has no MenuItem,
            // nothing below runs and the view model keeps no list or detail.
            this._param = (parameter as EnvironmentalManagementParameter);

            if (this._param != null && this._param.MenuItem != null)
            {
                this.IsViewMode = this._param.IsViewMode;

                this._vesselId = this._param.MenuItem.Identifier;

                this.IsInEditMode = this._param.IsEditMode;


                // A label from the parameter wins; otherwise IsPartAddedMode picks one, e.g. an
                // empty UseQtyLabel with IsPartAddedMode true gives "RECHARGE\nQTY (KG)".
                this.UseQtyLabel = !string.IsNullOrWhiteSpace(this._param.UseQtyLabel) ? this._param.UseQtyLabel :
                                                 this._param.IsPartAddedMode ? "RECHARGE\nQTY (KG)" : "RECOVERED\nQTY (KG)";

                this._selectedList = this._param.SharedObject != null ? this._param.SharedObject as List<UniqueIdentifierSerialNumberDetailViewModel> : null;

                // RaiseCommandChanges is handed to the collection so changes made inside the rows
                // can refresh the Save command's state.
                this.SupplyList = new UniqueIdentifierNumberCollectionViewModel(this.NavigationContext, this._vesselId, null, this.RaiseCommandChanges);

                this.SupplyList.IsPartAdded = this._param.IsPartAddedMode;

                // Discharge mode comes from the label text, not from a separate flag, as
                // SetDischargeEvent shows.
                this.SupplyList.IsDischargeMode = this.SetDischargeEvent();

                this._selectedEquipment = this._param.SelectedEquipment as Contracts.Custom.EnvironmentalManagement.EquipmentContainingODSDetailResponse;

                this.OdsGasSupplyDetail = new ODSGasSupplytoShipDetailViewModel(this.NavigationContext, false)
                {
                    OdsGasType = this._param.GasType,
                    OdsGasTypeId = this._param.GasTypeId
                };
                // An editable gas type needs a blank GasTypeId from the parent and no view mode;
                // e.g. GasTypeId "abc" keeps the parent's gas locked whatever the mode.
                this.IsGasTypeEnable = string.IsNullOrWhiteSpace(this._param.GasTypeId) && !this.IsViewMode;
                // Hooked up before any loading so a part change is handled from the start.
                this.OdsGasSupplyDetail.VivIdChange = this.OnVivIdChange;

                // Any earlier token is released and a new one created; all three loads share it,
                // and VivDetailsChangeAsync later reads it through GetCurrentCancellationToken.
                this.ReleaseCurrentCancelationToken();
                var token = this.CreateCurrentCancelationToken();
                // Serial numbers load first; the gas types and conditions then load together when
                // the gas type is editable, otherwise only conditions.
                await this.GetSerialNumberList(token);

                if (this.IsGasTypeEnable)
                {
                    await Task.WhenAll(this.GetGasTypeList(token), this.GetConditionList(token));
                }
                else
                {
                    await this.GetConditionList(token);
                }

                // Runs only after every load has finished; the PropertyChanged handler is attached
                // last, so the assignments made during setup do not reach it.
                this.OdsGasSupplyDetail.SetStartMarkDirty();
                this.OdsGasSupplyDetail.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OdsGasSupplyDetail_PropertyChanged);
            }
        }

        /// <summary>
        /// Determines whether the dialog is in discharge mode
        /// </summary>
        /// <returns></returns>
        private bool SetDischargeEvent()
        {
            // Case-insensitive substring test, e.g. "Discharged QTY" gives true; a null or blank
            // label gives false.
            return this._param != null && !string.IsNullOrWhiteSpace(this._param.UseQtyLabel)
                                                && this._param.UseQtyLabel.ToLower().Contains("discharge");
        }
        /// <summary>
        /// get serial number list
        /// </summary>
        private async Task GetSerialNumberList(CancellationToken token)
        {
            // Busy count is raised here and lowered in finally; a cancelled call leaves
            // SerialNumberList unchanged, and any other exception still lowers the count before it
            // propagates.
            this.AddIsBusy();

            try
            {
                this.SerialNumberList = await this.VMService.DataService.VesselEnvManService.GetUniqueSerialNumberSearch(this._vesselId, token);
            }
            catch (OperationCanceledException) { }
            finally { this.RemoveIsBusy(); }

        }

        /// <summary>
        /// get gas type
        /// </summary>
        /// <returns></returns>
        private async Task GetGasTypeList(CancellationToken token)
        {
            this.AddIsBusy();


            try
            {
                // Asks for entries of the Category type whose first parameter is the GAS_TYPE key.
                var request = new Contracts.Custom.EnvironmentalManagement.EnvironmentCategoryRequest()
                {
                    CategoriesTypeEnum = new List<EnvironmentCategoriesType>() { EnvironmentCategoriesType.Category },
                    Parameter1List = new List<string>() { EnumsHelper.GetKeyValue(EnvironmentCategoryParameter1.GAS_TYPE) }
                };

                this.GasTypeList = await this.VMService.DataService.VesselServiceCoreAPI.GetEnvironmentalCategories(request, token);

            }
            catch (OperationCanceledException) { }
            finally { this.RemoveIsBusy(); }

            // Runs even after a cancelled load; it picks the gas only when none is chosen yet and
            // the detail already holds a gas id.
            if (this.SelectedGas == null && !string.IsNullOrWhiteSpace(this.OdsGasSupplyDetail.OdsGasTypeId))
            {
                // Selects the entry whose EncId equals the detail's gas id, or null when the list
                // is missing or has no match.
                this.SelectedGas =
                    this.GasTypeList != null && this.GasTypeList.FirstOrDefault(x => x.EncId == this.OdsGasSupplyDetail.OdsGasTypeId) != null ?
                    this.GasTypeList.FirstOrDefault(x => x.EncId == this.OdsGasSupplyDetail.OdsGasTypeId) : null;
            }
        }

        /// <summary>
        /// A non-blank VivId starts VivDetailsChangeAsync, whose task is not awaited, so the detail
        /// and rows update after this method returns.
        /// </summary>
        private void OnVivIdChange()
        {
            if (!string.IsNullOrWhiteSpace(this.OdsGasSupplyDetail.VivId))
            {
                var task = this.VivDetailsChangeAsync();
            }
            else
            {
                // With a blank VivId no row can match on VivId, because a match needs a non-blank
                // row VivId equal to it; only rows sharing the current PartName are restored
                // below.
                this.SupplyList.RecordId = this.OdsGasSupplyDetail.VivId;

                // Dirty flags of the rows and of the collection are cleared before the rows are
                // removed.
                if (this.SupplyList != null && this.SupplyList.Any())
                {
                    this.SupplyList.ToList().ForEach(x => x.ClearIsDirty());
                    this.SupplyList.ClearIsDirty();
                    this.SupplyList.Clear();
                }

                // A row from the parent matches when its non-blank VivId equals the detail's VivId
                // or its non-blank PartName equals the detail's PartName; the same test then picks
                // the rows to add.
                if (this._selectedList != null && this._selectedList.Any(x => (!string.IsNullOrWhiteSpace(x.VivId) && this.OdsGasSupplyDetail.VivId == x.VivId) ||
                                                                              (!string.IsNullOrWhiteSpace(x.PartName) && this.OdsGasSupplyDetail.PartName == x.PartName)))
                {
                    this.SupplyList.AddRange(this._selectedList.Where(x => (!string.IsNullOrWhiteSpace(x.VivId) && this.OdsGasSupplyDetail.VivId == x.VivId) ||
                                                                            (!string.IsNullOrWhiteSpace(x.PartName) && this.OdsGasSupplyDetail.PartName == x.PartName)));
                }
            }
        }

        /// <summary>
        /// Fetches the supplied part item for this vessel and the detail's VivId, copies its fields
        /// into the detail, then refills SupplyList from the parent's rows the same way
        /// OnVivIdChange does.
        /// </summary>
        private async Task VivDetailsChangeAsync()
        {
            this.AddIsBusy();

            Contracts.Custom.EnvironmentalManagement.ODSGasSupplytoShipDetail detail = null;
            var request = new Contracts.Custom.EnvironmentalManagement.ODSSupplyPartItemRequest()
            {
                VesselId = this._vesselId,
                VivId = this.OdsGasSupplyDetail.VivId
            };

            try
            {
                // A cancelled request leaves detail null, so the detail and rows stay as they
                // were.
                detail = await this.VMService.DataService.VesselEnvManService.GetSuppliedPartItemDetail(request, this.GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally { this.RemoveIsBusy(); }

            if (detail != null)
            {
                this.OdsGasSupplyDetail.PartName = detail.PartName;
                this.OdsGasSupplyDetail.DrawingPosition = detail.DrawingPosition;
                this.OdsGasSupplyDetail.MakerReferenceNumber = detail.MakerReferenceNumber;
                this.OdsGasSupplyDetail.QuantityReceived = detail.QuantityReceived;
                this.SupplyList.RecordId = this.OdsGasSupplyDetail.VivId;
                // With an editable gas type the user's current gas is kept; otherwise the parent's
                // gas type is put back.
                this.OdsGasSupplyDetail.OdsGasType = this.IsGasTypeEnable ? this.OdsGasSupplyDetail.OdsGasType : this._param.GasType;
                this.OdsGasSupplyDetail.OdsGasTypeId = this.IsGasTypeEnable ? this.OdsGasSupplyDetail.OdsGasTypeId : this._param.GasTypeId;

                // SubstanceName is set after SelectedGas because the SelectedGas setter clears
                // SubstanceName through SelectedGasChanged; in the reverse order the loaded name
                // would be lost.
                if (!string.IsNullOrWhiteSpace(detail.OdsGasTypeId) && this.IsGasTypeEnable)
                {
                    this.SelectedGas = this.GasTypeList.FirstOrDefault(x => x.EncId == detail.OdsGasTypeId);
                    this.OdsGasSupplyDetail.SubstanceName = detail.SubstanceName;
                }
                else if (this.IsGasTypeEnable)
                {
                    // Editable, but the loaded part has no gas id: the selection is cleared, and
                    // through the setter the detail's gas fields too.
                    this.SelectedGas = null;
                }

                if (this.SupplyList != null && this.SupplyList.Any())
                {
                    this.SupplyList.ToList().ForEach(x => x.ClearIsDirty());
                    this.SupplyList.ClearIsDirty();
                    this.SupplyList.Clear();
                }

                // Matching now uses the VivId and PartName just loaded, so the rows restored
                // belong to the new part.
                if (this._selectedList != null && this._selectedList.Any(x => (!string.IsNullOrWhiteSpace(x.VivId) && this.OdsGasSupplyDetail.VivId == x.VivId) ||
                                                                              (!string.IsNullOrWhiteSpace(x.PartName) && this.OdsGasSupplyDetail.PartName == x.PartName)))
                {
                    this.SupplyList.AddRange(this._selectedList.Where(x => (!string.IsNullOrWhiteSpace(x.VivId) && this.OdsGasSupplyDetail.VivId == x.VivId) ||
                                                                            (!string.IsNullOrWhiteSpace(x.PartName) && this.OdsGasSupplyDetail.PartName == x.PartName)));
                }
            }
        }

        /// <summary>
        /// Shows the substance name field only for a gas flagged IsOther; SubstanceName is reset on
        /// every change, and the gas id and description are copied from EncId and EncDescription,
        /// or cleared when no gas is chosen.
        /// </summary>
        private void SelectedGasChanged()
        {
            this.IsSubstanceNameVisible = this.SelectedGas != null ? this.SelectedGas.IsOther : false;
            this.OdsGasSupplyDetail.SubstanceName = null;

            if (this.SelectedGas != null)
            {
                this.OdsGasSupplyDetail.OdsGasTypeId = this.SelectedGas.EncId;
                this.OdsGasSupplyDetail.OdsGasType = this.SelectedGas.EncDescription;
            }
            else
            {
                this.OdsGasSupplyDetail.OdsGasTypeId = null;
                this.OdsGasSupplyDetail.OdsGasType = null;
            }
        }

        /// <summary>
        /// Reads _param.MenuItem, which exists only after RefreshAsync got a valid parameter;
        /// ComponentDetails stays null when no equipment was passed in.
        /// </summary>
        private void MapSpare()
        {
            Contracts.Custom.PlannedMaintenance.ComponentSearchResponse componentDetail = null;
            if (this._selectedEquipment != null)
            {
                componentDetail = new Contracts.Custom.PlannedMaintenance.ComponentSearchResponse()
                {
                    ComponentId = this._selectedEquipment.ComponentId,
                    ComponentName = this._selectedEquipment.ComponentName,
                    MakerName = this._selectedEquipment.Maker,
                    Model = this._selectedEquipment.Model,
                    ComponentPosition = this._selectedEquipment.Position
                };
            }

            var parameter = new OrderLineParameters(this.NavigationContext)
            {
                VesselId = this._vesselId,
                VesselName = this._param.MenuItem.DisplayText,
                ParentId = this.ID,
                IsFinalSave = true,
                ComponentDetails = componentDetail
            };

            this.VMService.ModuleNavigationService.Common.NavigateMapSparesDailogue(this.NavigationContext, parameter);
        }
        /// <summary>
        /// The Save command exists only after its first access, hence the null check; row changes,
        /// busy changes and detail property changes all lead here.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (this._saveCloseCommand != null)
            {
                this._saveCloseCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary> Task representing the asynchronous operation to get condition list.</summary>
        private async Task GetConditionList(CancellationToken cancelToken)
        {
            // Lookups of the Condition code are wrapped as view models; a cancelled or empty
            // result leaves ConditionList as it was, which is null on the first load.
            this.AddIsBusy();

            List<Contracts.Custom.PlannedMaintenance.MaintenanceAttributeLookup> conditionData = null;
            try
            {
                conditionData = await this.VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(new List<MaintenanceAttributeLookupCode> { MaintenanceAttributeLookupCode.Condition }, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally { this.RemoveIsBusy(); }
            if (conditionData != null && conditionData.Any())
            {
                ConditionList = conditionData.Select(x => new MaintenanceAttributeLookupViewModel(x, this.NavigationContext)).ToList();
                var writtenOffCondition = ConditionList.Where(x => x.AttributeId == EnumsHelper.GetKeyValue(InventoryLocationConditionType.WrittenOff));
                if (writtenOffCondition != null && writtenOffCondition.Any())
                {
                    // Only the first entry with the written-off id is removed.
                    ConditionList.Remove(writtenOffCondition.FirstOrDefault());
                }
            }
        }

        /// <summary>
        /// Determine whether the view model can be closed or not.
        /// </summary>
        /// <returns>The return value will be 'true' if the view model can be closed; otherwise 'false'</returns>
        public override bool CanClose()
        {
            // Closing is blocked while either this view model or the detail is busy, or when no
            // detail was built.
            return !this.IsBusy && OdsGasSupplyDetail != null && !OdsGasSupplyDetail.IsBusy;
        }

        protected override void OnIsBusyChanged()
        {
            base.OnIsBusyChanged();
            // CanSaveODSDetail reads IsBusy, so every busy change must refresh the Save command.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Attachments can always be opened.
        /// </summary>
        /// <returns></returns>
        private bool CanOpenAttachments(ODSGasPartSerialNumberDetailViewModel detail)
        {
            return true;
        }

        /// <summary>
        /// Open the navigation Attachments for the selected ODSPartSerialNumber
        /// </summary>
        private void OpenAttachments(ODSGasPartSerialNumberDetailViewModel detail)
        {
            // SourceId is passed only when the row already has document items, otherwise null; the
            // attachment parameters always get the row's SsnId. The row must not be null.
            var param = new Dictionary<string, object>
            {
                ["ParentId"] = this.ID,
                ["SourceId"] = (detail.DocumentItems != null && detail.DocumentItems.Any() ? detail.SsnId : null),
                ["AttachmentParameters"] = GetAttachmentParameters(detail.SsnId),
                ["Attachments"] = detail.DocumentItems
            };
            this.VMService.ModuleNavigationService.Common.NavigateViewAttachmentsDialog(this.NavigationContext, param);
        }

        /// <summary>
        /// Returns a parameter object for attachment module
        /// </summary>
        private AttachmentParameters GetAttachmentParameters(string SsnId)
        {
            // IsFinalSave is false and all three edit hooks point to CanUpdateAttachment, so
            // attachments can be changed only outside view mode.
            return new AttachmentParameters
            {   //GLAS00000151=Supply_SerialNo_Attachment_Attribute – Serial number attachments
                IsFinalSave = false,
                DocumentSubModule = SubModule.PartsInventory,
                Category = DocumentCategory.PartAttachment,
                SourceId = SsnId,
                IsLinkButtonVisible = false,
                CanAddFunc = CanUpdateAttachment,
                CanEditFunc = CanUpdateAttachment,
                CanDeleteFunc = CanUpdateAttachment,
                EtxId = "GLAS00000151"
            };
        }

        /// <summary>
        /// Check whether attachments can be added, edited or deleted.
        /// </summary>
        /// <returns></returns>
        private bool CanUpdateAttachment(object arg)
        {
            return !this.IsViewMode;
        }

        /// <summary>
        /// To Map Spare Details on ODSGasSupply Detail
        /// </summary>
        private void MapSpare(SearchSparePartResponseViewModel partDetail)
        {
            // Handles the map spares reply; it needs an existing detail Entity and a non-null
            // part, and also resets the gas type to the parent's values.
            if (this.OdsGasSupplyDetail != null && this.OdsGasSupplyDetail.Entity != null && partDetail != null)
            {
                this.OdsGasSupplyDetail.VivId = partDetail.VivId;
                this.OdsGasSupplyDetail.PartName = partDetail.VesselInventoryName;
                this.OdsGasSupplyDetail.MakerReferenceNumber = partDetail.MakerReferenceNumber;
                this.OdsGasSupplyDetail.DrawingPosition = partDetail.DrawingPosition;
                this.OdsGasSupplyDetail.SparePartDetail = partDetail.Entity;
                this.OdsGasSupplyDetail.OdsGasType = this._param.GasType;
                this.OdsGasSupplyDetail.OdsGasTypeId = this._param.GasTypeId;
            }
        }

        private bool CanSaveODSDetail()
        {
            // Reads only the detail's IsDirty; SupplyList changes reach the command only through
            // RaiseCommandChanges.
            return !this.IsBusy && this.OdsGasSupplyDetail != null && this.OdsGasSupplyDetail.IsDirty;
        }

        /// <summary>
        /// Every check runs even after one fails, so all alerts and row errors appear at once; the
        /// result is the AND of base validation, at least one non-deleted row, no duplicate
        /// serials, every row's Validate and the detail's Validate.
        /// </summary>
        public override bool Validate()
        {
            this._isValidate = base.Validate();

            if (this.SupplyList == null || !this.SupplyList.Any(x => !x.IsDeleted))
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Error, "At lease one serial number detail is required.");
                this._isValidate = false;
            }

            // Each non-deleted row is counted against all non-deleted rows, e.g. serials
            // "A","B","A" fail, while a deleted "A" would not count; two rows with null serials
            // also count as duplicates.
            if (this.SupplyList != null && this.SupplyList.Where(z => !z.IsDeleted).Any(x =>
                             this.SupplyList.Where(a => !a.IsDeleted).Count(y => y.SerialNumber == x.SerialNumber) > 1))
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("Details list have duplicate serial numbered records.", this.OdsGasSupplyDetail.QuantityReceived));
                this._isValidate = false;
            }

            if (this.SupplyList != null && this.SupplyList.Any(z => !z.IsDeleted))
            {
                this.SupplyList.Where(z => !z.IsDeleted).ToList().ForEach(x =>
                {
                    x.IsSelected = true;
                    // The row's Validate comes first in the expression, so it runs and shows its
                    // errors even when validation has already failed.
                    this._isValidate = x.Validate() && this._isValidate;
                });
            }

            // The detail's Validate is likewise called before the running result is read; a null
            // detail makes the whole result false.
            this._isValidate = this.OdsGasSupplyDetail != null && this.OdsGasSupplyDetail.Validate() && this._isValidate;

            return this._isValidate;
        }
        /// <summary>
        /// Method to Save ODSSupply Detail
        /// </summary>
        private void SaveODSGasSupplyDetail()
        {
            // A true result from this class's Validate means a detail exists and SupplyList holds
            // at least one non-deleted row.
            if (Validate())
            {
                if (this.OdsGasSupplyDetail != null && this.SupplyList != null && this.SupplyList.Any())
                {
                    this.OdsGasSupplyDetail.SerialNumberListForDocuments = new List<ODSGasPartSerialNumberDetailViewModel>();
                    // Kept rows are those with an SsnId or not deleted: a deleted row with an
                    // SsnId goes out with IsDeleted set, and a deleted row without one is dropped.
                    this.OdsGasSupplyDetail.Entity.PartSerialNumberDetail = this.SupplyList.Where(y => !string.IsNullOrWhiteSpace(y.SsnId) || !y.IsDeleted).Select(x => new Contracts.Custom.EnvironmentalManagement.ODSGasPartSerialNumberDetail
                    {
                        AttachmentCount = x.AttachmentCount,
                        Condition = !string.IsNullOrWhiteSpace(x.ConditionId) && this.ConditionList != null && this.ConditionList.Any(con => con.AttributeId == x.ConditionId) ? this.ConditionList.FirstOrDefault(con => con.AttributeId == x.ConditionId).AttributeName : null,
                        ConditionId = x.ConditionId,
                        IsCertificateReceived = x.IsCerticicateReceived,
                        IsDeleted = x.IsDeleted,
                        IsRented = x.IsRented,
                        Location = x.Location,
                        LocationId = x.LocationId,
                        Mass = x.FinalROB,
                        SerialNumber = x.SerialNumber,
                        SnhId = x.SnhId,
                        SsnId = x.SsnId,
                        VesselId = x.VesselId,
                        VivId = x.VivId
                    }).ToList();

                    if (this.OdsGasSupplyDetail.Entity.PartSerialNumberDetail != null)
                    {
                        this.OdsGasSupplyDetail.Entity.PartSerialNumberDetail.ForEach(x =>
                        {
                            // Every outgoing row gets the OTHERS source and the Received status,
                            // deleted ones included.
                            x.MlaIdUISource = EnumsHelper.GetKeyValue(SpareSerailNoUISource.OTHERS);
                            x.MlaIdStatus = EnumsHelper.GetKeyValue(SpareSerialNoStatus.Received);

                            if (!x.IsDeleted)
                            {
                                // For each non-deleted row a view model is built and given the
                                // documents of the first SupplyList row with the same serial
                                // number, so attachments travel with the detail.
                                var serial = new ODSGasPartSerialNumberDetailViewModel(x, this.NavigationContext, false);
                                if (this.SupplyList.Any(y => (!string.IsNullOrWhiteSpace(y.SsnId) || !y.IsDeleted) && y.SerialNumber == x.SerialNumber))
                                {
                                    serial.DocumentItems = this.SupplyList.FirstOrDefault(y => (!string.IsNullOrWhiteSpace(y.SsnId) || !y.IsDeleted) && y.SerialNumber == x.SerialNumber).DocumentItems;
                                    this.OdsGasSupplyDetail.SerialNumberListForDocuments.Add(serial);
                                }
                            }
                        });

                    }

                    // Totals cover non-deleted rows only and count a null FinalROB as 0, e.g.
                    // masses 10, null and 5.5 give a count of 3 and a total of 15.5.
                    this.OdsGasSupplyDetail.Entity.TotalBottleDrumCount = this.SupplyList.Count(y => !y.IsDeleted);
                    this.OdsGasSupplyDetail.Entity.TotalMass = this.SupplyList.Where(y => !y.IsDeleted).Sum(x => x.Entity.FinalROB != null ? x.Entity.FinalROB : 0);

                    // Every row, deleted ones too, gets a link to the detail plus its VivId,
                    // PartName and resolved condition name.
                    this.SupplyList.ToList().ForEach(x =>
                    {
                        x.SupplyDetail = this.OdsGasSupplyDetail;
                        x.VivId = this.OdsGasSupplyDetail.VivId;
                        x.PartName = this.OdsGasSupplyDetail.PartName;
                        x.Condition = !string.IsNullOrWhiteSpace(x.ConditionId) && this.ConditionList != null && this.ConditionList.Any(con => con.AttributeId == x.ConditionId) ? this.ConditionList.FirstOrDefault(con => con.AttributeId == x.ConditionId).AttributeName : null;
                    });
                }

                // Sent with the filter used for the entity rows and the parent's id as token;
                // dirty flags are cleared before CloseAfterSave runs.
                Messenger.Default.Send(this.SupplyList.Where(y => !string.IsNullOrWhiteSpace(y.SsnId) || !y.IsDeleted).ToList(), this._param.ParentId);
                ClearAllIsDirty();
                this.CloseAfterSave();
            }
        }

        /// <summary>
        /// Method to Save ODSSupply Detail And Close
        /// </summary>
        private void SaveODSGasSupplyDetailClose()
        {
            // Calls straight through; closing happens inside SaveODSGasSupplyDetail and only when
            // validation passes.
            SaveODSGasSupplyDetail();
        }

        /// <summary>
        /// Clears the detail, the collection, each row and each row's document items with their
        /// entries, and finally this view model itself.
        /// </summary>
        private void ClearAllIsDirty()
        {
            if (this.OdsGasSupplyDetail != null)
            {
                this.OdsGasSupplyDetail.ClearIsDirty();
            }

            if (this.SupplyList != null)
            {
                this.SupplyList.ClearIsDirty();

                if (this.SupplyList != null && this.SupplyList.Any())
                {
                    this.SupplyList.ToList().ForEach(item =>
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

            this.ClearIsDirty();
        }

        #endregion

        #region Event Helpers

        private void OdsGasSupplyDetail_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            // Any detail property change can alter IsDirty, so the Save command's state is
            // refreshed.
            RaiseCommandChanges();
        }

        #endregion

        #region cleanup

        /// <summary>
        /// Cleanup method.
        /// </summary>
        public override void Cleanup()
        {
            // Uses the same token and handler as the constructor's registration, so replies for
            // this ID stop arriving.
            Messenger.Default.Unregister<SearchSparePartResponseViewModel>(this, this.ID, MapSpare);

            if (this.SelectedGas != null)
            {
                // Goes through the setter, so SelectedGasChanged also clears the gas fields and
                // SubstanceName on the detail.
                this.SelectedGas = null;
            }

            if (this._selectedEquipment != null)
            {
                this._selectedEquipment = null;
            }

            // The command is dropped, so a later access to SaveCloseCommand would build a new one.
            this._saveCloseCommand = null;
            
            base.Cleanup();
        }
        #endregion
    }
}
