/*
 * Backs the editor for one cleaning-of-cargo-tanks discharge record, in add, edit, copy or view
 * mode. RefreshAsync reads the navigation parameter and prepares empty collections and
 * attachments. It then loads the discharge detail, vessel header, logbook lock date, cargo tanks,
 * slop tanks, additional details and previous locations in parallel, and after that the waste
 * types and voyage. Loading waste types leads to loading transfer methods and picking one. That
 * choice decides whether the receiver/quantity entry or the slop tank list is used. Save
 * validates, may ask to confirm a missing attachment, copies the screen's choices into the detail
 * model and saves it; the detail's SaveExecuted event then uploads attachments, releases state,
 * closes and broadcasts change messages.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using Attachments = EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Add_Discharge_Waste.ORBPartBTemplates
{
    /// <summary>
    /// Child view models report edits through PropertyChanged handlers and callbacks that call
    /// RaiseCommandChanges, so SaveCommand's CanSave is checked again after each edit.
    /// </summary>
    public class CleaningOfCargoTanksViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Taken from the parameter's SharedObject when it has this type. Its TankTypeList narrows
        /// the cargo and slop tank requests; when it is null, both requests fall back to a single
        /// default tank type.
        /// </summary>
        private EnvironmentLogbookDischargeEventViewModel _selectedEventTypeDetails;
        /// <summary>
        /// Set only by ExtractParameters, and only when RefreshAsync receives an
        /// EnvironmentalManagementParameter; the titles, requests, attachments and change messages
        /// all read it.
        /// </summary>
        private EnvironmentalManagementParameter _param;
        /// <summary>
        /// Comes from the parameter's MenuItem.Identifier; when blank, the tank, voyage and
        /// lock-date requests are not built.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Raw slop tank responses kept after loading, so UpdateSlopTankList can rebuild
        /// SlopTankList each time the transfer method changes without calling the service again.
        /// </summary>
        private List<WasteTankDetailsResponse> _slopTanks;
        /// <summary>
        /// Non-null when the selected transfer method's attributes contain the matching
        /// attachment-type lookup; Save then asks for confirmation if no undeleted attachment is
        /// present.
        /// </summary>
        private Lookup _attachmentMandatoryObject;
        public Lookup AttachmentMandatoryObject
        {
            get { return _attachmentMandatoryObject; }
            set { Set(() => AttachmentMandatoryObject, ref _attachmentMandatoryObject, value); }
        }
        /// <summary>
        /// Set at the end of RefreshAsync; true only for a new record whose parameter allows port
        /// entry.
        /// </summary>
        private bool _isAtPortEnabled;
        public bool IsAtPortEnabled
        {
            get { return _isAtPortEnabled; }
            set { Set(() => IsAtPortEnabled, ref _isAtPortEnabled, value); }
        }

        /// <summary>
        /// Set at the end of RefreshAsync; true only for a new record whose parameter allows sea
        /// entry.
        /// </summary>
        private bool _isAtSeaEnabled;
        public bool IsAtSeaEnabled
        {
            get { return _isAtSeaEnabled; }
            set { Set(() => IsAtSeaEnabled, ref _isAtSeaEnabled, value); }
        }

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        /// <summary>
        /// Replaced on each voyage load; the previous instance is cleaned up before the new one is
        /// assigned.
        /// </summary>
        private VesselVoyageResponseViewModel _voyageDetails;
        public VesselVoyageResponseViewModel VoyageDetails
        {
            get { return _voyageDetails; }
            set { Set(() => VoyageDetails, ref _voyageDetails, value); }
        }

        private List<Lookup> _wasteTypeList;
        public List<Lookup> WasteTypeList
        {
            get { return _wasteTypeList; }
            set { Set(() => WasteTypeList, ref _wasteTypeList, value); }
        }

        /// <summary>
        /// Reused across refreshes: GetAdditionalDetails cleans it up and refills it instead of
        /// creating a new one.
        /// </summary>
        private SpecialisedObservableCollection<EnvironmentAdditionalDetailEventMappingResponseViewModel> _additionalDetalControlList;
        public SpecialisedObservableCollection<EnvironmentAdditionalDetailEventMappingResponseViewModel> AdditionalDetalControlList
        {
            get { return _additionalDetalControlList; }
            set { Set(() => AdditionalDetalControlList, ref _additionalDetalControlList, value); }
        }

        /// <summary>
        /// Transfer methods for the current waste type, filtered by port or sea; rebuilt as a new
        /// collection on each load.
        /// </summary>
        private SpecialisedObservableCollection<OilItemsViewModel> _transferMethodByBoolean;
        public SpecialisedObservableCollection<OilItemsViewModel> TransferMethodByBoolean
        {
            get { return _transferMethodByBoolean; }
            set { Set(() => TransferMethodByBoolean, ref _transferMethodByBoolean, value); }
        }

        /// <summary>
        /// The setter runs OnSelectedTransferMethodChanged only when Set reports a real change, so
        /// assigning the same instance again neither rebuilds the slop tanks nor fetches
        /// attributes.
        /// </summary>
        private OilItemsViewModel _selectedTransferMethod;
        public OilItemsViewModel SelectedTransferMethod
        {
            get { return _selectedTransferMethod; }
            set
            {
                if (Set(() => SelectedTransferMethod, ref _selectedTransferMethod, value))
                {
                    OnSelectedTransferMethodChanged();
                }
            }
        }

        /// <summary>
        /// True only for the two transfer method codes checked in OnSelectedTransferMethodChanged.
        /// When true, BallastTankQuantity is validated and the slop tank list is emptied; when
        /// false, the slop tanks are shown and validated instead.
        /// </summary>
        private bool _showReceiverAndQuantity;
        public bool ShowReceiverAndQuantity
        {
            get { return _showReceiverAndQuantity; }
            set { Set(() => ShowReceiverAndQuantity, ref _showReceiverAndQuantity, value); }
        }

        /// <summary>
        /// Cargo tanks; a tank must be marked as cleaned for Validate to pass, and each InitialQty
        /// change updates BallastTankQuantity.
        /// </summary>
        private SpecialisedObservableCollection<WasteTankDetailsResponseViewModel> _tankDetailList;
        public SpecialisedObservableCollection<WasteTankDetailsResponseViewModel> TankDetailsList
        {
            get { return _tankDetailList; }
            set { Set(() => TankDetailsList, ref _tankDetailList, value); }
        }

        /// <summary>
        /// Built from _slopTanks only while ShowReceiverAndQuantity is false.
        /// </summary>
        private SpecialisedObservableCollection<TanksWashingTransferredViewModel> _slopTankList;
        public SpecialisedObservableCollection<TanksWashingTransferredViewModel> SlopTankList
        {
            get { return _slopTankList; }
            set { Set(() => SlopTankList, ref _slopTankList, value); }
        }

        /// <summary>
        /// Attachment collection created once by InitialiseFileAttachments and uploaded only after
        /// the discharge has saved.
        /// </summary>
        private Attachments.DocumentDetailCollectionViewModel _items = null;
        public Attachments.DocumentDetailCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }

        private List<string> _latitudeDirectionList;
        public List<string> LatitudeDirectionList
        {
            get { return _latitudeDirectionList; }
            set { Set(() => LatitudeDirectionList, ref _latitudeDirectionList, value); }
        }

        private List<string> _longitudeDirectionList;
        public List<string> LongitudeDirectionList
        {
            get { return _longitudeDirectionList; }
            set { Set(() => LongitudeDirectionList, ref _longitudeDirectionList, value); }
        }

        /// <summary>
        /// Approval date of the electronic logbook; RefreshAsync copies it into
        /// WasteDischarge.MaxValidDate.
        /// </summary>
        private DateTime? _electronicLockDate;
        public DateTime? ElectronicLockDate
        {
            get { return _electronicLockDate; }
            set { Set(() => ElectronicLockDate, ref _electronicLockDate, value); }
        }

        private string _cutOffDateMessage;
        public string CutOffDateMessage
        {
            get { return _cutOffDateMessage; }
            set { Set(() => CutOffDateMessage, ref _cutOffDateMessage, value); }
        }

        private List<string> _previousLocationList;
        public List<string> PreviousLocationList
        {
            get { return _previousLocationList; }
            set { Set(() => PreviousLocationList, ref _previousLocationList, value); }
        }
        private bool _isViewMode;
        public bool IsViewMode
        {
            get { return _isViewMode; }
            set { Set(() => IsViewMode, ref _isViewMode, value); }
        }

        private CleaningTankAndDischargeBallastDetailViewModel _cleaningDischargeDetail;
        public CleaningTankAndDischargeBallastDetailViewModel CleaningDischargeDetail
        {
            get { return _cleaningDischargeDetail; }
            set { Set(() => CleaningDischargeDetail, ref _cleaningDischargeDetail, value); }
        }

        /// <summary>
        /// Holds the sum of the cargo tanks' initial quantities, or a saved discharged quantity.
        /// SetSave writes it to OilRecordModel.DischargedQuantity.
        /// </summary>
        private decimal? _ballastTankQuantity;
        public decimal? BallastTankQuantity
        {
            get { return _ballastTankQuantity; }
            set
            {
                // Only a real change through the setter marks the screen dirty; loading writes the
                // field directly to avoid this.
                if (Set(() => BallastTankQuantity, ref _ballastTankQuantity, value))
                {
                    OnBallastTankQuantityChanged();
                }
            }
        }

        private string _groupBoxTitle;
        public string GroupBoxTitle
        {
            get { return _groupBoxTitle; }
            set { Set(() => GroupBoxTitle, ref _groupBoxTitle, value); }
        }

        private RelayCommand _navigateVesselDetailsCommand;
        public RelayCommand NavigateVesselDetailsCommand
        {
            // Created lazily on first access; Cleanup drops it, so a later access builds a new
            // one.
            get { return _navigateVesselDetailsCommand ?? (_navigateVesselDetailsCommand = new RelayCommand(NavigateVesselDetails)); }
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            // Uses CanSave as its predicate; RaiseCommandChanges makes the view ask again whether
            // Save is enabled.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        /// <summary>
        /// Fills the direction lookups and registers the quantity rule; data is loaded only by
        /// RefreshAsync.
        /// </summary>
        public CleaningOfCargoTanksViewModel()
            : base("Add Cleaning of Cargo Tanks", "Add Cleaning of Cargo Tanks view")
        {
            InitialiseLatitudeLongitudeTransferMethodLookups();
            CreateValidations();

            // In the designer no refresh runs, so an empty detail is created to give the bindings
            // an object.
            if (IsInDesignMode)
            {
                CleaningDischargeDetail = new CleaningTankAndDischargeBallastDetailViewModel();
            }
        }

        public override void RaiseCommandChanges()
        {
            // Before SaveCommand is first read there is no command to notify, so only the base
            // commands are refreshed.
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Steps are ordered: the title, tank requests and attachments all read _param and
        /// _vesselId, so ExtractParameters must run first. The collections must exist before the
        /// fetches append to them.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);
            SetDialogTitle();
            SetGroupBoxTitle();
            InitialiseTankDetailsList();
            InitialiseSlopTankList();
            InitialiseFileAttachments();

            var token = GetCurrentCancellationToken();

            // These loads do not depend on each other and run in parallel. Each one catches its
            // own cancellation, so a cancelled load leaves its data empty and does not fail the
            // batch.
            await Task.WhenAll(
                GetCleaningTankAndDischargeBallastDetail(token),
                GetVesselHeaderDetail(_vesselId),
                GetElectronicLogbookLockDateAsync(token),
                GetTankList(token),
                GetSlopTankList(token),
                GetAdditionalDetails(token),
                GetPreviousLocationList(token)
                );

            // Runs after the first batch because both loads read _cleaningDischargeDetail: the
            // waste type request uses its DischargeMethod and saved codes, and the voyage request
            // uses WasteDischarge.StartDate.
            await Task.WhenAll(
                GetWasteTypeList(token),
                GetVoyageDetailsAsync(token)
                );

            if (CleaningDischargeDetail != null)
            {
                if (_cleaningDischargeDetail != null &&
                    _cleaningDischargeDetail.WasteDischarge != null)
                {
                    // Gives the discharge editor an upper date limit equal to the logbook lock
                    // date, labelled with this event name; a null lock date is copied as it is.
                    _cleaningDischargeDetail.WasteDischarge.MaxValidDate = ElectronicLockDate;
                    _cleaningDischargeDetail.WasteDischarge.ValidEvent = "Cut Off";
                }
                _cleaningDischargeDetail.MarkDirty();
            }

            // Port and sea choices stay editable only for new records; saved records keep the
            // method they were stored with.
            IsAtPortEnabled = _param.ApplicableForPort && CleaningDischargeDetail.IsNew;
            IsAtSeaEnabled = _param.ApplicableForSea && CleaningDischargeDetail.IsNew;
        }

        /// <summary>
        /// Each check is combined with &amp;=, so every check runs and every warning is shown, not
        /// just the first failure.
        /// </summary>
        public override bool Validate()
        {
            var isValid = true;

            if (_cleaningDischargeDetail != null)
            {
                isValid &= _cleaningDischargeDetail.Validate();
            }

            // Slop tanks are validated only when the receiver/quantity entry is hidden; a null
            // slop list counts as invalid.
            if (!ShowReceiverAndQuantity)
            {
                isValid &= _slopTankList != null && _slopTankList.All(x => x.Validate());
            }

            // Additional details are validated only when at least one of them is required;
            // otherwise optional fields are never checked.
            if (AdditionalDetalControlList != null && AdditionalDetalControlList.Any(x => x.IsRequired))
            {
                isValid &= AdditionalDetalControlList != null && AdditionalDetalControlList.All(x => x.Validate());
            }

            // Example: with a slop-tank transfer method and three slop rows that all have a blank
            // InitialQty, this warning appears and the save stops.
            if (!ShowReceiverAndQuantity && (_slopTankList == null || !_slopTankList.Any(x => x.InitialQty.HasValue)))
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Atleast one cargo and slop tank's quantity is required.");

                isValid = false;
            }

            // Needs at least one tank marked as cleaned; a null list skips this check, while an
            // empty list fails it.
            if (_tankDetailList != null && !_tankDetailList.Any(x => x.IsCleanedTank))
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Atleast one tank to be cleaned is required.");

                isValid = false;
            }

            // base.Validate() is called before isValid is checked, so its own checks run even when
            // the checks above failed.
            return base.Validate() && isValid;
        }

        private void CreateValidations()
        {
            // The blank-quantity error applies only while the receiver/quantity entry is shown; an
            // empty string means the value passes.
            AddPropertyValidation(() => BallastTankQuantity, () =>
            {
                if (ShowReceiverAndQuantity && !BallastTankQuantity.HasValue)
                {
                    return "Quantity (m3) cannot be blank.";
                }

                return string.Empty;
            });
        }

        /// <summary>
        /// Marks the screen dirty and refreshes the commands, so a changed quantity enables Save.
        /// </summary>
        private void OnBallastTankQuantityChanged()
        {
            AddIsDirty();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Any other parameter type is ignored, which leaves _param and _vesselId as they were.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            if (parameter is EnvironmentalManagementParameter)
            {
                _param = parameter as EnvironmentalManagementParameter;
                if (_param != null)
                {
                    IsViewMode = _param.IsViewMode;
                    _vesselId = _param.MenuItem.Identifier;
                    // SharedObject is optional; without it, the tank requests use their default
                    // tank types.
                    if (_param.SharedObject != null && _param.SharedObject is EnvironmentLogbookDischargeEventViewModel)
                    {
                        _selectedEventTypeDetails = _param.SharedObject as EnvironmentLogbookDischargeEventViewModel;
                    }

                }
            }
        }

        /// <summary>
        /// A record with both a vessel id and a discharge id is titled by mode, with Copy first,
        /// then View, then Edit. Example: CopyDischarge and IsViewMode both true gives "Copy …". A
        /// record without a discharge id is titled "Add …".
        /// </summary>
        private void SetDialogTitle()
        {
            if (_param != null)
            {
                var dischargeType = _param.DischargedType.GetDescription();
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_param.WasteDischargeId))
                {
                    Title = string.Format(_param.CopyDischarge ? "Copy {0}" : IsViewMode ? "View {0}" : "Edit {0}", dischargeType);
                }
                else
                {
                    Title = string.Format("Add {0}", dischargeType);
                }
            }
        }

        /// <summary>
        /// The group box heading reuses the discharge type description, e.g. "&lt;description&gt;
        /// Details".
        /// </summary>
        private void SetGroupBoxTitle()
        {
            if (_param != null)
            {
                var dischargeType = _param.DischargedType.GetDescription();
                GroupBoxTitle = string.Format("{0} Details", dischargeType);
            }
        }

        /// <summary>
        /// Called by the SelectedTransferMethod setter. It decides which quantity path is used,
        /// rebuilds the slop rows, then starts the attribute lookup without awaiting it.
        /// </summary>
        private void OnSelectedTransferMethodChanged()
        {
            ShowReceiverAndQuantity = (_selectedTransferMethod != null && _selectedTransferMethod.Entity != null
                                       && (_selectedTransferMethod.Entity.EnoId == "GLAS00000142" || _selectedTransferMethod.Entity.EnoId == "GLAS00000153"));

            UpdateSlopTankList();

            // The task is not awaited. A null selection passes a null id, which clears
            // AttachmentMandatoryObject.
            var task = GetAttributesByItemCodeIdAsync(SelectedTransferMethod == null ? null : SelectedTransferMethod.EnoId, GetCurrentCancellationToken());
        }

        /// <summary>
        /// When enoId is blank, or the call is cancelled, data stays null and
        /// AttachmentMandatoryObject becomes null, so no attachment prompt appears.
        /// </summary>
        private async Task GetAttributesByItemCodeIdAsync(string enoId, CancellationToken cancellationToken)
        {
            List<Lookup> data = null;
            if (!string.IsNullOrWhiteSpace(enoId))
            {
                AddIsBusy();

                try
                {
                    data = await VMService.DataService.VesselEnvManService.GetAttributesByItemCodeId(enoId, cancellationToken);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            // Picks the first attribute whose LookupCode is the attachment-type key and whose
            // LongDescription equals the NA key of EnvironmentAttachmentMandatoryType.
            AttachmentMandatoryObject = data == null ? null : data.FirstOrDefault(x => x.LookupCode == EnvironmentAttributeLookup.EnvironmentAttachmentType.GetKeyValue()
                                                                                                            && x.LongDescription == EnvironmentAttachmentMandatoryType.NA.GetKeyValue());
        }

        /// <summary>
        /// Runs at load and, through OnDischargeMethodChanged, each time the discharge method
        /// changes. The request uses the current discharge type and method.
        /// </summary>
        private async Task GetWasteTypeList(CancellationToken token)
        {
            AddIsBusy();

            List<Lookup> response = null;
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetCargoWasteType(new GetCargoWasteTypeRequest
                {
                    DischargeType = GetDischargeType(),
                    Method = GetDischargeMethod()
                },
                    token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // An empty or cancelled response leaves WasteTypeList, the selected waste type and the
            // transfer methods as they were.
            if (response != null && response.Any())
            {
                WasteTypeList = new List<Lookup>(response);

                // A saved record gets its stored waste type back by Identifier; otherwise the
                // first waste type is selected. The transfer method lookup then depends on this
                // selection.
                if (_cleaningDischargeDetail != null && _cleaningDischargeDetail.OilRecordModel != null && !string.IsNullOrWhiteSpace(_cleaningDischargeDetail.OilRecordModel.WasteTypeCodeId))
                {
                    _cleaningDischargeDetail.WasteDischarge.WasteTypeLookup = WasteTypeList.FirstOrDefault(t => t.Identifier == _cleaningDischargeDetail.OilRecordModel.WasteTypeCodeId);
                }
                else
                {
                    _cleaningDischargeDetail.WasteDischarge.WasteTypeLookup = WasteTypeList.FirstOrDefault();
                }

                // Transfer methods are looked up for the waste type just selected, using the
                // current cancellation token.
                await UpdateListTransferMethodByBoolean(GetCurrentCancellationToken());
            }
        }

        /// <summary>
        /// When there is no discharge detail yet, Ocean is used as the method for the waste type
        /// request.
        /// </summary>
        private DischargeMethod GetDischargeMethod()
        {
            if (_cleaningDischargeDetail != null && _cleaningDischargeDetail.WasteDischarge != null)
            {
                return _cleaningDischargeDetail.WasteDischarge.DischargeMethod;
            }

            return DischargeMethod.Ocean;
        }

        /// <summary>
        /// Asks for the oil item sub-codes of the selected waste type: EnoCode is that lookup's
        /// Description and EnoType is the discharge type key converted to an int. Without a
        /// selected waste type, no call is made.
        /// </summary>
        private async Task UpdateListTransferMethodByBoolean(CancellationToken token)
        {
            List<OilItems> response = null;

            AddIsBusy();
            try
            {
                if (_cleaningDischargeDetail != null && _cleaningDischargeDetail.WasteDischarge != null
                    && _cleaningDischargeDetail.WasteDischarge.WasteTypeLookup != null)
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.GetOilItemSubCode(new GetOilItemSubCodeRequest()
                    {
                        EnoCode = _cleaningDischargeDetail.WasteDischarge.WasteTypeLookup.Description,
                        EnoType = Convert.ToInt32(GetDischargeType().GetKeyValue())
                    }, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Port records keep only items applicable at port, and sea records only items
            // applicable at sea; if both flags were set, an item would have to match both.
            if (response != null && _cleaningDischargeDetail.WasteDischarge != null)
            {
                if (_cleaningDischargeDetail.WasteDischarge.IsDischargeAtPort)
                { response = response.Where(x => x.ApplicableAtport).ToList(); }
                if (_cleaningDischargeDetail.WasteDischarge.IsDischargeAtSea)
                { response = response.Where(x => x.ApplicableAtSea).ToList(); }
                TransferMethodByBoolean = new SpecialisedObservableCollection<OilItemsViewModel>(NavigationContext, response.Select(x => new OilItemsViewModel(x, NavigationContext, false)));

                // Restores the saved sub-item by EnoId, or else selects the first item. Through
                // the setter, this sets ShowReceiverAndQuantity and the attachment flag.
                if (_cleaningDischargeDetail != null && _cleaningDischargeDetail.OilRecordModel != null && !string.IsNullOrWhiteSpace(_cleaningDischargeDetail.OilRecordModel.WasteTypeSubItemId))
                {
                    SelectedTransferMethod = TransferMethodByBoolean.FirstOrDefault(t => t.EnoId == _cleaningDischargeDetail.OilRecordModel.WasteTypeSubItemId);
                }
                else
                {
                    SelectedTransferMethod = TransferMethodByBoolean.FirstOrDefault();
                }
            }
            else
            {
                // With no response, the list is emptied, but SelectedTransferMethod keeps its
                // current value.
                TransferMethodByBoolean = new SpecialisedObservableCollection<OilItemsViewModel>(NavigationContext);
            }

            // Rebuilds the slop rows for the current mode even when the selection did not change,
            // because the setter runs its handler only on a change.
            UpdateSlopTankList();
        }

        /// <summary>
        /// Without a parameter, the waste type and sub-code requests default to cleaning of ship
        /// and ballast tanks.
        /// </summary>
        private DischargeType GetDischargeType()
        {
            if (_param != null)
            {
                return _param.DischargedType;
            }

            return DischargeType.CleaningShipTanksandBallastTanks;
        }

        /// <summary>
        /// The collection is created only once, so the view keeps binding to the same instance.
        /// </summary>
        private void InitialiseTankDetailsList()
        {
            if (_tankDetailList == null)
            {
                TankDetailsList = new SpecialisedObservableCollection<WasteTankDetailsResponseViewModel>(NavigationContext);
            }
        }

        private void InitialiseSlopTankList()
        {
            if (_slopTankList == null)
            {
                SlopTankList = new SpecialisedObservableCollection<TanksWashingTransferredViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// Loaded cargo tanks are appended to TankDetailsList. Each row's PropertyChanged refreshes
        /// the Save state, and its quantity callback recomputes BallastTankQuantity.
        /// </summary>
        private async Task GetTankList(CancellationToken token)
        {
            var request = GetWasteTankDetailsRequest();

            AddIsBusy();
            List<WasteTankDetailsResponse> response = null;

            try
            {
                // A null request (no vessel id) skips the service call, so no rows are added.
                if (request != null)
                {
                    response = await VMService.DataService.VesselEnvManService.GetWasteTankDetails(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                TankDetailsList.AddRange(response.Select(x => new WasteTankDetailsResponseViewModel(x, NavigationContext)));

                // Works on a snapshot taken with ToList, so the handlers are attached to exactly
                // the rows present after AddRange.
                TankDetailsList.ToList().ForEach(x =>
                {
                    x.PropertyChanged += OnPropertyChanged;
                    x.OnInitialiQuantityValueChanged = OnInitialQuantityChanged;
                });
            }
        }

        /// <summary>
        /// Only caches the response; rows for SlopTankList are built later, when a transfer method
        /// is chosen.
        /// </summary>
        private async Task GetSlopTankList(CancellationToken token)
        {
            var request = GetSlopTankDetailsRequest();

            AddIsBusy();

            try
            {
                if (request != null)
                {
                    _slopTanks = await VMService.DataService.VesselEnvManService.GetWasteTankDetails(request, token);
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

        /// <summary>
        /// Slop rows are always cleared first. They are added back only when the receiver/quantity
        /// entry is hidden, so the two entry modes never show at the same time.
        /// </summary>
        private void UpdateSlopTankList()
        {
            if (ShowReceiverAndQuantity)
            {
                ClearSlopTanks();
            }
            else
            {
                ClearSlopTanks();

                AddSlopTanks();
            }
        }

        /// <summary>
        /// Each call builds new row view models from the cached responses, so values typed into the
        /// rows being replaced are not carried over.
        /// </summary>
        private void AddSlopTanks()
        {
            if (_slopTanks != null && _slopTanks.Any() && _slopTankList != null)
            {
                SlopTankList.AddRange(_slopTanks.Select(x => new TanksWashingTransferredViewModel(x, NavigationContext)));

                SlopTankList.ToList().ForEach(x =>
                {
                    // Edits to a slop row re-evaluate CanSave through OnPropertyChanged.
                    x.PropertyChanged += OnPropertyChanged;
                });
            }
        }

        /// <summary>
        /// Handlers are detached before Cleanup, so cleared rows no longer affect the Save state;
        /// the collection instance itself is kept for AddSlopTanks.
        /// </summary>
        private void ClearSlopTanks()
        {
            if (_slopTankList != null && _slopTankList.Any())
            {
                _slopTankList.ToList().ForEach(tank =>
                    {
                        tank.PropertyChanged -= OnPropertyChanged;
                    });

                _slopTankList.Cleanup();
            }
        }

        /// <summary>
        /// Returns null without a vessel id. TankTypes holds one CargoTanks entry unless the
        /// event's TankTypeList contains the cargo key, in which case the matching entries are
        /// used. Example: TankTypeList null → [CargoTanks].
        /// </summary>
        private WasteTankDetailsRequest GetWasteTankDetailsRequest()
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                var request = new WasteTankDetailsRequest
                {
                    TankTypes = (_selectedEventTypeDetails == null || _selectedEventTypeDetails.TankTypeList == null || !_selectedEventTypeDetails.TankTypeList.Any(x => x == TankType.CargoTanks.GetKeyValue()))
                    ? new List<TankTypeDetailRequest>() { new TankTypeDetailRequest { TankTypeId = TankType.CargoTanks.GetKeyValue() } } : _selectedEventTypeDetails.TankTypeList.Where(x => x == TankType.CargoTanks.GetKeyValue()).Select(x => new TankTypeDetailRequest { TankTypeId = x }).ToList(),
                    VesselId = _vesselId,
                };

                // In edit or view mode, the request names this discharge as a TankCleaning source,
                // so the tanks returned belong to the saved record.
                if (_param.IsEditMode || _param.IsViewMode)
                {
                    request.SourceId = _param.WasteDischargeId;
                    request.SourceType = InternalDischargeSourceType.TankCleaning.GetKeyValue();
                }

                return request;
            }

            return null;
        }

        /// <summary>
        /// Mirrors GetWasteTankDetailsRequest but for the SLOPTanks type; for example, a
        /// TankTypeList without the slop key gives the single entry [SLOPTanks].
        /// </summary>
        private WasteTankDetailsRequest GetSlopTankDetailsRequest()
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                var request = new WasteTankDetailsRequest
                {
                    TankTypes = (_selectedEventTypeDetails == null || _selectedEventTypeDetails.TankTypeList == null || !_selectedEventTypeDetails.TankTypeList.Any(x => x == TankType.SLOPTanks.GetKeyValue()))
                    ? new List<TankTypeDetailRequest>() { new TankTypeDetailRequest { TankTypeId = TankType.SLOPTanks.GetKeyValue() } } : _selectedEventTypeDetails.TankTypeList.Where(x => x == TankType.SLOPTanks.GetKeyValue()).Select(x => new TankTypeDetailRequest { TankTypeId = x }).ToList(),
                    VesselId = _vesselId
                };

                // Edit and view link the slop request to the saved discharge in the same way as
                // the cargo request.
                if (_param.IsEditMode || _param.IsViewMode)
                {
                    request.SourceId = _param.WasteDischargeId;
                    request.SourceType = InternalDischargeSourceType.TankCleaning.GetKeyValue();
                }

                return request;
            }

            return null;
        }

        /// <summary>
        /// A copy gets no SourceId, so it starts without linked attachments. All three edit
        /// permissions share CanUpdateAttachment, and the category and EtxId are fixed for this
        /// event.
        /// </summary>
        private void InitialiseFileAttachments()
        {
            if (Items == null)
            {
                Items = new Attachments.DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters()
                {
                    SourceId = (_param != null && !_param.CopyDischarge) ? _param.WasteDischargeId : null,
                    VesselId = _vesselId,
                    IsAuditLog = true,
                    DocumentSubModule = SubModule.DRS,
                    CanAddFunc = CanUpdateAttachment,
                    CanDeleteFunc = CanUpdateAttachment,
                    CanEditFunc = CanUpdateAttachment,
                    Category = DocumentCategory.CleaningOfCargoTanks,
                    EtxId = "GLAS00000083"
                });

                // Adding or removing attachments re-evaluates CanSave.
                Items.OnDocumentCollectionChanged += RaiseCommandChanges;
            }

            // Existing attachments are loaded only for a saved record that is not being copied; a
            // new or copied record starts empty.
            if (_param != null && !string.IsNullOrWhiteSpace(_param.WasteDischargeId) && !_param.CopyDischarge)
            {
                Items.Refresh();
            }
        }

        /// <summary>
        /// Adding, editing and deleting attachments are all blocked in view mode and allowed
        /// otherwise.
        /// </summary>
        private bool CanUpdateAttachment(object arg)
        {
            return !IsViewMode;
        }

        /// <summary>
        /// Loads the saved detail when a discharge id exists; otherwise it builds a new detail with
        /// defaults. Either way, ExternalChanges refreshes the Save state.
        /// </summary>
        private async Task GetCleaningTankAndDischargeBallastDetail(CancellationToken token)
        {
            AddIsBusy();
            CleaningTankAndDischargeBallastDetail response = null;

            try
            {
                if (_param != null && !string.IsNullOrWhiteSpace(_param.WasteDischargeId))
                {
                    response = await VMService.DataService.VesselEnvManService.GetCleaningTankAndDischargeBallastDetail(_param.WasteDischargeId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null)
            {
                CleaningDischargeDetail = new CleaningTankAndDischargeBallastDetailViewModel(response, NavigationContext, false)
                {
                    ExternalChanges = RaiseCommandChanges
                };

                if (_cleaningDischargeDetail != null && _cleaningDischargeDetail.OilRecordModel != null)
                {
                    // The field is written and the change raised by hand, which skips
                    // OnBallastTankQuantityChanged, so loading a saved quantity does not mark the
                    // screen dirty.
                    _ballastTankQuantity = _cleaningDischargeDetail.OilRecordModel.DischargedQuantity;
                    RaisePropertyChanged(() => BallastTankQuantity);
                }
            }
            else
            {
                CleaningDischargeDetail = new CleaningTankAndDischargeBallastDetailViewModel(NavigationContext, false)
                {
                    ExternalChanges = RaiseCommandChanges
                };

                if (CleaningDischargeDetail.WasteDischarge != null)
                {
                    // Seconds are dropped; for example, 14:37:52 becomes 14:37:00.
                    var now = DateTime.Now;
                    CleaningDischargeDetail.WasteDischarge.StartDate = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, 0);
                    // Sea-applicable events default to Ocean, all others to PortReception.
                    CleaningDischargeDetail.WasteDischarge.DischargeMethod = _param.ApplicableForSea ? DischargeMethod.Ocean : DischargeMethod.PortReception;
                    // These callbacks are set only for new records: changing the method reloads
                    // the waste types, and changing the start date reloads the voyage.
                    CleaningDischargeDetail.WasteDischarge.OnSewageDischargeMethodChanged = OnDischargeMethodChanged;
                    CleaningDischargeDetail.WasteDischarge.DischargeTypeSelected = GetDischargeType();
                    CleaningDischargeDetail.WasteDischarge.VesselId = _vesselId;
                    CleaningDischargeDetail.WasteDischarge.StartDateChanged = OnStartDateChanged;
                    if (CleaningDischargeDetail.WasteDischarge.Entity != null)
                    {
                        CleaningDischargeDetail.WasteDischarge.Entity.DischargeType = GetDischargeType();
                    }
                }
            }

            if (_cleaningDischargeDetail != null)
            {
                // Both handlers are removed again in CleanupObjects.
                _cleaningDischargeDetail.PropertyChanged += OnPropertyChanged;
                _cleaningDischargeDetail.SaveExecuted += SaveExecuted;
            }
        }

        private void OnStartDateChanged()
        {
            var task = GetVoyageDetailsAsync(GetCurrentCancellationToken());
        }

        /// <summary>
        /// e.Data true means the detail saved. The new discharge id is read from the saved entity,
        /// or is null if the entity or its WasteDischargeDetail is missing. On failure, a "Failed
        /// to save …" warning is shown and the screen stays open.
        /// </summary>
        private void SaveExecuted(object sender, EventArgs<bool> e)
        {
            if (e != null && e.Data && sender is CleaningTankAndDischargeBallastDetailViewModel)
            {
                var dischargeId = ((CleaningTankAndDischargeBallastDetailViewModel)sender).Entity == null ||
                                  ((CleaningTankAndDischargeBallastDetailViewModel)sender).Entity.WasteDischargeDetail == null
                                 ? null
                                 : ((CleaningTankAndDischargeBallastDetailViewModel)sender).Entity.WasteDischargeDetail.DischargeId;

                var task = UploadAttachments(dischargeId);
            }
            else
            {
                var dischargeType = GetDischargeType().GetDescription();
                var message = "Failed to save " + dischargeType + ".";
                VMService.DialogService.AlertOnUI(MessageType.Warning, message);
            }
        }

        /// <summary>
        /// Attachments are uploaded only when there is a discharge id and an attachment collection.
        /// The screen then clears its dirty state, releases its objects and closes, whatever the
        /// upload result.
        /// </summary>
        private async Task UploadAttachments(string dischargeId)
        {
            bool response = false;

            AddIsBusy();

            try
            {
                if (!string.IsNullOrWhiteSpace(dischargeId) && _items != null)
                {
                    response = await Items.UploadAttachments(_vesselId, dischargeId,
                        DocumentCategory.CleaningOfCargoTanks, null);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            ClearIsDirty();
            CleanupObjects();
            CloseAfterSave();

            if (response)
            {
                // Sent only when the upload reported success.
                Messenger.Default.Send<string>(null, "EnvironmentAttachmentUploaded");
            }

            if (_param != null && !string.IsNullOrWhiteSpace(_param.ParentId))
            {
                // The parent screen, if one was named in ParentId, receives the new discharge id
                // on that token.
                Messenger.Default.Send(dischargeId, _param.ParentId);
            }

            // An existing record that is not a copy reports Updated; a new record or a copy
            // reports Added. Example: WasteDischargeId set and CopyDischarge true → Added.
            Messenger.Default.Send(new Data.DischargeEntityChangeMessage(dischargeId, GetDischargeType(), !string.IsNullOrWhiteSpace(_param.WasteDischargeId) && !IsCopyWaste() ? ChangeTypes.Updated : ChangeTypes.Added));
        }

        /// <summary>
        /// Discharge-method callback from new records; it reloads the waste types without awaiting
        /// them.
        /// </summary>
        private void OnDischargeMethodChanged()
        {
            var task = GetWasteTypeList(GetCurrentCancellationToken());
        }

        /// <summary>
        /// Shared handler for the detail and all child rows: any change only re-evaluates command
        /// state.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Fetches waste types for an explicit method. The current list is emptied first and
        /// replaced only when the response has items, so an empty response leaves an empty list.
        /// </summary>
        private async Task GetOilWasteTypeAsync(DischargeMethod dischargeMethod, CancellationToken token)
        {
            AddIsBusy();
            List<Lookup> response = null;

            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetCargoWasteType(new GetCargoWasteTypeRequest
                {
                    DischargeType = _param.DischargedType,
                    Method = dischargeMethod
                },
                    token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (WasteTypeList != null)
            {
                WasteTypeList.Clear();
            }

            if (response != null && response.Any())
            {
                WasteTypeList = new List<Lookup>(response);
            }
        }

        /// <summary>
        /// The header view model is created once and then refreshed for the given vessel, inside
        /// the busy counter.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// Any previous voyage is released, even when the new call is cancelled or returns nothing,
        /// in which case VoyageDetails stays null.
        /// </summary>
        private async Task GetVoyageDetailsAsync(CancellationToken token)
        {
            var request = GetVoyageDetailRequest();
            VesselVoyageResponse response = null;
            AddIsBusy();

            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetVoyageDetailsForHeader(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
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
        /// The voyage is looked up for the discharge start date, or for now if there is no
        /// discharge yet; without a vessel id, the request is null.
        /// </summary>
        private VesselVoyageRequest GetVoyageDetailRequest()
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                return new VesselVoyageRequest
                {
                    SelectedDate = _cleaningDischargeDetail != null &&
                                   _cleaningDischargeDetail.WasteDischarge != null ? _cleaningDischargeDetail.WasteDischarge.StartDate : DateTime.Now,
                    VesselId = _vesselId,
                };
            }

            return null;
        }

        /// <summary>
        /// Asks for the lock date of the approved electronic logbook. The date and its message are
        /// set only when a date comes back, so the earlier values remain otherwise.
        /// </summary>
        private async Task GetElectronicLogbookLockDateAsync(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                var request = new EnvironmentalLogbookDetail
                {
                    VesselId = _vesselId,
                    StatusId = EnvironmentalStatus.Approved.GetKeyValue(),
                    LogbookTypeId = EnvironmentalManagerLogbookType.ElectronicLogbook.GetKeyValue()
                };

                EnvironmentalLogbookDetail response = null;
                AddIsBusy();

                try
                {
                    response = await VMService.DataService.VesselEnvManService.GetEnvironmentalLogbookLockDate(request,
                        GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (response != null && response.LogbookLockDate.HasValue)
                {
                    ElectronicLockDate = response.LogbookLockDate;
                    // The message uses the long date format of the current culture.
                    CutOffDateMessage =
                        string.Format(
                            "The {0} has been approved till {1}. No past dated entries can be added.",
                            EnvironmentalManagerLogbookType.ElectronicLogbook.GetDescription(),
                            ElectronicLockDate.Value.ToLongDateString());
                }
            }
        }

        /// <summary>
        /// The current list is emptied and replaced only when locations come back.
        /// </summary>
        private async Task GetPreviousLocationList(CancellationToken token)
        {
            List<string> response = null;
            AddIsBusy();

            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetAdvanceNotificationLocation(token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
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

        private bool IsCopyWaste()
        {
            return _param != null && _param.CopyDischarge;
        }

        private void InitialiseLatitudeLongitudeTransferMethodLookups()
        {
            LatitudeDirectionList = new List<string> { "N", "S" };

            LongitudeDirectionList = new List<string> { "E", "W" };
        }

        /// <summary>
        /// Navigates only when the header has both a vessel name and an id.
        /// </summary>
        private void NavigateVesselDetails()
        {
            if (VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null &&
                !string.IsNullOrWhiteSpace(VesselHeaderDetail.VesselDetail.Name) &&
                !string.IsNullOrWhiteSpace(VesselHeaderDetail.VesselDetail.Id))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigateItem(
                    VesselHeaderDetail.VesselDetail.Id, true, false);
            }
        }

        /// <summary>
        /// Save is enabled when any part has unsaved changes: the screen, the detail, the
        /// attachments, a cargo or slop row, or an additional detail. For example, ticking one tank
        /// as cleaned makes that row dirty and enables Save.
        /// </summary>
        private bool CanSave()
        {
            return
                IsDirty ||
                (_cleaningDischargeDetail != null && _cleaningDischargeDetail.IsDetailsDirty()) ||
                (_items != null && (_items.IsDirty || _items.Any(item => item.IsDirty))) ||
                (_tankDetailList != null && _tankDetailList.Any(tank => tank.IsDirty)) ||
                (_slopTankList != null && _slopTankList.Any(tank => tank.IsDirty)) ||
                (_additionalDetalControlList != null && _additionalDetalControlList.Any(d => d.IsDirty));
        }

        /// <summary>
        /// Runs only after validation passes; the save itself is asynchronous, and its result
        /// arrives through SaveExecuted.
        /// </summary>
        private void Save()
        {
            if (Validate())
            {
                // Asks only when attachments are expected and none is left undeleted. The save
                // then runs only if the dialog returns an explicit true; false or null cancels it.
                if (AttachmentMandatoryObject != null && Items != null && !Items.Any(x => !x.IsDeleted))
                {
                    VMService.DialogService.Confirm(
                       "A discharge or service report is expected for this Event.\nSave without adding an attachment?",
                       confirmed =>
                       {
                           if (confirmed.HasValue && confirmed.Value)
                           {
                               SetSave();
                               var saveTask = SaveAsync();
                           }
                       });
                }
                else
                {
                    SetSave();
                    var task = SaveAsync();
                }
            }
        }

        /// <summary>
        /// Copies the screen's state into the detail before it saves. Only dirty tank rows are
        /// sent, and additional details are all sent.
        /// </summary>
        private void SetSave()
        {
            if (CleaningDischargeDetail != null)
            {
                if (_tankDetailList != null && _tankDetailList.Any(t => t.IsDirty))
                {
                    var tankList = _tankDetailList.Where(t => t.IsDirty)
                        .Select(t => t.Entity).ToList();

                    tankList.ForEach(x =>
                    {
                        // Cargo tanks are recorded by count; a dirty tank that is no longer ticked
                        // as cleaned is sent with IsDeleted set.
                        x.EalIdMethodType = InternalDischargeTankIdentity.Count.GetKeyValue();
                        if (!x.IsCleanedTank)
                        {
                            x.IsDeleted = true;
                        }
                    });

                    _cleaningDischargeDetail.AddCargoTanks(tankList);
                }

                if (_slopTankList != null && _slopTankList.Any(t => t.IsDirty))
                {
                    var slopTankList = _slopTankList.Where(t => t.IsDirty)
                        .Select(t => t.Entity).ToList();

                    slopTankList.ForEach(x =>
                    {
                        // Slop tanks are recorded by quantity. A row that already has an EidId and
                        // whose quantity was cleared is marked deleted; a new row with no quantity
                        // is sent without that flag.
                        x.EalIdMethodType = InternalDischargeTankIdentity.Quantity.GetKeyValue();
                        if (!string.IsNullOrWhiteSpace(x.EidId) && !x.InitialQty.HasValue)
                        {
                            x.IsDeleted = true;
                        }
                    });

                    _cleaningDischargeDetail.AddSlopTanks(slopTankList);
                }

                if (_additionalDetalControlList != null && _additionalDetalControlList.Any())
                {
                    _cleaningDischargeDetail.AddAdditionalDetails(_additionalDetalControlList.Select(t => t.Entity).ToList());
                }

                // Writes the chosen transfer method and waste type codes, plus the quantity, into
                // the oil record; a missing choice writes null.
                if (CleaningDischargeDetail.OilRecordModel != null)
                {
                    CleaningDischargeDetail.OilRecordModel.WasteTypeSubItemCode = _selectedTransferMethod != null ? _selectedTransferMethod.EnoDescription : null;
                    CleaningDischargeDetail.OilRecordModel.WasteTypeSubItemId = _selectedTransferMethod != null ? _selectedTransferMethod.EnoId : null;
                    CleaningDischargeDetail.OilRecordModel.WasteTypeCodeId = (CleaningDischargeDetail.WasteDischarge != null && CleaningDischargeDetail.WasteDischarge.WasteTypeLookup != null) ? CleaningDischargeDetail.WasteDischarge.WasteTypeLookup.Identifier : null;
                    CleaningDischargeDetail.OilRecordModel.WasteTypeCode = (CleaningDischargeDetail.WasteDischarge != null && CleaningDischargeDetail.WasteDischarge.WasteTypeLookup != null) ? CleaningDischargeDetail.WasteDischarge.WasteTypeLookup.Description : null;
                    CleaningDischargeDetail.OilRecordModel.DischargedQuantity = _ballastTankQuantity;
                }

                if (_cleaningDischargeDetail.WasteDischarge != null)
                {
                    _cleaningDischargeDetail.WasteDischarge.EnoId = _selectedTransferMethod != null ? _selectedTransferMethod.EnoId : null;
                    _cleaningDischargeDetail.WasteDischarge.EnoTypeCode = _selectedTransferMethod != null ? _selectedTransferMethod.EnoDescription : null;
                }
                // The detail's own SetSave is called after all the collections and codes above
                // have been handed over.
                _cleaningDischargeDetail.SetSave();
            }
        }

        /// <summary>
        /// The busy counter covers only the detail save; the upload and close follow from
        /// SaveExecuted.
        /// </summary>
        private async Task SaveAsync()
        {
            AddIsBusy();

            if (_cleaningDischargeDetail != null)
            {
                await _cleaningDischargeDetail.Save();
            }

            RemoveIsBusy();
        }

        /// <summary>
        /// Called by each cargo row's quantity callback. It sums the tanks that have a value; for
        /// example, 12.5, 7 and blank give 19.5, and all blank gives null. Assigning through the
        /// setter marks the screen dirty.
        /// </summary>
        private void OnInitialQuantityChanged()
        {
            BallastTankQuantity = null;

            if (_tankDetailList != null && _tankDetailList.Any(tank => tank.InitialQty.HasValue))
            {
                BallastTankQuantity = _tankDetailList.Where(tank => tank.InitialQty.HasValue)
                    .Sum(tank => tank.InitialQty.Value);
            }
        }

        /// <summary>
        /// Saved records are queried by vessel, source id and source type, while new records are
        /// queried by the discharge type id.
        /// </summary>
        private async Task GetAdditionalDetails(CancellationToken token)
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
            if (_param != null && (_param.IsEditMode || _param.IsViewMode))
            {
                request.VesselId = _vesselId;
                request.SourceId = _param.WasteDischargeId;
                request.SourceType = AdditionalDetailSourceType.WasteDischargeDetail.GetKeyValue();
            }
            else
            {
                request.EntId = _param.DischargedTypeId;
            }

            List<EnvironmentAdditionalDetailEventMappingResponse> response = null;

            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselEnvManService.GetEnvManAdditionalDetaillsMapping(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                // For new records, each item is given the source type and vessel id, so it can be
                // saved against the new discharge.
                if (_param != null && string.IsNullOrWhiteSpace(_param.WasteDischargeId))
                {
                    response.ForEach(item =>
                    {
                        item.SourceType = AdditionalDetailSourceType.WasteDischargeDetail.GetKeyValue();
                        item.VesselId = _vesselId;
                    });
                }

                // Rows are shown in EamSortNo order, and each row takes the screen's view mode.
                AdditionalDetalControlList.AddRange(response.OrderBy(x => x.EamSortNo).Select(x => new EnvironmentAdditionalDetailEventMappingResponseViewModel(x, NavigationContext, false)
                {
                    IsViewMode = IsViewMode
                }));

                AdditionalDetalControlList.ToList().ForEach(x =>
                {
                    x.PropertyChanged += OnPropertyChanged;
                    // Each row gets its starting state set right after loading and after its
                    // handler is attached.
                    x.SetStartMarkDirty();
                });
            }
        }

        /// <summary>
        /// Releases the save-related state. It is used both after a save and by Cleanup, and it
        /// unsubscribes every handler this class attached before cleaning up and dropping each
        /// object.
        /// </summary>
        private void CleanupObjects()
        {
            if (_cleaningDischargeDetail != null)
            {
                _cleaningDischargeDetail.PropertyChanged -= OnPropertyChanged;
                _cleaningDischargeDetail.SaveExecuted -= SaveExecuted;
                _cleaningDischargeDetail.Cleanup();
                _cleaningDischargeDetail = null;
            }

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
                TankDetailsList.ToList().ForEach(x => { x.PropertyChanged -= OnPropertyChanged; });

                TankDetailsList.Cleanup();
                TankDetailsList = null;
            }

            if (_slopTankList != null)
            {
                _slopTankList.ToList().ForEach(x => { x.PropertyChanged -= OnPropertyChanged; });

                _slopTankList.Cleanup();
                _slopTankList = null;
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
                    x.PropertyChanged -= OnPropertyChanged;
                });

                AdditionalDetalControlList.Cleanup();
                AdditionalDetalControlList = null;
            }
        }

        /// <summary>
        /// Also releases the lookup lists, the selected method, the locations and the commands,
        /// then lets the base class clean up.
        /// </summary>
        public override void Cleanup()
        {
            CleanupObjects();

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

            if (_selectedTransferMethod != null)
            {
                _selectedTransferMethod.Cleanup();
                _selectedTransferMethod = null;
            }

            if (_cleaningDischargeDetail != null)
            {
                _cleaningDischargeDetail.Cleanup();
                _cleaningDischargeDetail = null;
            }

            if (_previousLocationList != null)
            {
                _previousLocationList.Clear();
                _previousLocationList = null;
            }

            // The commands are dropped; the getters would build new ones if they were read again.
            _saveCommand = null;
            _navigateVesselDetailsCommand = null;

            base.Cleanup();
        }
    }
}
