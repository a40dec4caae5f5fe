/*
 * Drives the screen for adding, editing, viewing or copying one loading and ballasting discharge
 * event record, together with its tank quantities, additional details and attachments.
 * RefreshAsync reads an EnvironmentalManagementParameter, applies the flags carried as JSON in
 * Param1, and then either loads an existing record through FetchDataAsync or builds a blank one,
 * starting the lookup, tank and detail loads in parallel. Several fields are shared across these
 * async steps: the flags _isinitialised and _isEntityCreated, the current cancellation token, and
 * the LoadingAndBallastingDetail instance. Saving runs from ExecuteSave through Validate, one or
 * two confirmation prompts, and SaveAsync. After a successful save, the SaveExecuted handler
 * uploads attachments, sends change messages and closes the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.DataServiceContracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.Events;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Contracts.Common;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.DataServices.Shared.Constant;
using Telerik.Windows.Controls.TreeListView;
using EvraTo.Framework.Common.Messaging;
using Telerik.Windows.Data;
using System.Windows.Controls;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Add_Discharge_Waste.ORBPartBTemplates
{
    public class LoadingAndBallastingDetailViewModel : BaseNavigationViewModel
    {
        #region
        /// <summary>
        /// Event type chosen by the caller, taken from _param.SharedObject only when it has this
        /// type. Its TankTypeList picks the navigation labels and the tank types requested, and
        /// SaveAsync copies its DischargeEventId into the record.
        /// </summary>
        private EnvironmentLogbookDischargeEventViewModel _selectedEventTypeDetails;

        /// <summary>
        /// Set to true by RefreshAsync only when an existing record is opened. While it is true,
        /// the next rebuild of the item-code list keeps the stored selection instead of clearing
        /// it. UpdateListTransferMethodByBooleanAsync resets it to false after its first successful
        /// load.
        /// </summary>
        private bool _isinitialised;
        private EnvironmentalManagementParameter _param;
        private string _vesselId;
        /// <summary>
        /// Becomes true at the end of FetchDataAsync, or after the first item-code load for a new
        /// record. Until then the SelectedTransferMethod setter does not write into OilRecordModel,
        /// and SaveAsync may take its attachment-only branch.
        /// </summary>
        private bool _isEntityCreated;
        /// <summary>
        /// Result of the most recent Validate call. RefreshValidate re-checks the detail only while
        /// this is true.
        /// </summary>
        private bool _isValidate;
        /// <summary>
        /// Lookup code read from the "DropDownLookup" key of Param1. When it is blank,
        /// GetEnvironmentalManagerAttributeListing makes no request and DropDownAttributeList stays
        /// unset.
        /// </summary>
        private string _dropDownLookupCode;

        /// <summary>
        /// Non-null when the selected item code requires at least one attachment. ExecuteSave then
        /// asks for confirmation before saving with no live attachment.
        /// </summary>
        private Lookup _attachmentMandatoryObject;
        public Lookup AttachmentMandatoryObject
        {
            get
            {
                return _attachmentMandatoryObject;
            }
            set
            {
                Set(() => AttachmentMandatoryObject, ref _attachmentMandatoryObject, value);
            }
        }

        /// <summary>
        /// Label of the cargo-tab link. RefreshAsync sets it to null when the event's tank types
        /// include no Dry type.
        /// </summary>
        private string _navigateVesselDetailsContent;
        public string NavigateVesselDetailsContent
        {
            get
            {
                return _navigateVesselDetailsContent;
            }
            set
            {
                Set(() => NavigateVesselDetailsContent, ref _navigateVesselDetailsContent, value);
            }
        }

        /// <summary>
        /// Label of the dimensions and capacities link. RefreshAsync sets it to null when Dry is
        /// the event's only tank type.
        /// </summary>
        private string _navigateDimensionCapacityContent;
        public string NavigateDimensionCapacityContent
        {
            get
            {
                return _navigateDimensionCapacityContent;
            }
            set
            {
                Set(() => NavigateDimensionCapacityContent, ref _navigateDimensionCapacityContent, value);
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

        private VesselVoyageResponseViewModel _voyageDetails;
        public VesselVoyageResponseViewModel VoyageDetails
        {
            get
            {
                return _voyageDetails;
            }
            set
            {
                Set(() => VoyageDetails, ref _voyageDetails, value);
            }
        }

        /// <summary>
        /// The record being edited. It is replaced either by
        /// GetLoadingAndBallastingTemplateDetailsAsync or by CreateNewLoadingAndBallastingDetail,
        /// and the handlers attached to it and to its two sub-models are detached in Cleanup.
        /// </summary>
        private LoadingAndBallastingDetailResponseViewModel _loadingAndBallastingDetail;
        public LoadingAndBallastingDetailResponseViewModel LoadingAndBallastingDetail
        {
            get
            {
                return _loadingAndBallastingDetail;
            }
            set
            {
                Set(() => LoadingAndBallastingDetail, ref _loadingAndBallastingDetail, value);
            }
        }

        /// <summary>
        /// Location suggestions. GetLocationListAsync replaces this list only when the service
        /// returns at least one entry.
        /// </summary>
        private List<string> _previousLocationList;
        public List<string> PreviousLocationList
        {
            get
            {
                return _previousLocationList;
            }
            set
            {
                Set(() => PreviousLocationList, ref _previousLocationList, value);
            }
        }

        /// <summary>
        /// Waste type options for the current discharge type and method. Initialise starts it empty
        /// and GetOilWasteTypeAsync reloads it.
        /// </summary>
        private List<Lookup> _wasteTypeList;
        public List<Lookup> WasteTypeList
        {
            get
            {
                return _wasteTypeList;
            }
            set
            {
                Set(() => WasteTypeList, ref _wasteTypeList, value);
            }
        }

        /// <summary>
        /// Item-code options for the chosen waste type. UpdateListTransferMethodByBooleanAsync
        /// rebuilds the whole collection and filters it by the at-port and at-sea flags.
        /// </summary>
        private SpecialisedObservableCollection<OilItemsViewModel> _transferMethodByBoolean;
        public SpecialisedObservableCollection<OilItemsViewModel> TransferMethodByBoolean
        {
            get
            {
                return _transferMethodByBoolean;
            }
            set
            {
                Set(() => TransferMethodByBoolean, ref _transferMethodByBoolean, value);
            }
        }

        /// <summary>
        /// The chosen item code. A property validation requires it to be set, and its EnoId also
        /// decides whether an attachment is mandatory.
        /// </summary>
        private OilItemsViewModel _selectedTransferMethod;
        public OilItemsViewModel SelectedTransferMethod
        {
            get
            {
                return _selectedTransferMethod;
            }
            set
            {
                // The block below runs only when Set reports a changed value. Before
                // _isEntityCreated is true, restoring a stored selection leaves OilRecordModel
                // untouched; SaveAsync copies the same two values again before saving.
                if (Set(() => SelectedTransferMethod, ref _selectedTransferMethod, value))
                {
                    if (SelectedTransferMethod != null
                        && LoadingAndBallastingDetail != null
                        && LoadingAndBallastingDetail.OilRecordModel != null
                        && _isEntityCreated)
                    {
                        LoadingAndBallastingDetail.OilRecordModel.WasteTypeSubItemId = SelectedTransferMethod.EnoId;
                        LoadingAndBallastingDetail.OilRecordModel.WasteTypeSubItemOptionType = SelectedTransferMethod.EalIdOptionType;
                    }

                    // This task is not awaited and runs on every change, including a change to
                    // null. In that case the enoId is blank, so GetAttributesByItemCodeIdAsync
                    // makes no call and sets AttachmentMandatoryObject to null.
                    var test = GetAttributesByItemCodeIdAsync(SelectedTransferMethod?.EnoId, GetCurrentCancellationToken());
                }
            }
        }

        /// <summary>
        /// Tank rows with initial, loading and final quantities. Initialise creates the collection,
        /// and GetTankDetailsAsync empties and refills it without a null check, so Initialise must
        /// run first.
        /// </summary>
        private SpecialisedObservableCollection<WasteTankDetailsResponseViewModel> _tankDetailList;
        public SpecialisedObservableCollection<WasteTankDetailsResponseViewModel> TankDetailsList
        {
            get
            {
                return _tankDetailList;
            }
            set
            {
                Set(() => TankDetailsList, ref _tankDetailList, value);
            }
        }

        /// <summary>
        /// Extra event-specific questions, sorted by EamSortNo. They are validated only while
        /// IsAdditionalDetailVisible is true, and SaveAsync copies their entities into the record.
        /// </summary>
        private SpecialisedObservableCollection<EnvironmentAdditionalDetailEventMappingResponseViewModel> _additionalDetalControlList;
        public SpecialisedObservableCollection<EnvironmentAdditionalDetailEventMappingResponseViewModel> AdditionalDetalControlList
        {
            get
            {
                return _additionalDetalControlList;
            }
            set
            {
                Set(() => AdditionalDetalControlList, ref _additionalDetalControlList, value);
            }
        }

        /// <summary>
        /// Attachment collection. InitialiseFileAttachments creates it once, and SaveAsync and
        /// UploadAttachmentsAsync upload it.
        /// </summary>
        private DocumentDetailCollectionViewModel _items;
        public DocumentDetailCollectionViewModel Items
        {
            get
            {
                return _items;
            }
            set
            {
                Set(() => Items, ref _items, value);
            }
        }

        /// <summary>
        /// Fixed to "N" and "S" by InitialiseLatitudeLongitudeTransferMethodLookups. Stored
        /// directions are trimmed on load so they match these entries.
        /// </summary>
        private List<string> _latitudeDirectionList;
        public List<string> LatitudeDirectionList
        {
            get
            {
                return _latitudeDirectionList;
            }
            set
            {
                Set(() => LatitudeDirectionList, ref _latitudeDirectionList, value);
            }
        }

        private List<string> _longitudeDirectionList;

        public List<string> LongitudeDirectionList
        {
            get
            {
                return _longitudeDirectionList;
            }
            set
            {
                Set(() => LongitudeDirectionList, ref _longitudeDirectionList, value);
            }
        }

        /// <summary>
        /// Lock date of the approved logbook returned by GetElectronicLogbookLockDateAsync. It is
        /// copied into WasteDischargeDetailModel.MaxValidDate together with ValidEvent "Cut Off".
        /// </summary>
        private DateTime? _electronicLockDate;
        public DateTime? ElectronicLockDate
        {
            get { return _electronicLockDate; }
            set { Set(() => ElectronicLockDate, ref _electronicLockDate, value); }
        }

        /// <summary>
        /// Message that names the approved logbook and the lock date as a long date string. It is
        /// set only when a lock date is returned.
        /// </summary>
        private string _cutOffDateMessage;
        public string CutOffDateMessage
        {
            get { return _cutOffDateMessage; }
            set { Set(() => CutOffDateMessage, ref _cutOffDateMessage, value); }
        }
        /// <summary>
        /// Header of the tank quantity column. RefreshAsync derives it from the sign of
        /// QuantityCalculation, and the "TankListQuantityHeader" key of Param1 can override it.
        /// </summary>
        private string _loadingUnloadingLabel;
        public string LoadingUnloadingLabel
        {
            get
            {
                return _loadingUnloadingLabel;
            }
            set
            {
                Set(() => LoadingUnloadingLabel, ref _loadingUnloadingLabel, value);
            }
        }

        /// <summary>
        /// When true, ExecuteSave skips the "submit for approval" prompt and saves straight away.
        /// </summary>
        private bool _isFromApprovePopup;

        public bool IsFromApprovePopup
        {
            get
            {
                return _isFromApprovePopup;
            }
            set
            {
                Set(() => IsFromApprovePopup, ref _isFromApprovePopup, value);
            }
        }

        /// <summary>
        /// Copied from the parameter. It disables attachment changes through CanUpdateAttachment
        /// and is passed to every additional-detail row.
        /// </summary>
        private bool _isViewMode;

        public bool IsViewMode
        {
            get
            {
                return _isViewMode;
            }
            set
            {
                Set(() => IsViewMode, ref _isViewMode, value);
            }
        }

        /// <summary>
        /// Set to "&lt;description&gt; Details" from the discharge type description.
        /// </summary>
        private string _eventHeaderText;
        public string EventHeaderText
        {
            get { return _eventHeaderText; }
            set
            {
                Set(() => EventHeaderText, ref _eventHeaderText, value);
            }
        }

        /// <summary>
        /// True only when the additional-detail request returned at least one row. It also decides
        /// whether Validate checks those rows.
        /// </summary>
        private bool _isAdditionalDetailVisible;
        public bool IsAdditionalDetailVisible
        {
            get { return _isAdditionalDetailVisible; }
            set
            {
                Set(() => IsAdditionalDetailVisible, ref _isAdditionalDetailVisible, value);
            }
        }

        /// <summary>
        /// Enabled only for new records whose parameter allows port events, so the choice is locked
        /// when editing.
        /// </summary>
        private bool _isAtPortEnabled;
        public bool IsAtPortEnabled
        {
            get { return _isAtPortEnabled; }
            set
            {
                Set(() => IsAtPortEnabled, ref _isAtPortEnabled, value);
            }
        }

        /// <summary>
        /// Enabled only for new records whose parameter allows sea events.
        /// </summary>
        private bool _isAtSeaEnabled;
        public bool IsAtSeaEnabled
        {
            get { return _isAtSeaEnabled; }
            set
            {
                Set(() => IsAtSeaEnabled, ref _isAtSeaEnabled, value);
            }
        }

        /// <summary>
        /// Voyage picker, created anew on each RefreshAsync. Its callback is
        /// SelectetalteFenChanged, which writes the chosen voyage into the record.
        /// </summary>
        private VoyageLookupControlViewModel _voyageLookupControl;
        public VoyageLookupControlViewModel VoyageLookupControl
        {
            get { return _voyageLookupControl; }
            set
            {
                Set(() => VoyageLookupControl, ref _voyageLookupControl, value);
            }
        }
        /// <summary>
        /// Mirrors whether WasteDischargeDetailModel.VoyId is non-blank after the voyage picker
        /// reports a selection.
        /// </summary>
        private bool _isVoiIdSelected;
        public bool IsVoiIdSelected
        {
            get { return _isVoiIdSelected; }
            set
            {
                Set(() => IsVoiIdSelected, ref _isVoiIdSelected, value);
            }
        }

        /// <summary>
        /// Label from the "DropDownLabel" key of Param1. When it is set, a validation for
        /// EalIdOprationCarriedOut is added to the discharge model.
        /// </summary>
        private string _dropDownLabel;
        public string DropDownLabel
        {
            get
            {
                return _dropDownLabel;
            }
            set
            {
                Set(() => DropDownLabel, ref _dropDownLabel, value);
            }
        }

        /// <summary>
        /// Options for the Param1-driven drop-down, sorted by SortOrder.
        /// </summary>
        private List<EnvironmentalManagerAttributeLookup> _dropDownAttributeList;
        public List<EnvironmentalManagerAttributeLookup> DropDownAttributeList
        {
            get
            {
                return _dropDownAttributeList;
            }
            set
            {
                Set(() => DropDownAttributeList, ref _dropDownAttributeList, value);
            }
        }

        /// <summary>
        /// Chosen drop-down option. Its EalId is written into
        /// WasteDischargeDetailModel.EalIdOprationCarriedOut.
        /// </summary>
        private EnvironmentalManagerAttributeLookup _selectedDropDownAttribute;
        public EnvironmentalManagerAttributeLookup SelectedDropDownAttribute
        {
            get
            {
                return _selectedDropDownAttribute;
            }
            set
            {
                if (Set(() => SelectedDropDownAttribute, ref _selectedDropDownAttribute, value))
                {
                    if (LoadingAndBallastingDetail != null
                        && LoadingAndBallastingDetail.WasteDischargeDetailModel != null)
                    {
                        // A blank EalId is treated like no selection, so the model value is
                        // cleared to null rather than set to whitespace.
                        if (_selectedDropDownAttribute != null && !string.IsNullOrWhiteSpace(_selectedDropDownAttribute.EalId))
                        {
                            LoadingAndBallastingDetail.WasteDischargeDetailModel.EalIdOprationCarriedOut = _selectedDropDownAttribute.EalId;
                        }
                        else
                        {
                            LoadingAndBallastingDetail.WasteDischargeDetailModel.EalIdOprationCarriedOut = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The flags below come from Param1 keys, where only the text "1" turns a flag on. They
        /// keep their previous value when the key is absent.
        /// </summary>
        private bool _hideItemCode;
        public bool HideItemCode
        {
            get { return _hideItemCode; }
            set
            {
                Set(() => HideItemCode, ref _hideItemCode, value);
            }
        }
        private bool _hideBergeBerth;
        public bool HideBergeBerth
        {
            get { return _hideBergeBerth; }
            set
            {
                Set(() => HideBergeBerth, ref _hideBergeBerth, value);
            }
        }
        /// <summary>
        /// Read lazily by the ValidateReceiver delegate given to the discharge model, so a later
        /// change to this flag affects the next validation.
        /// </summary>
        private bool _isReceiverMandatory;
        public bool IsReceiverMandatory
        {
            get { return _isReceiverMandatory; }
            set
            {
                Set(() => IsReceiverMandatory, ref _isReceiverMandatory, value);
            }
        }
        private bool _showNote;
        public bool ShowNote
        {
            get { return _showNote; }
            set
            {
                Set(() => ShowNote, ref _showNote, value);
            }
        }

        /// <summary>
        /// Sum of the rows' InitialQty values, kept current by SetTotal whenever a tank row
        /// changes.
        /// </summary>
        private decimal _totalInitialQty;

        public decimal TotalInitialQty
        {
            get
            {
                return _totalInitialQty;
            }
            set
            {
                Set(() => TotalInitialQty, ref _totalInitialQty, value);
            }
        }

        /// <summary>
        /// Sum of the rows' DischargeQty values, recomputed by SetTotal.
        /// </summary>
        private decimal _totalLoadingQty;
        public decimal TotalLoadingQty
        {
            get
            {
                return _totalLoadingQty;
            }
            set
            {
                Set(() => TotalLoadingQty, ref _totalLoadingQty, value);
            }
        }

        /// <summary>
        /// Sum of the rows' FinalQty values, recomputed by SetTotal.
        /// </summary>
        private decimal _totalFinalQty;
        public decimal TotalFinalQty
        {
            get
            {
                return _totalFinalQty;
            }
            set
            {
                Set(() => TotalFinalQty, ref _totalFinalQty, value);
            }
        }


        /// <summary>
        /// Decides which quantity marks a tank row as filled. When true, DischargeQty counts in
        /// Validate and SaveAsync; otherwise InitialQty counts. The value is also copied into each
        /// row when the rows are created.
        /// </summary>
        private bool _hideInitialQtyColumn;

        public bool HideInitialQtyColumn
        {
            get
            {
                return _hideInitialQtyColumn;
            }
            set
            {
                Set(() => HideInitialQtyColumn, ref _hideInitialQtyColumn, value);
            }
        }

        /// <summary>
        /// Param1 flag that hides the final quantity column.
        /// </summary>
        private bool _hideFinalQtyColumn;

        public bool HideFinalQtyColumn
        {
            get
            {
                return _hideFinalQtyColumn;
            }
            set
            {
                Set(() => HideFinalQtyColumn, ref _hideFinalQtyColumn, value);
            }
        }



        #endregion

        #region Commands

        private RelayCommand _navigateVesselDetailsCommand;
        public RelayCommand NavigateVesselDetailsCommand
        {
            get
            {
                // Created on first access and then reused. Cleanup drops it so a later access
                // would create a new one.
                return _navigateVesselDetailsCommand
                    ?? (_navigateVesselDetailsCommand = new RelayCommand(NavigateVesselDetails));
            }
        }

        private RelayCommand _navigateVesselDimensionDetailsCommand;
        public RelayCommand NavigateVesselDimensionDetailsCommand
        {
            get
            {
                return _navigateVesselDimensionDetailsCommand
                    ?? (_navigateVesselDimensionDetailsCommand = new RelayCommand(NavigateVesselDimensionDetails));
            }
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                // CanExecuteSave is re-queried whenever RaiseCommandChanges runs, which happens on
                // busy changes, record edits, tank and detail edits and attachment changes.
                return _saveCommand
                    ?? (_saveCommand = new RelayCommand(ExecuteSave, CanExecuteSave));
            }
        }
        #endregion

        /// <summary>
        /// Passes empty strings and null to the base. All real setup happens in the Initialise and
        /// RefreshAsync overrides.
        /// </summary>
        public LoadingAndBallastingDetailViewModel()
            : base(string.Empty, string.Empty, null)
        {
            if (IsInDesignMode)
            {

            }
        }

        #region COMMON METHODS
        /// <summary>
        /// Shared refresh point for the Save button. The handlers in this class and
        /// Items.OnDocumentCollectionChanged all route here.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// CanExecuteSave depends on IsBusy, so each busy change re-queries the Save command.
        /// </summary>
        protected override void OnIsBusyChanged()
        {
            base.OnIsBusyChanged();
            RaiseCommandChanges();
        }
        /// <summary>
        /// Builds the direction lists, an empty waste type list and the empty tank collection that
        /// later loads add into. It then registers the item-code validation.
        /// </summary>
        protected override void Initialise()
        {
            InitialiseLatitudeLongitudeTransferMethodLookups();
            WasteTypeList = new List<Lookup>();
            TankDetailsList = new SpecialisedObservableCollection<WasteTankDetailsResponseViewModel>(NavigationContext);
            CreateValidations();
        }

        /// <summary>
        /// Does nothing unless the parameter is an EnvironmentalManagementParameter with a
        /// MenuItem. Param1 is applied before any load starts, so the loads see the final
        /// HideInitialQtyColumn and DropDownLabel values.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            _param = parameter as EnvironmentalManagementParameter;
            if (_param != null && _param.MenuItem != null)
            {
                IsViewMode = _param.IsViewMode;
                IsFromApprovePopup = _param.IsForApprove;
                _vesselId = _param.MenuItem.Identifier;
                // For example, a QuantityCalculation of -1 gives "UNLOADING", while 0 or any
                // positive value gives "LOADING".
                LoadingUnloadingLabel = _param.QuantityCalculation < 0 ? "UNLOADING" : "LOADING";
                if (_param != null && _param.SharedObject != null && _param.SharedObject is EnvironmentLogbookDischargeEventViewModel)
                {
                    _selectedEventTypeDetails = _param.SharedObject as EnvironmentLogbookDischargeEventViewModel;
                }

                // Both labels start filled. A tank list of only Dry keeps just the cargo label,
                // and a list without Dry keeps just the dimensions label. A mixed list, or no
                // event details, keeps both labels.
                NavigateDimensionCapacityContent = ", Dimensions & Capacities Tab";
                NavigateVesselDetailsContent = "Vessel Details - Cargo Tab";

                if (_selectedEventTypeDetails != null && _selectedEventTypeDetails.TankTypeList != null && _selectedEventTypeDetails.TankTypeList.Any(x => x == TankType.Dry.GetKeyValue()) && _selectedEventTypeDetails.TankTypeList.Count() == 1)
                {
                    NavigateVesselDetailsContent = "Vessel Details - Cargo Tab";
                    NavigateDimensionCapacityContent = null;
                }
                else if (_selectedEventTypeDetails != null && _selectedEventTypeDetails.TankTypeList != null && !_selectedEventTypeDetails.TankTypeList.Any(x => x == TankType.Dry.GetKeyValue()))
                {
                    NavigateDimensionCapacityContent = "Vessel Details - Dimensions & Capacities Tab";
                    NavigateVesselDetailsContent = null;
                }

                // If the discharge type description is "X", the header reads "X Details" and the
                // title below reads "Add X", "Edit X", "View X" or "Copy X".
                var eventName = _param.DischargedType.GetDescription();
                EventHeaderText = string.Format("{0} Details", eventName);
                VoyageLookupControl = new VoyageLookupControlViewModel(NavigationContext, true, false, SelectetalteFenChanged)
                {
                    VesselId = _vesselId
                };
                // Param1 is a JSON object. Newtonsoft reads the number 1 as a long whose ToString
                // is "1", so both 1 and "1" switch a flag on, while true becomes "True" and leaves
                // the flag off.
                if (!string.IsNullOrWhiteSpace(_param.Param1))
                {
                    var param = JsonConvert.DeserializeObject<Dictionary<string, object>>(Convert.ToString(_param.Param1));
                    if (param != null)
                    {
                        if (param.ContainsKey("DropDownLabel"))
                        {
                            DropDownLabel = param["DropDownLabel"].ToString();
                        }
                        if (param.ContainsKey("DropDownLookup"))
                        {
                            _dropDownLookupCode = param["DropDownLookup"].ToString();
                        }
                        if (param.ContainsKey("TankListQuantityHeader"))
                        {
                            LoadingUnloadingLabel = param["TankListQuantityHeader"].ToString();
                        }
                        if (param.ContainsKey("HideItemCode"))
                        {
                            HideItemCode = param["HideItemCode"].ToString() == "1";
                        }
                        if (param.ContainsKey("IsReceiverMandatory"))
                        {
                            IsReceiverMandatory = param["IsReceiverMandatory"].ToString() == "1";
                        }
                        if (param.ContainsKey("HideBergeBerth"))
                        {
                            HideBergeBerth = param["HideBergeBerth"].ToString() == "1";
                        }
                        if (param.ContainsKey("ShowNote"))
                        {
                            ShowNote = param["ShowNote"].ToString() == "1";
                        }
                        if (param.ContainsKey("HideInitialQtyColumn"))
                        {
                            HideInitialQtyColumn = param["HideInitialQtyColumn"].ToString() == "1";
                        }
                        if (param.ContainsKey("HideFinalQtyColumn"))
                        {
                            HideFinalQtyColumn = param["HideFinalQtyColumn"].ToString() == "1";
                        }
                    }
                }

                // Replaces the current cancellation token. The token created here is passed to the
                // loads below, and each of them treats cancellation as an empty result.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                // A vessel id plus a discharge id means an existing record is opened for edit,
                // view or copy. Anything else opens a new record.
                if (!string.IsNullOrWhiteSpace(_vesselId)
                    && !string.IsNullOrWhiteSpace(_param.WasteDischargeId))
                {
                    _isinitialised = true;
                    // Copy takes precedence over view mode. For example, a copy opened in view
                    // mode is titled "Copy X".
                    Title = string.Format((_param.CopyDischarge) ? "Copy {0}" : (IsViewMode) ? "View {0}" : "Edit {0}", eventName);
                    await FetchDataAsync(_param.WasteDischargeId, _vesselId, token);
                }
                else
                {
                    Title = string.Format("Add {0}", eventName);
                    // The record must exist before the next lines run, because the attachments and
                    // the parallel loads read WasteDischargeDetailModel, its StartDate and its
                    // DischargeMethod.
                    CreateNewLoadingAndBallastingDetail();
                    InitialiseFileAttachments(_vesselId, LoadingAndBallastingDetail.WasteDischargeDetailModel.DischargeId, _param.DischargedType);
                    if (LoadingAndBallastingDetail != null
                        && LoadingAndBallastingDetail.WasteDischargeDetailModel != null)
                    {
                        // The loads run concurrently and each adjusts the busy counter itself. The
                        // tank and additional-detail loads get a blank WasteDischargeId here, and
                        // outside edit and view mode they query by tank types and event type.
                        await Task.WhenAll(GetVesselHeaderDetail(_vesselId),
                                        GetVoyageDetailsAsync(LoadingAndBallastingDetail.WasteDischargeDetailModel.StartDate, token),
                                        GetElectronicLogbookLockDateAsync(token),
                                        GetTankDetailsAsync(_param.WasteDischargeId, token),
                                        GetAditionalDetaillsAsync(_param.WasteDischargeId, token),
                                        GetLocationListAsync(token),
                                        GetOilWasteTypeAsync(LoadingAndBallastingDetail.WasteDischargeDetailModel.DischargeMethod, token),
                                        GetEnvironmentalManagerAttributeListing(token));
                    }
                }
                // Loaded records are not new, so both location choices are disabled on edit. A new
                // record enables whichever choice the parameter allows.
                IsAtPortEnabled = _param.ApplicableForPort && LoadingAndBallastingDetail.IsNew;
                IsAtSeaEnabled = _param.ApplicableForSea && LoadingAndBallastingDetail.IsNew;
            }
        }

        /// <summary>
        /// Callback of the voyage picker. A null item or a blank VoyageId clears VoyId, and
        /// IsVoiIdSelected then reflects the stored value.
        /// </summary>
        private void SelectetalteFenChanged(VoyageSearchResponseViewModel selectedItem)
        {
            if (LoadingAndBallastingDetail != null && LoadingAndBallastingDetail.WasteDischargeDetailModel != null)
            {
                if (selectedItem != null && !string.IsNullOrWhiteSpace(selectedItem.VoyageId))
                {
                    LoadingAndBallastingDetail.WasteDischargeDetailModel.VoyId = selectedItem.VoyageId;
                }
                else
                {
                    LoadingAndBallastingDetail.WasteDischargeDetailModel.VoyId = null;
                }
                IsVoiIdSelected = !string.IsNullOrWhiteSpace(LoadingAndBallastingDetail.WasteDischargeDetailModel.VoyId);
            }
        }

        /// <summary>
        /// Combines the base check, the record, the visible additional details and every tank row,
        /// then applies the quantity rule. The alert is raised only when everything else already
        /// passed.
        /// </summary>
        public override bool Validate()
        {
            _isValidate = true;

            if (!base.Validate())
            {
                _isValidate = _isValidate && base.Validate();
            }
            // The record's Validate is called before _isValidate is tested, so its field errors
            // appear even when the base check has already failed.
            _isValidate = LoadingAndBallastingDetail != null && LoadingAndBallastingDetail.Validate() && _isValidate;

            if (IsAdditionalDetailVisible)
            {
                // Uses All, which stops at the first row that fails, so rows after it are not
                // validated in this pass.
                _isValidate = AdditionalDetalControlList != null && AdditionalDetalControlList.All(x => x.Validate()) ? _isValidate : false;
            }
            // A missing tank collection fails validation, so TankDetailsList is non-null whenever
            // the quantity checks below run.
            _isValidate = TankDetailsList != null && TankDetailsList.All(x => x.Validate()) ? _isValidate : false;

            if (_isValidate)
            {
                // For example, with the initial column hidden and every DischargeQty empty, the
                // alert is shown and the result is false. An empty tank list fails the same way.
                if (HideInitialQtyColumn && !TankDetailsList.Any(x => x.DischargeQty.HasValue))
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Error, "Atleast one cargo tank's quantity is required.");
                    _isValidate = false;
                }
                else if (!HideInitialQtyColumn && !TankDetailsList.Any(x => x.InitialQty.HasValue))
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Error, "Atleast one cargo tank's quantity is required.");
                    _isValidate = false;
                }
            }

            return _isValidate;
        }

        /// <summary>
        /// Finds out whether the item code requires an attachment. A blank id, a cancelled call or
        /// no match leaves AttachmentMandatoryObject null. Otherwise it takes the first lookup
        /// whose code is SewageDischarge and whose LongDescription is the AtleastOne key.
        /// </summary>
        private async Task GetAttributesByItemCodeIdAsync(string enoId, CancellationToken cancellationToken)
        {
            List<Lookup> response = null;
            if (!string.IsNullOrWhiteSpace(enoId))
            {
                this.AddIsBusy();
                try
                {
                    response = await this.VMService.DataService.VesselEnvManService.GetAttributesByItemCodeId(enoId, cancellationToken);
                }
                catch (OperationCanceledException)
                {
                    //Intentionally left blank
                }
                finally
                {
                    this.RemoveIsBusy();
                }
            }
            AttachmentMandatoryObject = response?.Where(x => x.LookupCode == EnvironmentAttributeLookup.SewageDischarge.GetKeyValue() && x.LongDescription == EnvironmentAttachmentMandatoryType.AtleastOne.GetKeyValue()).FirstOrDefault();
        }

        /// <summary>
        /// Loads the waste types for the current discharge type and method. The existing list is
        /// cleared in place, and it is replaced only by a non-empty response, so a cancelled or
        /// empty call leaves it empty.
        /// </summary>
        private async Task GetOilWasteTypeAsync(DischargeMethod dischargeMethod, CancellationToken token)
        {
            this.AddIsBusy();
            List<Lookup> response = null;
            try
            {
                response = await this.VMService.DataService.VesselServiceCoreAPI.GetCargoWasteType(new GetCargoWasteTypeRequest { DischargeType = _param.DischargedType, Method = dischargeMethod }, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                this.RemoveIsBusy();
            }
            if (WasteTypeList != null)
            {
                WasteTypeList.Clear();
            }


            if (response != null && response.Any())
            {
                WasteTypeList = new List<Lookup>(response);
            }

            // When the record has no waste type yet and exactly one option exists, that option is
            // chosen for the user. OilRecordModel is expected to exist here.
            if (string.IsNullOrWhiteSpace(LoadingAndBallastingDetail.OilRecordModel.WasteTypeCodeId) && WasteTypeList != null && WasteTypeList.Count() == 1)
            {
                LoadingAndBallastingDetail.OilRecordModel.WasteTypeLookup = WasteTypeList.FirstOrDefault();
                LoadingAndBallastingDetail.OilRecordModel.WasteTypeCode = WasteTypeList.FirstOrDefault().Description;
            }
        }

        /// <summary>
        /// Loads the location suggestions. The list is cleared in place first, and a cancelled or
        /// empty call leaves it cleared.
        /// </summary>
        private async Task GetLocationListAsync(CancellationToken token)
        {
            List<string> response = null;
            this.AddIsBusy();
            try
            {
                response = await this.VMService.DataService.VesselServiceCoreAPI.GetAdvanceNotificationLocation(token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                this.RemoveIsBusy();
            }
            if (PreviousLocationList != null)
            {
                PreviousLocationList.Clear();
            }


            if (response != null && response.Any())
            {
                PreviousLocationList = new List<string>(response);
            }
        }

        /// <summary>
        /// Opens an existing record in two phases. The first phase loads the record and its
        /// independent lookups. The second phase needs the loaded record's StartDate,
        /// DischargeMethod and waste type.
        /// </summary>
        private async Task FetchDataAsync(string dischargeId, string vesselId, CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // Runs to completion before the parallel group starts. The record loaded by that
                // group does not exist yet, so the lock date is copied onto it further down.
                await GetElectronicLogbookLockDateAsync(token);
                await Task.WhenAll(GetLoadingAndBallastingTemplateDetailsAsync(dischargeId, token),
                                GetVesselHeaderDetail(vesselId),
                                GetLocationListAsync(token),
                                GetTankDetailsAsync(_param.WasteDischargeId, token),
                                GetAditionalDetaillsAsync(_param.WasteDischargeId, token),
                                GetEnvironmentalManagerAttributeListing(token));

            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            // Loaded records get the cut-off date here, because GetElectronicLogbookLockDateAsync
            // applies it only to new records.
            if (LoadingAndBallastingDetail != null && LoadingAndBallastingDetail.WasteDischargeDetailModel != null)
            {
                LoadingAndBallastingDetail.WasteDischargeDetailModel.MaxValidDate = ElectronicLockDate;
                LoadingAndBallastingDetail.WasteDischargeDetailModel.ValidEvent = "Cut Off";

                InitialiseFileAttachments(_vesselId, LoadingAndBallastingDetail.WasteDischargeDetailModel.DischargeId, _param.DischargedType);
                AddIsBusy();
                try
                {
                    await Task.WhenAll(GetVoyageDetailsAsync(LoadingAndBallastingDetail.WasteDischargeDetailModel.StartDate, token),
                                       GetOilWasteTypeAsync(LoadingAndBallastingDetail.WasteDischargeDetailModel.DischargeMethod, token)
                                       );
                    // Matches the stored WasteTypeCodeId against the reloaded options by
                    // Identifier. With no match the lookup is null and the item-code list is not
                    // loaded.
                    LoadingAndBallastingDetail.OilRecordModel.WasteTypeLookup = WasteTypeList != null ? WasteTypeList.FirstOrDefault(obj => obj.Identifier == LoadingAndBallastingDetail.OilRecordModel.WasteTypeCodeId) : null;
                    if (LoadingAndBallastingDetail.OilRecordModel.WasteTypeLookup != null)
                    {
                        await UpdateListTransferMethodByBooleanAsync(token);
                    }
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            // Sets the dirty baseline after all loaded values are in place, and only then attaches
            // handlers. On the loaded path, changes made during loading therefore reach none of
            // these handlers.
            if (LoadingAndBallastingDetail != null)
            {
                LoadingAndBallastingDetail.SetStartMarkDirty();
                if (LoadingAndBallastingDetail.WasteDischargeDetailModel != null)
                {
                    LoadingAndBallastingDetail.WasteDischargeDetailModel.StartOnlyDateChange += FetchVoyageDetails;
                    LoadingAndBallastingDetail.WasteDischargeDetailModel.PropertyChanged += OnPropertyChange;
                    LoadingAndBallastingDetail.WasteDischargeDetailModel.OnSewageDischargeMethodChanged += OnDischrageMethodChanged;
                    LoadingAndBallastingDetail.WasteDischargeDetailModel.ValidateReceiver = () => { return IsReceiverMandatory; };
                    // The extra validation exists only when Param1 supplied a drop-down label.
                    if (!string.IsNullOrWhiteSpace(DropDownLabel))
                    {
                        LoadingAndBallastingDetail.WasteDischargeDetailModel.AddEalIdOprationCarriedOutValidation(DropDownLabel);
                    }
                    LoadingAndBallastingDetail.WasteDischargeDetailModel.SetStartMarkDirty();
                    // A stored choice is restored only if its EalId is still among the loaded
                    // options. The setter then writes back the same EalId.
                    if (!string.IsNullOrWhiteSpace(LoadingAndBallastingDetail.WasteDischargeDetailModel.EalIdOprationCarriedOut)
                        && DropDownAttributeList != null
                        && DropDownAttributeList.Any(x => x.EalId == LoadingAndBallastingDetail.WasteDischargeDetailModel.EalIdOprationCarriedOut))
                    {
                        SelectedDropDownAttribute = DropDownAttributeList.Where(x => x.EalId == LoadingAndBallastingDetail.WasteDischargeDetailModel.EalIdOprationCarriedOut).FirstOrDefault();
                    }

                }

                if (LoadingAndBallastingDetail.OilRecordModel != null)
                {
                    LoadingAndBallastingDetail.OilRecordModel.WasteTypeCodeChanged += OnWasteTypeCodeChanged;
                    LoadingAndBallastingDetail.OilRecordModel.PropertyChanged += OnPropertyChange;
                    LoadingAndBallastingDetail.OilRecordModel.SetStartMarkDirty();
                }
            }
            // Set even when a load was cancelled. From here on, item-code changes write into
            // OilRecordModel and SaveAsync always takes its full save branch.
            _isEntityCreated = true;
        }

        /// <summary>
        /// Rebuilds the item codes for the chosen waste type. It removes the required-item
        /// validation, clears the list and usually the selection, fetches and filters sub codes,
        /// restores or auto-picks a selection, and re-adds the validation. When the response is
        /// null, for example after cancellation, the validation stays removed and the list stays
        /// empty.
        /// </summary>
        private async Task UpdateListTransferMethodByBooleanAsync(CancellationToken token)
        {
            RemovePropertyValidation(() => SelectedTransferMethod);

            List<OilItems> response = null;
            if (TransferMethodByBoolean != null)
            {
                TransferMethodByBoolean.Clear();
                TransferMethodByBoolean = null;
            }

            // Item codes belong to a waste type, so a new waste type clears the old choice. The
            // exception is the first load of an existing record, where the stored choice is kept.
            // Clearing fires the setter, which resets AttachmentMandatoryObject to null.
            if (!_isinitialised && SelectedTransferMethod != null)
            {
                SelectedTransferMethod = null;
            }


            this.AddIsBusy();
            try
            {
                // EnoType is the discharge type key read as an integer; for example a key of "3"
                // is sent as 3. EnoCode is the waste type's Description.
                response = await this.VMService.DataService.VesselServiceCoreAPI.GetOilItemSubCode(
                        new GetOilItemSubCodeRequest
                        {
                            EnoCode = LoadingAndBallastingDetail.OilRecordModel.WasteTypeLookup.Description,
                            EnoType = Convert.ToInt32(_param.DischargedType.GetKeyValue()),
                        }, token);

            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                this.RemoveIsBusy();
            }
            if (response != null)
            {
                // The two filters are independent. A record flagged both at port and at sea keeps
                // only codes applicable to both.
                if (LoadingAndBallastingDetail.WasteDischargeDetailModel != null && LoadingAndBallastingDetail.WasteDischargeDetailModel.IsDischargeAtPort)
                    response = response.Where(x => x.ApplicableAtport == true).ToList();
                if (LoadingAndBallastingDetail.WasteDischargeDetailModel != null && LoadingAndBallastingDetail.WasteDischargeDetailModel.IsDischargeAtSea)
                    response = response.Where(x => x.ApplicableAtSea == true).ToList();
                TransferMethodByBoolean = new SpecialisedObservableCollection<OilItemsViewModel>(NavigationContext, response.Select(x => new OilItemsViewModel(x, NavigationContext, false)));

                // A stored sub-item id is restored only if it is still offered. With no stored id,
                // a single option is picked automatically when nothing is selected.
                if (TransferMethodByBoolean != null
                && LoadingAndBallastingDetail != null
                && LoadingAndBallastingDetail.OilRecordModel != null
                && LoadingAndBallastingDetail.OilRecordModel.WasteTypeSubItemId != null)
                {
                    if (TransferMethodByBoolean.Any(x => x.EnoId == LoadingAndBallastingDetail.OilRecordModel.WasteTypeSubItemId))
                    {
                        SelectedTransferMethod = TransferMethodByBoolean.Where(x => x.EnoId == LoadingAndBallastingDetail.OilRecordModel.WasteTypeSubItemId).FirstOrDefault();
                    }
                }
                else if (TransferMethodByBoolean != null
                        && TransferMethodByBoolean.Count == 1 && SelectedTransferMethod == null)
                {
                    SelectedTransferMethod = TransferMethodByBoolean.FirstOrDefault();
                }

                // For a new record, the first completed load resets the dirty baseline after the
                // automatic selections above. _isEntityCreated then lets later selections write
                // into OilRecordModel.
                if (!_isEntityCreated && LoadingAndBallastingDetail.IsNew)
                {
                    LoadingAndBallastingDetail.SetStartMarkDirty();
                    if (LoadingAndBallastingDetail.WasteDischargeDetailModel != null)
                    {
                        LoadingAndBallastingDetail.WasteDischargeDetailModel.SetStartMarkDirty();
                    }
                    if (LoadingAndBallastingDetail.OilRecordModel != null)
                    {
                        LoadingAndBallastingDetail.OilRecordModel.SetStartMarkDirty();
                    }
                    _isEntityCreated = true;
                }

                _isinitialised = false;
                CreateValidations();
            }
        }

        /// <summary>
        /// Loads one record and wraps it in LoadingAndBallastingDetail. Only SaveExecuted and
        /// PropertyChanged are attached here; FetchDataAsync attaches the sub-model handlers once
        /// loading finishes.
        /// </summary>
        private async Task GetLoadingAndBallastingTemplateDetailsAsync(string dischargeId, CancellationToken token)
        {
            LoadingAndBallastingDetailResponse response = null;
            this.AddIsBusy();
            try
            {
                response = await this.VMService.DataService.VesselEnvManService.GetLoadingAndBallastingTemplateDetails(dischargeId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
            if (response != null)
            {
                if (response.WasteDischargeDetail != null)
                {
                    // Trimming lets padded stored values such as "N " match the single-letter
                    // entries of the direction lists.
                    if (response.WasteDischargeDetail.EndLatDirection != null)
                        response.WasteDischargeDetail.EndLatDirection = response.WasteDischargeDetail.EndLatDirection.Trim();
                    if (response.WasteDischargeDetail.EndLongDirection != null)
                        response.WasteDischargeDetail.EndLongDirection = response.WasteDischargeDetail.EndLongDirection.Trim();
                    if (response.WasteDischargeDetail.StartLatDirection != null)
                        response.WasteDischargeDetail.StartLatDirection = response.WasteDischargeDetail.StartLatDirection.Trim();
                    if (response.WasteDischargeDetail.StartLongDirection != null)
                        response.WasteDischargeDetail.StartLongDirection = response.WasteDischargeDetail.StartLongDirection.Trim();
                    // Puts the stored voyage into the picker created earlier in RefreshAsync.
                    if (VoyageLookupControl != null && !string.IsNullOrWhiteSpace(response.WasteDischargeDetail.VoyId))
                    {
                        VoyageLookupControl.UpdateSelectionFromId(response.WasteDischargeDetail.VoyId);
                    }
                }

                LoadingAndBallastingDetail = new LoadingAndBallastingDetailResponseViewModel(response, NavigationContext, false);
                LoadingAndBallastingDetail.SaveExecuted += LoadingAndBallastingSaveExecuted;
                LoadingAndBallastingDetail.PropertyChanged += OnPropertyChange;
            }
            else
            {
                // A null response, including one caused by cancellation, falls back to a blank new
                // record instead of leaving the detail null.
                CreateNewLoadingAndBallastingDetail();
            }
        }

        /// <summary>
        /// Runs after a successful save. If attachments exist and the saved record has an id, it
        /// points them at that id and uploads them. In every case where it continues, it clears
        /// dirty flags, notifies listeners and closes the view. If attachments exist but the id is
        /// blank, nothing happens.
        /// </summary>
        private async Task UploadAttachmentsAsync()
        {
            if (Items != null && Items.Any())
            {
                if (!string.IsNullOrWhiteSpace(LoadingAndBallastingDetail.Entity.WasteDischargeDetail.DischargeId))
                {
                    Items.Parameters.SourceId = LoadingAndBallastingDetail.Entity.WasteDischargeDetail.DischargeId;
                    bool response = false;

                    this.AddIsBusy();
                    try
                    {
                        response = await Items.UploadAttachments(_vesselId, LoadingAndBallastingDetail.Entity.WasteDischargeDetail.DischargeId, DocumentCategory.ORBWaste);

                    }
                    catch (OperationCanceledException)
                    {

                    }
                    finally
                    {
                        this.RemoveIsBusy();
                    }
                    ClearAllIsDirty();
                    this.ClearIsBusy();
                    Messenger.Default.Send<string>(null, "EnvironmentAttachmentUploaded");
                    // A copy, or an opened existing record, is reported as Modified. Only a plain
                    // add is reported as Added.
                    Messenger.Default.Send<DischargeEntityChangeMessage>(new DischargeEntityChangeMessage(LoadingAndBallastingDetail.Entity.WasteDischargeDetail.DischargeId, _param.DischargedType, (IsCopyWaste() || !string.IsNullOrWhiteSpace(_param.WasteDischargeId)) ? ChangeTypes.Modified : ChangeTypes.Added));
                    if (_param != null && !string.IsNullOrWhiteSpace(_param.ParentId))
                    {
                        // The parent id serves as the message token, so only the listener
                        // registered under that id receives the new record id.
                        Messenger.Default.Send<string>(LoadingAndBallastingDetail.Entity.WasteDischargeDetail.DischargeId, _param.ParentId);
                    }
                    CloseAfterSave();
                }
            }
            else
            {
                ClearAllIsDirty();
                this.ClearIsBusy();
                if (_param != null && !string.IsNullOrWhiteSpace(_param.ParentId))
                {
                    Messenger.Default.Send<string>(LoadingAndBallastingDetail.Entity.WasteDischargeDetail.DischargeId, _param.ParentId);
                }
                Messenger.Default.Send<DischargeEntityChangeMessage>(new DischargeEntityChangeMessage(LoadingAndBallastingDetail.Entity.WasteDischargeDetail.DischargeId, _param.DischargedType, (IsCopyWaste() || !string.IsNullOrWhiteSpace(_param.WasteDischargeId)) ? ChangeTypes.Modified : ChangeTypes.Added));
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Creates the header view model on first use and reuses it on later calls. It takes no
        /// cancellation token.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = vesselId;

            this.AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            this.RemoveIsBusy();
        }

        /// <summary>
        /// Fetches the voyage covering the given date. The old view model is cleaned up before
        /// replacement, so a cancelled or empty call leaves VoyageDetails null.
        /// </summary>
        private async Task GetVoyageDetailsAsync(DateTime date, CancellationToken token)
        {
            var request = new VesselVoyageRequest
            {
                SelectedDate = date,
                VesselId = _vesselId
            };
            VesselVoyageResponse response = null;
            this.AddIsBusy();
            try
            {
                response = await this.VMService.DataService.VesselServiceCoreAPI.GetVoyageDetailsForHeader(request, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                this.RemoveIsBusy();
            }
            if (VoyageDetails != null)
            {
                VoyageDetails.Cleanup();
                VoyageDetails = null;
            }

            if (response != null)
            {
                VoyageDetails = new VesselVoyageResponseViewModel(response, NavigationContext);
            }
        }

        /// <summary>
        /// Asks for the lock date of the approved electric fuel transfer logbook.
        /// ElectronicLockDate changes only when a date is returned. A new record's MaxValidDate is
        /// set here, even when that date is still null.
        /// </summary>
        private async Task GetElectronicLogbookLockDateAsync(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                var request = new EnvironmentalLogbookDetail
                {
                    VesselId = _vesselId,
                    StatusId = EnvironmentalStatus.Approved.GetKeyValue(),
                    LogbookTypeId = EnvironmentalManagerLogbookType.ElectricFuelTransferLogbook.GetKeyValue()
                };
                EnvironmentalLogbookDetail response = null;
                this.AddIsBusy();
                try
                {
                    response = await this.VMService.DataService.VesselEnvManService
                    .GetEnvironmentalLogbookLockDate(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    this.RemoveIsBusy();
                }

                if (response != null && response.LogbookLockDate.HasValue)
                {
                    ElectronicLockDate = response.LogbookLockDate;
                    CutOffDateMessage = string.Format("The {0} has been approved till {1}. No past dated entries can be added.", EnvironmentalManagerLogbookType.ElectricFuelTransferLogbook.GetDescription(), ElectronicLockDate.Value.ToLongDateString());
                }
                if (LoadingAndBallastingDetail != null && LoadingAndBallastingDetail.WasteDischargeDetailModel != null && LoadingAndBallastingDetail.IsNew)
                {
                    LoadingAndBallastingDetail.WasteDischargeDetailModel.MaxValidDate = ElectronicLockDate;
                    LoadingAndBallastingDetail.WasteDischargeDetailModel.ValidEvent = "Cut Off";
                }
            }
        }

        /// <summary>
        /// Loads the tank rows for the event's tank types, or for Dry alone when none are known. In
        /// edit and view mode the request also carries the record as source, tying the rows to that
        /// record. The old rows are cleaned up and removed before the new rows are added, and the
        /// totals are then recomputed.
        /// </summary>
        private async Task GetTankDetailsAsync(string dischargeId, CancellationToken token)
        {
            var request = new WasteTankDetailsRequest
            {
                TankTypes = (_selectedEventTypeDetails == null || _selectedEventTypeDetails.TankTypeList == null || !_selectedEventTypeDetails.TankTypeList.Any()) ? new List<TankTypeDetailRequest>() { new TankTypeDetailRequest { TankTypeId = TankType.Dry.GetKeyValue() } } : _selectedEventTypeDetails.TankTypeList.Select(x => new TankTypeDetailRequest { TankTypeId = x }).ToList(),
                VesselId = _vesselId
            };

            List<WasteTankDetailsResponse> response = null;
            if (_param.IsEditMode || _param.IsViewMode)
            {
                request.SourceId = dischargeId;
                request.SourceType = InternalDischargeSourceType.ORBWaste.GetKeyValue();
            }

            this.AddIsBusy();
            try
            {
                response = await this.VMService.DataService.VesselEnvManService.GetWasteTankDetails(request, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                this.RemoveIsBusy();
            }
            if (TankDetailsList != null && TankDetailsList.Any())
            {
                TankDetailsList.ToList().ForEach(x => { x.Cleanup(); });
                TankDetailsList.Clear();
            }

            if (response != null && response.Any())
            {
                // Each row receives the sign rule and the column flag at creation time. Because
                // RefreshAsync parses Param1 before the loads, the rows see the final
                // HideInitialQtyColumn value.
                TankDetailsList.AddRange(response.Select(x => new WasteTankDetailsResponseViewModel(x, NavigationContext)
                {
                    QuantityCalculation = _param != null ? _param.QuantityCalculation : 0,
                    HideInitialQuantityColumn = this.HideInitialQtyColumn
                }));
                TankDetailsList.ToList().ForEach(x =>
                {
                    x.PropertyChanged += TankDetailsList_PropertyChanged;
                });
            }
            SetTotal();
        }

        /// <summary>
        /// Enumerable.Sum over nullable decimals skips nulls. For example, InitialQty values 10,
        /// null and 5.5 give 15.5, and an empty collection gives zero.
        /// </summary>
        private void SetTotal()
        {
            TotalInitialQty = TankDetailsList != null && TankDetailsList.Any() && TankDetailsList.Sum(x => x.InitialQty) != null ? TankDetailsList.Sum(x => x.InitialQty).Value : decimal.Zero;
            TotalLoadingQty = TankDetailsList != null && TankDetailsList.Any() && TankDetailsList.Sum(x => x.DischargeQty) != null ? TankDetailsList.Sum(x => x.DischargeQty).Value : decimal.Zero;
            TotalFinalQty = TankDetailsList != null && TankDetailsList.Any() && TankDetailsList.Sum(x => x.FinalQty) != null ? TankDetailsList.Sum(x => x.FinalQty).Value : decimal.Zero;
        }

        /// <summary>
        /// Loads the additional questions. In edit and view mode it asks by vessel and record;
        /// otherwise it asks by the event type id. Rows are ordered by EamSortNo, and visibility
        /// follows whether any rows came back.
        /// </summary>
        private async Task GetAditionalDetaillsAsync(string dischargeId, CancellationToken token)
        {
            if (AdditionalDetalControlList != null)
            {
                AdditionalDetalControlList.Cleanup();
            }
            else
            {
                AdditionalDetalControlList = new SpecialisedObservableCollection<EnvironmentAdditionalDetailEventMappingResponseViewModel>(NavigationContext);
            }

            var request = new EnvironmentAdditionalDetailEventMappingRequest();
            if (_param.IsEditMode || _param.IsViewMode)
            {
                request.VesselId = _vesselId;
                request.SourceId = dischargeId;
                request.SourceType = EvraTo.DataServices.Shared.Enumerations.Vessel.AdditionalDetailSourceType.ORBWaste.GetKeyValue();
            }
            else
            {
                request.EntId = _param.DischargedTypeId;
            }
            List<EnvironmentAdditionalDetailEventMappingResponse> response = null;
            this.AddIsBusy();
            try
            {
                response = await this.VMService.DataService.VesselEnvManService
                        .GetEnvManAdditionalDetaillsMapping(request, token);

            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                // New records have no stored source, so each mapping is stamped with the ORBWaste
                // source type and the vessel before it is saved along with the record.
                if (LoadingAndBallastingDetail != null && LoadingAndBallastingDetail.IsNew)
                {
                    response.ForEach(item =>
                    {
                        item.SourceType = EvraTo.DataServices.Shared.Enumerations.Vessel.AdditionalDetailSourceType.ORBWaste.GetKeyValue();
                        item.VesselId = _vesselId;
                    });
                }

                AdditionalDetalControlList.AddRange(response.OrderBy(x => x.EamSortNo)
                    .Select(x => new EnvironmentAdditionalDetailEventMappingResponseViewModel(x, NavigationContext, false) { IsViewMode = IsViewMode }));

                // Each row gets a change handler for the Save button, a dirty baseline and a
                // refresh of its required state.
                AdditionalDetalControlList.ToList().ForEach(x =>
                {
                    x.PropertyChanged += AdditionalDetalControlList_PropertyChanged;
                    x.SetStartMarkDirty();
                    x.UpdateIsRequired();
                });
                IsAdditionalDetailVisible = true;
            }
            else
            {
                IsAdditionalDetailVisible = false;
            }
        }

        /// <summary>
        /// Builds the entity and saves it. A copy has its DischargeId cleared first, so the saved
        /// record does not carry the source record's id.
        /// </summary>
        private async Task SaveAsync()
        {
            if (_param.CopyDischarge)
            {
                if (LoadingAndBallastingDetail.WasteDischargeDetail != null)
                {
                    LoadingAndBallastingDetail.WasteDischargeDetail.DischargeId = null;
                }
            }

            this.AddIsBusy();
            try
            {
                // Takes the full save branch when the entity has been created, or when any tank
                // row, the record, either sub-model or any additional row is dirty. Otherwise only
                // the attachment branch below runs.
                if (_isEntityCreated || !((TankDetailsList == null || !TankDetailsList.Any(x => x.IsDirty)) && (LoadingAndBallastingDetail == null || LoadingAndBallastingDetail.WasteDischargeDetailModel == null || LoadingAndBallastingDetail.OilRecordModel == null || (!LoadingAndBallastingDetail.IsDirty && !LoadingAndBallastingDetail.WasteDischargeDetailModel.IsDirty && !LoadingAndBallastingDetail.OilRecordModel.IsDirty)) && (AdditionalDetalControlList == null || !AdditionalDetalControlList.Any(x => x.IsDirty))))
                {
                    if (LoadingAndBallastingDetail.WasteDischargeDetail != null)
                    {
                        LoadingAndBallastingDetail.WasteDischargeDetail.DischargeType = _param.DischargedType;
                        LoadingAndBallastingDetail.WasteDischargeDetail.DischargeTypeId = _selectedEventTypeDetails.DischargeEventId;
                    }

                    if (LoadingAndBallastingDetail != null && SelectedTransferMethod != null && LoadingAndBallastingDetail.OilRecordModel != null)
                    {
                        LoadingAndBallastingDetail.OilRecordModel.WasteTypeSubItemId = SelectedTransferMethod.EnoId;
                        LoadingAndBallastingDetail.OilRecordModel.WasteTypeSubItemOptionType = SelectedTransferMethod.EalIdOptionType;
                    }

                    // Nothing is written to WasteROBDetail unless some row has a counted quantity
                    // or an EidId.
                    if (TankDetailsList != null && TankDetailsList.Any(x => (x.InitialQty.HasValue || (HideInitialQtyColumn && x.DischargeQty.HasValue)) || !string.IsNullOrWhiteSpace(x.EidId)))
                    {
                        // A row that was saved before (it has an EidId) but whose initial quantity
                        // (or loading quantity, while the initial column is hidden) has now been
                        // cleared is flagged as deleted instead of being dropped.
                        // That way the save still carries it and can remove it.
                        TankDetailsList.ToList().ForEach(item =>
                        {
                            if (!string.IsNullOrWhiteSpace(item.EidId) && !item.InitialQty.HasValue && !(HideInitialQtyColumn && item.DischargeQty.HasValue))
                            {
                                item.IsDeleted = true;
                            }
                        });

                        // For example, with the initial column shown, a row with InitialQty 5 is
                        // sent, a saved row whose InitialQty was cleared is sent as deleted, and a
                        // new row without InitialQty is left out.
                        LoadingAndBallastingDetail.Entity.WasteROBDetail = TankDetailsList.Where(x => x.InitialQty.HasValue || (HideInitialQtyColumn && x.DischargeQty.HasValue) || (x.IsDeleted && !string.IsNullOrWhiteSpace(x.EidId))).Select(y => y.Entity).ToList();
                    }

                    if (AdditionalDetalControlList != null
                        && LoadingAndBallastingDetail.Entity != null)
                    {
                        // The list is rebuilt from every additional row, not only the changed
                        // ones.
                        LoadingAndBallastingDetail.Entity.AdditionalDetails = new List<EnvironmentAdditionalDetailEventMappingResponse>();

                        LoadingAndBallastingDetail.Entity.AdditionalDetails.AddRange(AdditionalDetalControlList.Select(x => x.Entity));

                        // For each user-defined list row matched by EllId, the chosen value's
                        // EllId is written into the answers. Existing answers are overwritten, and
                        // a missing answer list gets one new answer. An empty but non-null list,
                        // or no chosen value, is left unchanged.
                        if (AdditionalDetalControlList.Any(x => x.IsUserDefineListControl))
                        {
                            if (LoadingAndBallastingDetail.Entity.AdditionalDetails.Any())
                            {
                                LoadingAndBallastingDetail.Entity.AdditionalDetails.ForEach(y =>
                                {
                                    AdditionalDetalControlList.Where(a => a.IsUserDefineListControl && a.EllId == y.EllId).ForEach(f =>
                                    {
                                        if (y.AnswerList != null && y.AnswerList.Any())
                                        {
                                            y.AnswerList.ForEach(d =>
                                            {
                                                if (f.SelectedUserDefinedListValue != null && d.EllId != f.SelectedUserDefinedListValue.EllId)
                                                {
                                                    d.EllId = f.SelectedUserDefinedListValue.EllId;
                                                }
                                            });
                                        }
                                        else if (y.AnswerList == null && f.SelectedUserDefinedListValue != null)
                                        {
                                            y.AnswerList = new List<Framework.Common.DataServiceContracts.Custom.EnvironmentalManagement.EnvmanAdditionalDetailsAnswerListResponse>()
                                            {
                                                 new Framework.Common.DataServiceContracts.Custom.EnvironmentalManagement.EnvmanAdditionalDetailsAnswerListResponse()
                                                 {
                                                     EllId = f.SelectedUserDefinedListValue.EllId
                                                 }
                                            };
                                        }
                                    });

                                });
                            }
                        }
                    }
                    // When the detail reports a successful save through SaveExecuted,
                    // LoadingAndBallastingSaveExecuted starts the attachment upload and the close.
                    await LoadingAndBallastingDetail.Save();
                }
                else if (!_isEntityCreated)
                {
                    if (Items != null && Items.Any())
                    {
                        await Items.UploadAttachments(_vesselId, LoadingAndBallastingDetail.Entity.WasteDischargeDetail.DischargeId, DocumentCategory.ORBWaste);
                    }
                    ClearAllIsDirty();
                    this.ClearIsBusy();
                    Messenger.Default.Send<string>(null, "EnvironmentAttachmentUploaded");
                    Messenger.Default.Send<DischargeEntityChangeMessage>(new DischargeEntityChangeMessage(LoadingAndBallastingDetail.Entity.WasteDischargeDetail.DischargeId, _param.DischargedType, (IsCopyWaste() || _isEntityCreated) ? ChangeTypes.Modified : ChangeTypes.Added));
                    if (_param != null && !string.IsNullOrWhiteSpace(_param.ParentId))
                    {
                        Messenger.Default.Send<string>(LoadingAndBallastingDetail.Entity.WasteDischargeDetail.DischargeId, _param.ParentId);
                    }
                    CloseAfterSave();
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Turns the Param1 lookup code into an EnvironmentAttributeLookup value and fetches its
        /// options. An empty response leaves DropDownAttributeList unchanged.
        /// </summary>
        private async Task GetEnvironmentalManagerAttributeListing(CancellationToken token)
        {
            List<EnvironmentalManagerAttributeLookup> _attributeList = null;
            if (!string.IsNullOrWhiteSpace(_dropDownLookupCode))
            {
                var request = new List<EnvironmentAttributeLookup>() { EnumsHelper.GetEnumById<EnvironmentAttributeLookup>(_dropDownLookupCode) };
                if (request != null && request.Any())
                {
                    this.AddIsBusy();
                    try
                    {
                        _attributeList = await this.VMService.DataService.VesselEnvManService
                                            .GetEnvironmentalManagerAttributeLookup(request, token);

                    }
                    catch (OperationCanceledException)
                    {

                    }
                    finally
                    {
                        this.RemoveIsBusy();
                    }
                }
                if (_attributeList != null && _attributeList.Any())
                {
                    DropDownAttributeList = _attributeList.OrderBy(y => y.SortOrder).ToList();
                }
            }
        }

        #endregion

        #region COMMAND EXECUTIONS

        /// <summary>
        /// Runs only after Validate passes. Each SaveAsync task started below is not awaited, so
        /// busy handling and closing happen inside SaveAsync and UploadAttachmentsAsync.
        /// </summary>
        private void ExecuteSave()
        {
            if (Validate())
            {
                // The extra prompt appears only when an attachment is expected and every
                // attachment is missing or deleted. The save continues only when that prompt
                // returns true.
                if (AttachmentMandatoryObject != null && Items != null && !Items.Any(x => !x.IsDeleted))
                {
                    this.VMService.DialogService.Confirm("A discharge or service report is expected for this Event.\nSave without adding an attachment?", (confirmed) =>
                    {
                        if (confirmed.HasValue && confirmed.Value)
                        {
                            // The approval reminder is skipped when the screen was opened from the
                            // approval popup.
                            if (!IsFromApprovePopup)
                            {
                                var d = new DialogParameters
                                {
                                    OkButtonContent = "OK",
                                    CancelButtonContent = "Cancel",
                                    Content = "The event should be submitted for approval once complete.",
                                    Closed = (validuser) =>
                                    {
                                        if (validuser.HasValue && validuser.Value)
                                        {
                                            var test = SaveAsync();
                                        }
                                    }
                                };
                                this.VMService.DialogService.Confirm(d);
                            }
                            else
                            {
                                var test = SaveAsync();
                            }
                        }
                    });

                }
                else
                {
                    // No attachment is required, or a live attachment exists, so only the approval
                    // reminder, when applicable, stands between the user and the save.
                    if (!IsFromApprovePopup)
                    {
                        var d = new DialogParameters
                        {
                            OkButtonContent = "OK",
                            CancelButtonContent = "Cancel",
                            Content = "The event should be submitted for approval once complete.",
                            Closed = (validuser) =>
                            {
                                if (validuser.HasValue && validuser.Value)
                                {
                                    var test1 = SaveAsync();
                                }
                            }
                        };
                        this.VMService.DialogService.Confirm(d);
                    }
                    else
                    {
                        var test2 = SaveAsync();
                    }
                }
            }
        }

        /// <summary>
        /// Save is enabled only when nothing is loading and the navigation context reports unsaved
        /// changes.
        /// </summary>
        private bool CanExecuteSave()
        {
            return !IsBusy
                && NavigationContext != null
                && NavigationContext.IsDirty;
        }
        #endregion

        #region EVENT HANDLERS
        /// <summary>
        /// Any change in an additional-detail row re-queries the Save button.
        /// </summary>
        private void AdditionalDetalControlList_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// True only for a copy; used to report the saved record as Modified.
        /// </summary>
        private bool IsCopyWaste()
        {
            return (_param != null && _param.CopyDischarge);
        }

        /// <summary>
        /// Each tank edit re-queries the Save button and recomputes all three totals.
        /// </summary>
        private void TankDetailsList_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
            SetTotal();
        }

        private void OnPropertyChange(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Only a successful save (e.Data true) with a saved discharge detail continues to the
        /// attachment upload and the close.
        /// </summary>
        private void LoadingAndBallastingSaveExecuted(object sender, EventArgs<bool> e)
        {
            if (e.Data)
            {
                if (LoadingAndBallastingDetail != null
                    && LoadingAndBallastingDetail.Entity != null
                    && LoadingAndBallastingDetail.Entity.WasteDischargeDetail != null)
                {
                    var test = UploadAttachmentsAsync();
                }
            }
        }

        /// <summary>
        /// Berth and receiver are cleared on every method change. The waste types are then reloaded
        /// with a new token for the new method. The chosen waste type is not cleared, so
        /// auto-selection applies only when it is blank.
        /// </summary>
        private void OnDischrageMethodChanged()
        {

            if (LoadingAndBallastingDetail.OilRecordModel != null)
            {
                LoadingAndBallastingDetail.OilRecordModel.BerthName = null;
            }

            if (LoadingAndBallastingDetail.WasteDischargeDetailModel != null)
            {
                LoadingAndBallastingDetail.WasteDischargeDetailModel.Receiver = null;
            }

            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            var test = GetOilWasteTypeAsync(LoadingAndBallastingDetail.WasteDischargeDetailModel.DischargeMethod, token);
        }
        #endregion



        #region
        /// <summary>
        /// Creates a blank record for add mode. The start time is the current time truncated to the
        /// minute; for example 14:37:52 becomes 14:37:00. Sea is chosen when the parameter allows
        /// it, even if port is allowed too.
        /// </summary>
        private void CreateNewLoadingAndBallastingDetail()
        {
            var currentDate = DateTime.Now;

            LoadingAndBallastingDetail = new LoadingAndBallastingDetailResponseViewModel(NavigationContext, false);

            LoadingAndBallastingDetail.WasteDischargeDetailModel.StartDate = new DateTime(currentDate.Year, currentDate.Month, currentDate.Day, currentDate.Hour, currentDate.Minute, 0);
            LoadingAndBallastingDetail.WasteDischargeDetailModel.VesselId = _vesselId;
            LoadingAndBallastingDetail.WasteDischargeDetailModel.EnhType = Convert.ToInt32(_param.DischargedType.GetKeyValue());
            LoadingAndBallastingDetail.WasteDischargeDetailModel.DischargeMethod = _param.ApplicableForSea ? DischargeMethod.Sea : DischargeMethod.Port;
            // Unlike the load path, handlers are attached immediately, so later default changes,
            // such as the auto-picked waste type, reach them.
            LoadingAndBallastingDetail.SaveExecuted += LoadingAndBallastingSaveExecuted;
            LoadingAndBallastingDetail.PropertyChanged += OnPropertyChange;

            if (LoadingAndBallastingDetail.WasteDischargeDetailModel != null)
            {
                LoadingAndBallastingDetail.WasteDischargeDetailModel.PropertyChanged += OnPropertyChange;
                LoadingAndBallastingDetail.WasteDischargeDetailModel.StartOnlyDateChange += FetchVoyageDetails;
                LoadingAndBallastingDetail.WasteDischargeDetailModel.OnSewageDischargeMethodChanged += OnDischrageMethodChanged;
            }

            if (LoadingAndBallastingDetail.OilRecordModel != null)
            {
                LoadingAndBallastingDetail.OilRecordModel.WasteTypeCodeChanged += OnWasteTypeCodeChanged;
                LoadingAndBallastingDetail.OilRecordModel.PropertyChanged += OnPropertyChange;
            }

            // The dirty baseline is set after the defaults, so those defaults alone do not count
            // as edits.
            LoadingAndBallastingDetail.SetStartMarkDirty();
            if (LoadingAndBallastingDetail.WasteDischargeDetailModel != null)
            {
                LoadingAndBallastingDetail.WasteDischargeDetailModel.ValidateReceiver = () => { return IsReceiverMandatory; };
                if (!string.IsNullOrWhiteSpace(DropDownLabel))
                {
                    LoadingAndBallastingDetail.WasteDischargeDetailModel.AddEalIdOprationCarriedOutValidation(DropDownLabel);
                }
                LoadingAndBallastingDetail.WasteDischargeDetailModel.SetStartMarkDirty();
            }
        }

        /// <summary>
        /// Start-date change handler. It refreshes the voyage header for the new date without
        /// awaiting the result.
        /// </summary>
        private void FetchVoyageDetails(object sender, EventArgs e)
        {
            if (LoadingAndBallastingDetail != null && LoadingAndBallastingDetail.WasteDischargeDetailModel != null)
            {
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();
                var test = GetVoyageDetailsAsync(LoadingAndBallastingDetail.WasteDischargeDetailModel.StartDate, token);
            }
        }

        /// <summary>
        /// A newly chosen waste type triggers an unawaited item-code reload. The record is
        /// re-validated only if the last Validate passed.
        /// </summary>
        private void OnWasteTypeCodeChanged(object sender, EventArgs e)
        {
            if (LoadingAndBallastingDetail != null
                && LoadingAndBallastingDetail.OilRecordModel != null
                && LoadingAndBallastingDetail.OilRecordModel.WasteTypeLookup != null)
            {
                var test = UpdateListTransferMethodByBooleanAsync(GetCurrentCancellationToken());
            }
            RefreshValidate();
        }

        /// <summary>
        /// Re-checks the record after an edit, but only once a full Validate has succeeded.
        /// </summary>
        private void RefreshValidate()
        {
            if (LoadingAndBallastingDetail != null && _isValidate)
            {
                LoadingAndBallastingDetail.Validate();
            }
        }
        /// <summary>
        /// Resets dirty state across the record, both sub-models, every additional row and its
        /// collection, every attachment, every tank row and the base view model. It runs after a
        /// save, before the view closes.
        /// </summary>
        private void ClearAllIsDirty()
        {
            if (LoadingAndBallastingDetail != null)
            {
                LoadingAndBallastingDetail.ClearIsDirty();
                if (LoadingAndBallastingDetail.WasteDischargeDetailModel != null)
                {
                    LoadingAndBallastingDetail.WasteDischargeDetailModel.ClearIsDirty();
                }
                if (LoadingAndBallastingDetail.OilRecordModel != null)
                {
                    LoadingAndBallastingDetail.OilRecordModel.ClearIsDirty();
                }
                if (AdditionalDetalControlList != null)
                {
                    AdditionalDetalControlList.ToList().ForEach(x => x.ClearIsDirty());
                    AdditionalDetalControlList.ClearIsDirty();
                }
            }
            if (Items != null && Items.Any())
            {
                Items.ToList().ForEach(item => item.ClearIsDirty());
            }
            if (TankDetailsList != null && TankDetailsList.Any())
            {
                TankDetailsList.ToList().ForEach(item => item.ClearIsDirty());
            }
            base.ClearIsDirty();
        }
        #endregion

        #region Validations

        /// <summary>
        /// An empty string means valid, so the rule fails only while no item code is selected.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => SelectedTransferMethod, () => SelectedTransferMethod == null ? "Item code cannot be blank" : string.Empty);
        }
        #endregion

        #region File Attachmnet methods
        /// <summary>
        /// Creates the attachment collection once, and only when a parameter is set. A copy starts
        /// with no source id, so it does not load the source record's attachments. Existing
        /// attachments are loaded only for a non-copy with a non-blank id.
        /// </summary>
        private void InitialiseFileAttachments(string vesselId, string dischargeId, DischargeType type)
        {
            if (Items == null && _param != null)
            {
                Items = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters
                {
                    SourceId = _param.CopyDischarge ? null : dischargeId,
                    VesselId = vesselId,
                    DocumentSubModule = SubModule.Document,
                    CanAddFunc = new Func<object, bool>(CanUpdateAttachment),
                    CanDeleteFunc = new Func<object, bool>(CanUpdateAttachment),
                    IsAuditLog = true,
                    CanEditFunc = new Func<object, bool>(CanUpdateAttachment),
                    Category = DocumentCategory.ORBWaste,
                    EtxId = EtxIds.ShipSureEnvironmentByPassAttachments
                });
                Items.OnDocumentCollectionChanged += RaiseCommandChanges;
            }

            if (!string.IsNullOrWhiteSpace(dischargeId) && !_param.CopyDischarge)
            {
                Items.Refresh();
            }

        }

        /// <summary>
        /// Attachments can change only outside view mode.
        /// </summary>
        private bool CanUpdateAttachment(object arg)
        {
            return !IsViewMode;
        }

        /// <summary>
        /// Fixed direction choices. Stored values are trimmed on load so they compare equal to
        /// these entries.
        /// </summary>
        private void InitialiseLatitudeLongitudeTransferMethodLookups()
        {
            LatitudeDirectionList = new List<string>
            {
                "N",
                "S",
            };

            LongitudeDirectionList = new List<string>
            {
                "E",
                "W",
            };
        }
        #endregion

        /// <summary>
        /// Opens the vessel on its cargo tab.
        /// </summary>
        private void NavigateVesselDetails()
        {
            NavigateVessel(false, true);
        }

        /// <summary>
        /// Navigates only when the header has loaded a vessel with both a name and an id. The two
        /// flags select the tab.
        /// </summary>
        private void NavigateVessel(bool dimensionTab, bool cargoTab)
        {
            if (VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null && !string.IsNullOrWhiteSpace(VesselHeaderDetail.VesselDetail.Name) && !string.IsNullOrWhiteSpace(VesselHeaderDetail.VesselDetail.Id))
            {
                this.VMService.ModuleNavigationService.Vessel.VesselNavigateItem(VesselHeaderDetail.VesselDetail.Id, dimensionTab, cargoTab);
            }
        }

        /// <summary>
        /// Opens the vessel on its dimensions and capacities tab.
        /// </summary>
        private void NavigateVesselDimensionDetails()
        {
            NavigateVessel(true, false);
        }

        /// <summary>
        /// Detaches every handler this class attached, cleans up child view models and drops
        /// references.
        /// </summary>
        public override void Cleanup()
        {
            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }

            if (VoyageDetails != null)
            {
                VoyageDetails.Cleanup();
                VoyageDetails = null;
            }

            if (TankDetailsList != null)
            {
                TankDetailsList.ToList().ForEach(x =>
                {
                    x.PropertyChanged -= TankDetailsList_PropertyChanged;
                });
                TankDetailsList.Cleanup();
                TankDetailsList = null;
            }

            if (LoadingAndBallastingDetail != null)
            {
                // These handlers mirror the subscriptions made in FetchDataAsync,
                // CreateNewLoadingAndBallastingDetail and
                // GetLoadingAndBallastingTemplateDetailsAsync.
                LoadingAndBallastingDetail.SaveExecuted -= LoadingAndBallastingSaveExecuted;
                LoadingAndBallastingDetail.PropertyChanged -= OnPropertyChange;

                if (LoadingAndBallastingDetail.WasteDischargeDetailModel != null)
                {
                    LoadingAndBallastingDetail.WasteDischargeDetailModel.PropertyChanged -= OnPropertyChange;
                    LoadingAndBallastingDetail.WasteDischargeDetailModel.StartOnlyDateChange -= FetchVoyageDetails;
                    LoadingAndBallastingDetail.WasteDischargeDetailModel.OnSewageDischargeMethodChanged -= OnDischrageMethodChanged;
                    LoadingAndBallastingDetail.WasteDischargeDetailModel.ValidateReceiver = null;
                }

                if (LoadingAndBallastingDetail.OilRecordModel != null)
                {
                    LoadingAndBallastingDetail.OilRecordModel.WasteTypeCodeChanged -= OnWasteTypeCodeChanged;
                    LoadingAndBallastingDetail.OilRecordModel.PropertyChanged -= OnPropertyChange;
                }
                LoadingAndBallastingDetail.Cleanup();
                LoadingAndBallastingDetail = null;
            }

            if (LatitudeDirectionList != null)
            {
                LatitudeDirectionList.Clear();
                LatitudeDirectionList = null;
            }

            if (LongitudeDirectionList != null)
            {
                LongitudeDirectionList.Clear();
                LongitudeDirectionList = null;
            }

            if (Items != null)
            {
                Items.OnDocumentCollectionChanged -= RaiseCommandChanges;
                Items.Cleanup();
                Items = null;
            }

            if (AdditionalDetalControlList != null)
            {
                AdditionalDetalControlList.ToList().ForEach(x =>
                {
                    x.PropertyChanged -= AdditionalDetalControlList_PropertyChanged;
                });
                AdditionalDetalControlList.Cleanup();
                AdditionalDetalControlList = null;
            }

            if (PreviousLocationList != null)
            {
                PreviousLocationList.Clear();
                PreviousLocationList = null;
            }
            if (WasteTypeList != null)
            {
                WasteTypeList.Clear();
                WasteTypeList = null;
            }
            if (TransferMethodByBoolean != null)
            {
                TransferMethodByBoolean.Clear();
                TransferMethodByBoolean = null;
            }
            // The record is already null here, so clearing the selection through its setter writes
            // nothing back. The setter still starts GetAttributesByItemCodeIdAsync with a null id,
            // which makes no service call.
            if (SelectedTransferMethod != null)
            {
                SelectedTransferMethod.Cleanup();
                SelectedTransferMethod = null;
            }

            _saveCommand = null;
            _navigateVesselDetailsCommand = null;

            if (_voyageLookupControl != null)
            {
                _voyageLookupControl.Cleanup();
                _voyageLookupControl = null;
            }

            if (_dropDownAttributeList != null)
            {
                _dropDownAttributeList.Clear();
                _dropDownAttributeList = null;
            }
            // Clears the field directly, skipping the setter that would otherwise write into the
            // record.
            if (_selectedDropDownAttribute != null)
            {
                _selectedDropDownAttribute = null;
            }

            base.Cleanup();
        }
    }
}
