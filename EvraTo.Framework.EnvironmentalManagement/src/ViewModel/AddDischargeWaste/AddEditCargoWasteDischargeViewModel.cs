/*
 * Drives the screen that adds, edits or copies a cargo waste discharge record for one vessel.
 * Refresh picks one of two paths. With a discharge id it loads the stored record; without one it
 * builds a blank record. Either way it starts async loads of tanks, waste types, voyage, vessel
 * header, locations and auto-approval status. These loads share one cancellation token and a busy
 * counter. Picking a waste type reloads the transfer methods, and picking a method sets visibility
 * flags that the child models read through delegates to decide which fields they validate. Saving
 * validates, asks for confirmation and saves the record; the SaveExecuted event then uploads
 * attachments, notifies other screens through the messenger and closes.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.AddDischargeWaste
{
    /// <summary>
    /// View model for the Add/Edit Cargo Waste Discharge.
    /// </summary>
    /// <seealso cref="EvraTo.Framework.Common.ViewModel.BaseNavigationViewModel" />
    public class AddEditCargoWasteDischargeViewModel : BaseNavigationViewModel
    {
        #region Private members

        /// <summary>
        /// The vessel identifier.
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// The parameter.
        /// </summary>
        private EnvironmentalManagementParameter _param;

        /// <summary>
        /// The is entity created
        /// </summary>
        private bool _isEntityCreated;

        /// <summary>
        /// The is initialised.
        /// </summary>
        private bool _isinitialised;

        /// <summary>
        /// The is from approve popup
        /// </summary>
        private bool _isFromApprovePopup;

        /// <summary>
        /// The is auto approval.
        /// </summary>
        private bool _isAutoApproval;

        /// <summary>
        /// The vessel header detail.
        /// </summary>
        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        /// <summary>
        /// The voyage details
        /// </summary>
        private VesselVoyageResponseViewModel _voyageDetails;

        /// <summary>
        /// The cargo discharge
        /// </summary>
        private CargoDischargeDetailViewModel _cargoDischarge;

        /// <summary>
        /// The latitude direction list
        /// </summary>
        private List<string> _latitudeDirectionList;

        /// <summary>
        /// The longitude direction list
        /// </summary>
        private List<string> _longitudeDirectionList;

        /// <summary>
        /// The is tanks detail visible
        /// </summary>
        private bool _isTanksDetailVisible;

        /// <summary>
        /// The is tank detail visible
        /// </summary>
        private bool _isTankDetailVisible;

        /// <summary>
        /// The is latitude/longitude visible
        /// </summary>
        private bool _isLatLongVisible;

        /// <summary>
        /// The receiver visible
        /// </summary>
        private bool _isReceiverVisible;

        /// <summary>
        /// The only qty visible
        /// </summary>
        private bool _isOnlyQtyVisible;

        /// <summary>
        /// The add discharge qty
        /// </summary>
        private bool _addDischargeQty;

        /// <summary>
        /// The transfer method
        /// </summary>
        private SpecialisedObservableCollection<OilItemsViewModel> _transferMethodByBoolean;

        /// <summary>
        /// The selected transfer method
        /// </summary>
        private OilItemsViewModel _selectedTransferMethodMethod;

        /// <summary>
        /// The from tank list
        /// </summary>
        private List<VesDischargeTankDetail> _fromTankList;

        /// <summary>
        /// The to tank list
        /// </summary>
        private List<VesDischargeTankDetail> _toTankList;

        /// <summary>
        /// The cargo waste type list
        /// </summary>
        private SpecialisedObservableCollection<Lookup> _cargoWasteTypeList;

        /// <summary>
        /// The previous location list
        /// </summary>
        private SpecialisedObservableCollection<string> _previousLocationList;

        /// <summary>
        /// The crew lookup
        /// </summary>
        private OnBoardCrewLookupControlViewModel _crewLookup;

        /// <summary>
        /// The items
        /// </summary>

        private DocumentDetailCollectionViewModel _items;

        /// <summary>
        /// The transfer label
        /// </summary>
        private string _transferLabel;

        /// <summary>
        /// The remaining label
        /// </summary>
        private string _remainingLabel;


        /// <summary>
        /// SaveCommand
        /// </summary>
        private RelayCommand _saveCommand;

        /// <summary>
        /// CopyLatLongCommand
        /// </summary>
        private RelayCommand _copyLatLongCommand;

        #endregion

        #region Public Properties

        /// <summary>
        /// Get or set the IsFromApprovePopup
        /// </summary>
        public bool IsFromApprovePopup
        {
            get { return _isFromApprovePopup; }
            set { Set(() => IsFromApprovePopup, ref _isFromApprovePopup, value); }
        }

        /// <summary>
        /// Get or set the IsAutoApproval
        /// </summary>
        public bool IsAutoApproval
        {
            get { return _isAutoApproval; }
            set { Set(() => IsAutoApproval, ref _isAutoApproval, value); }
        }

        /// <summary>
        /// Gets or sets the vessel header detail.
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        /// <summary>
        /// Gets or sets the voyage details.
        /// </summary>
        public VesselVoyageResponseViewModel VoyageDetails
        {
            get { return _voyageDetails; }
            set { Set(() => VoyageDetails, ref _voyageDetails, value); }
        }

        /// <summary>
        /// Gets or sets the cargo waste.
        /// </summary>
        public CargoDischargeDetailViewModel CargoDischarge
        {
            get { return _cargoDischarge; }
            set { Set(() => CargoDischarge, ref _cargoDischarge, value); }
        }

        /// <summary>
        /// Get or set the latitude direction list
        /// </summary>
        public List<string> LatitudeDirectionList
        {
            get { return _latitudeDirectionList; }
            set { Set(() => LatitudeDirectionList, ref _latitudeDirectionList, value); }
        }

        /// <summary>
        /// Get or set the longitude direction list
        /// </summary>
        public List<string> LongitudeDirectionList
        {
            get { return _longitudeDirectionList; }
            set { Set(() => LongitudeDirectionList, ref _longitudeDirectionList, value); }
        }

        /// <summary>
        /// Get or set the is tanks detail visible
        /// </summary>
        public bool IsTanksDetailVisible
        {
            get { return _isTanksDetailVisible; }
            set { Set(() => IsTanksDetailVisible, ref _isTanksDetailVisible, value); }
        }

        /// <summary>
        /// Get or set the is tank detail visible
        /// </summary>
        public bool IsTankDetailVisible
        {
            get { return _isTankDetailVisible; }
            set { Set(() => IsTankDetailVisible, ref _isTankDetailVisible, value); }
        }

        /// <summary>
        /// Get or set the is latitude/longitude visible.
        /// </summary>
        public bool IsLatLongVisible
        {
            get { return _isLatLongVisible; }
            set { Set(() => IsLatLongVisible, ref _isLatLongVisible, value); }
        }

        /// <summary>
        /// Get or set the is receiver visible
        /// </summary>
        public bool IsReceiverVisible
        {
            get { return _isReceiverVisible; }
            set { Set(() => IsReceiverVisible, ref _isReceiverVisible, value); }
        }

        /// <summary>
        /// Get or set the is OnlyQty visible
        /// </summary>
        public bool IsOnlyQtyVisible
        {
            get { return _isOnlyQtyVisible; }
            set { Set(() => IsOnlyQtyVisible, ref _isOnlyQtyVisible, value); }
        }

        /// <summary>
        /// Get or sets the  add discharge qty.
        /// </summary>
        public bool AddDischargeQty
        {
            get { return _addDischargeQty; }
            set { Set(() => AddDischargeQty, ref _addDischargeQty, value); }
        }

        /// <summary>
        /// Get or set the transfer method by boolean
        /// </summary>
        public SpecialisedObservableCollection<OilItemsViewModel> TransferMethodByBoolean
        {
            get { return _transferMethodByBoolean; }
            set { Set(() => TransferMethodByBoolean, ref _transferMethodByBoolean, value); }
        }

        /// <summary>
        /// Get or set the selected transfer method
        /// </summary>
        public OilItemsViewModel SelectedTransferMethod
        {
            get { return _selectedTransferMethodMethod; }
            set
            {
                // Set returns true only when the value really changes, so assigning the item that
                // is already selected does not rerun OnSelectedTransferMethod or clear any entered
                // details.
                if (Set(() => SelectedTransferMethod, ref _selectedTransferMethodMethod, value))
                {
                    OnSelectedTransferMethod();
                }
            }
        }

        /// <summary>
        /// Get or set the from tank list
        /// </summary>
        public List<VesDischargeTankDetail> FromTankList
        {
            get { return _fromTankList; }
            set { Set(() => FromTankList, ref _fromTankList, value); }
        }

        /// <summary>
        /// Get or set the to tank list
        /// </summary>
        public List<VesDischargeTankDetail> ToTankList
        {
            get { return _toTankList; }
            set { Set(() => ToTankList, ref _toTankList, value); }
        }

        /// <summary>
        /// Get or set the cargo waste type list
        /// </summary>
        public SpecialisedObservableCollection<Lookup> CargoWasteTypeList
        {
            get { return _cargoWasteTypeList; }
            set { Set(() => CargoWasteTypeList, ref _cargoWasteTypeList, value); }
        }

        /// <summary>
        /// Get or set the previous location list
        /// </summary>
        public SpecialisedObservableCollection<string> PreviousLocationList
        {
            get { return _previousLocationList; }
            set { Set(() => PreviousLocationList, ref _previousLocationList, value); }
        }

        /// <summary>
        /// Gets the crew lookup.
        /// </summary>
        public OnBoardCrewLookupControlViewModel CrewLookup
        {
            get { return _crewLookup; }
            set { Set(() => CrewLookup, ref _crewLookup, value); }
        }

        /// <summary>
        /// Gets the documents.
        /// </summary>
        public DocumentDetailCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }

        /// <summary>
        /// Check is waste type code is not null.
        /// </summary>
        public bool IsWasteTypeCodeNotNull
        {
            // This value is computed and has no backing field, so it raises no notification of its
            // own. SetCargoDischargeDetailAsync and OnWasteTypeCodeChanged raise it by hand after
            // the waste type code may have changed. It is false when CargoDischarge or
            // OilRecordDetail is null, or when the code is blank.
            get { return CargoDischarge != null && CargoDischarge.OilRecordDetail != null && !string.IsNullOrWhiteSpace(CargoDischarge.OilRecordDetail.WasteTypeCode); }
        }

        /// <summary>
        /// Get or set the transfer label.
        /// </summary>
        public string TransferLabel
        {
            get { return _transferLabel; }
            set { Set(() => TransferLabel, ref _transferLabel, value); }
        }

        /// <summary>
        /// Get or set the remaining label.
        /// </summary>
        public string RemainingLabel
        {
            get { return _remainingLabel; }
            set { Set(() => RemainingLabel, ref _remainingLabel, value); }
        }

        /// <summary>
        /// Gets or sets the save command.
        /// </summary>
        /// <value>
        /// The save command.
        /// </value>
        public RelayCommand SaveCommand
        {
            get
            {
                // The command is built on first read and cached. Its CanExecute is re-queried
                // through RaiseCommandChanges. Cleanup sets the field to null, so a later read
                // builds a new command.
                return _saveCommand ??
                       (_saveCommand = new RelayCommand(SaveCargoWasteDischarge, CanSaveCargoWasteDischarge));
            }
        }

        /// <summary>
        /// Gets  the copy lat long command.
        /// </summary>
        public RelayCommand CopyLatLongCommand
        {
            get { return _copyLatLongCommand ?? (_copyLatLongCommand = new RelayCommand(CopyLatLong)); }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Default constructor
        /// </summary>
        public AddEditCargoWasteDischargeViewModel() : base(string.Empty, string.Empty, new ResourceIcon(""))
        {
            // The sample values are set only in the designer. At run time the constructor does
            // nothing beyond the base call; the real setup happens in Initialise and Refresh.
            if (IsInDesignMode)
            {
                const int initialQty = 20;
                const int dischargedQty = 15;
                const int latDeg = 12;
                const int latMin = 45;
                const int logDeg = 21;
                const int logMin = 54;

                // The direction lists must exist before the lines below, which take their first
                // entries ("N" for latitude, "E" for longitude).
                InitialiseLatitudeLongitudeDirection();
                this.CargoDischarge = new CargoDischargeDetailViewModel(NavigationContext);
                this.CargoDischarge.OilRecordDetail.BerthName = "Berth Name";
                this.CargoDischarge.OilRecordDetail.InitialQuantity = initialQty;
                this.CargoDischarge.OilRecordDetail.DischargedQuantity = dischargedQty;
                this.CargoDischarge.OilRecordDetail.OfficerFirstName = "Martin";
                this.CargoDischarge.OilRecordDetail.OfficerLastName = "Bob";
                this.CargoDischarge.OilRecordDetail.WasteTypeLookup = new Lookup { Description = "N", LongDescription = "Accidental or other exceptional discharge of oil" };
                this.CargoDischarge.WasteDischarge.DischargeMethod = DischargeMethod.Internal;
                this.CargoDischarge.WasteDischarge.EndDate = DateTime.Now.AddDays(-1);
                this.CargoDischarge.WasteDischarge.StartLatDirection = this.LatitudeDirectionList.First();
                this.CargoDischarge.WasteDischarge.StartLatitudeDeg = latDeg;
                this.CargoDischarge.WasteDischarge.StartLatitudeMin = latMin;
                this.CargoDischarge.WasteDischarge.StartLongDirection = this.LongitudeDirectionList.First();
                this.CargoDischarge.WasteDischarge.StartLongitudeDeg = logDeg;
                this.CargoDischarge.WasteDischarge.StartLongitudeMin = logMin;
                this.CargoDischarge.WasteDischarge.EndLatDirection = this.LatitudeDirectionList.First();
                this.CargoDischarge.WasteDischarge.EndLatitudeDeg = latDeg;
                this.CargoDischarge.WasteDischarge.EndLatitudeMin = latMin;
                this.CargoDischarge.WasteDischarge.EndLongDirection = this.LongitudeDirectionList.First();
                this.CargoDischarge.WasteDischarge.EndLongitudeDeg = logDeg;
                this.CargoDischarge.WasteDischarge.EndLongitudeMin = logMin;
                this.CargoDischarge.WasteDischarge.Remarks = "Remarks";
                this.CargoWasteTypeList = new SpecialisedObservableCollection<Lookup> { this.CargoDischarge.OilRecordDetail.WasteTypeLookup };
                this.Items = new DocumentDetailCollectionViewModel();
            }
        }

        /// <summary>
        /// Initialises member of the <see cref="BindableBase"/>.
        /// </summary>
        protected override void Initialise()
        {
            // The direction lists are built here, before any record is bound. The item code rule
            // is registered here too, so a missing transfer method is reported from the start.
            InitialiseLatitudeLongitudeDirection();
            CreateValidations();
        }

        /// <summary>
        /// Refresh the content.
        /// </summary>
        /// <param name="parameter">Parameter to refresh.</param>
        protected override void Refresh(object parameter)
        {
            // A null parameter, or one that is not an EnvironmentalManagementParameter or has no
            // MenuItem, leaves the screen as it is.
            if (parameter != null)
            {
                _param = parameter as EnvironmentalManagementParameter;

                if (_param != null && _param.MenuItem != null)
                {
                    IsFromApprovePopup = _param.IsForApprove;
                    _vesselId = _param.MenuItem.Identifier;

                    // The edit/copy path needs both a vessel id and a discharge id. Any other
                    // case, including a blank vessel id, falls through to the add path.
                    if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_param.WasteDischargeId))
                    {
                        // The flag is set before loading starts. It makes the first transfer
                        // method load keep the stored selection, and it stops
                        // RefreshDischargeDetails from wiping the loaded quantities and positions.
                        // UpdateListTransferMethodByBoolean resets it after a successful load.
                        _isinitialised = true;
                        // The title reads "Copy …" when the parameter asks for a copy and "Edit …"
                        // otherwise. Either way it is followed by the cargo waste description.
                        Title = string.Format(_param.CopyDischarge ? "Copy {0}" : "Edit {0}", DischargeType.CargoWaste.GetDescription());
                        // Releasing the old token first makes loads from an earlier Refresh stop
                        // writing into this screen. FetchDataAsync is started and not awaited, so
                        // Refresh returns at once.
                        ReleaseCurrentCancelationToken();
                        var tokenSource = CreateCurrentCancelationToken();
                        var task = FetchDataAsync(_param.WasteDischargeId, _vesselId, tokenSource);
                    }
                    else
                    {
                        Title = string.Format("Add {0}", DischargeType.CargoWaste.GetDescription());
                        // The blank record must exist before the call below. That call reads its
                        // DischargeMethod while its arguments are evaluated, and
                        // CreateNewCargoDischargeDetail has set the method to Internal.
                        CreateNewCargoDischargeDetail();
                        // A null discharge id gives an attachment list with no source, so there is
                        // nothing to refresh from the server.
                        this.InitialiseFileAttachments(_vesselId, null, DischargeType.CargoWaste);
                        BindCrewLookUp();
                        ReleaseCurrentCancelationToken();
                        var tokenSource = CreateCurrentCancelationToken();
                        // All seven loads run at once. Each one adds to and removes from the busy
                        // counter itself. They write to separate properties, so the order in which
                        // they finish does not matter.
                        var task = Task.WhenAll(GetVesselHeaderDetail(_vesselId),
                            GetCargoWasteTypeAsync(this.CargoDischarge.WasteDischarge.DischargeMethod, tokenSource),
                            GetVoyageDetailsAsync(DateTime.Now, tokenSource),
                            SetLocationListAsync(tokenSource),
                            SetFromTankListAsync(tokenSource),
                            SetToTankListAsync(tokenSource),
                            CheckIsDischargeAutoApproval(tokenSource));
                    }
                }
            }
        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // The save command exists only after SaveCommand has been read, so the field may still
            // be null here.
            if (_saveCommand != null)
                _saveCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Determines whether this instance [can close].
        /// </summary>
        /// <returns></returns>
        public override bool CanClose()
        {
            // Closing is allowed when no record is bound. Otherwise the screen, CargoDischarge,
            // OilRecordDetail and WasteDischarge must all exist and none may be busy. For example,
            // if only WasteDischarge.IsBusy is true, the result is false. If OilRecordDetail is
            // null while CargoDischarge is set, the result is also false.
            return this.CargoDischarge == null ||
                   (!IsBusy
                    && (CargoDischarge != null
                        && !CargoDischarge.IsBusy
                        && CargoDischarge.OilRecordDetail != null
                        && !CargoDischarge.OilRecordDetail.IsBusy
                        && CargoDischarge.WasteDischarge != null
                        && !CargoDischarge.WasteDischarge.IsBusy));
        }

        /// <summary>
        /// Raise event for the change of IsBusy
        /// </summary>
        protected override void OnIsBusyChanged()
        {
            // Each change of busy state re-queries the save command, so Save turns off while a
            // load or save runs and turns back on when the counter drops.
            base.OnIsBusyChanged();
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Validates all the to and child objects
        /// </summary>
        /// <returns></returns>
        public override bool Validate()
        {
            var isValid = true;

            // An attachment without a title shows one alert and marks the screen invalid. Checking
            // still goes on, so the record's own errors are shown as well.
            if (Items != null && Items.Any(item => string.IsNullOrWhiteSpace(item.Title)))
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Information, "Enter Mandatory details...");
                isValid = false;
            }

            // CargoDischarge.Validate() comes before "&& isValid", so it runs even after a failed
            // attachment check. base.Validate() runs the same way, which lets every error show in
            // one pass. If no record is bound, the result is false.
            isValid = this.CargoDischarge != null && this.CargoDischarge.Validate() && isValid;
            isValid = base.Validate() && isValid;
            return isValid;
        }

        /// <summary>
        /// Copies the lat long method.
        /// </summary>
        private void CopyLatLong()
        {
            if (CargoDischarge != null && CargoDischarge.WasteDischarge != null)
            {
                // The flag is passed as it stands; this call does nothing when no record or
                // WasteDischarge is bound.
                this.CargoDischarge.WasteDischarge.CopyLatLongDetails(false);
            }
        }

        /// <summary>
        /// Sets to tank list is busy
        /// </summary>
        /// <param name="token">The token</param>
        /// <returns>The result</returns>
        private async Task SetToTankListAsync(CancellationToken token)
        {
            // The response stays null when the call is cancelled, so the list handling below
            // treats cancellation the same as an empty result.
            List<VesDischargeTankDetail> response = null;
            AddIsBusy();

            try
            {
                // The request asks for the receiving tanks of every bunker oil type (IsToTank
                // true). SetFromTankListAsync sends the same request with IsToTank false.
                response = await VMService.DataService.VesselServiceCoreAPI.GetVesselDischargeTanks(new GetVesselDischargeTanksRequest
                {
                    VesselId = _vesselId,
                    TankType = VesselBunkerOilType.All,
                    IsToTank = true
                }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // The current list is emptied in place and raises no property change. If the response
            // is null or empty, ToTankList then stays as this empty instance, or stays null if it
            // was never set.
            if (ToTankList != null)
            {
                ToTankList.Clear();
            }

            if (response != null && response.Any())
            {
                // A new list instance is assigned, so Set raises a change and bound selectors pick
                // up the new items.
                ToTankList = new List<VesDischargeTankDetail>();
                // Tanks are added in Description order. For example, the descriptions "B", "A"
                // give the list "A", "B".
                foreach (var item in response.OrderBy(x => x.Description))
                {
                    this.ToTankList.Add(item);
                }

            }
        }

        /// <summary>
        /// Set from tank
        /// </summary>
        /// <param name="token">The token</param>
        /// <returns>The result</returns>
        private async Task SetFromTankListAsync(CancellationToken token)
        {
            // This follows the same pattern as SetToTankListAsync, for the discharging tanks.
            // FetchDataAsync awaits it before the record loads, so SetCargoDischargeDetailAsync
            // can match FromTankId against this list.
            List<VesDischargeTankDetail> response = null;
            AddIsBusy();

            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetVesselDischargeTanks(new GetVesselDischargeTanksRequest
                {
                    VesselId = _vesselId,
                    TankType = VesselBunkerOilType.All,
                    IsToTank = false
                }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // On a cancelled or empty response the old list is left empty in place rather than
            // replaced.
            if (FromTankList != null)
            {
                FromTankList.Clear();
            }

            if (response != null && response.Any())
            {
                FromTankList = new List<VesDischargeTankDetail>();
                foreach (var item in response.OrderBy(x => x.Description))
                {
                    this.FromTankList.Add(item);
                }
            }
        }

        /// <summary>
        /// Sets the list of transfer methods.
        /// </summary>
        /// <param name="token">The token.</param>
        private async Task UpdateListTransferMethodByBoolean(CancellationToken token)
        {
            // The "Item code cannot be blank" rule is removed while the list is rebuilt. Without
            // this, clearing the selection below would show the error during the load.
            // CreateValidations adds the rule back at the end.
            RemovePropertyValidation(() => SelectedTransferMethod);

            List<OilItems> response = null;

            // The old list is emptied and then set to null, so the view shows no choices until the
            // new response arrives.
            if (TransferMethodByBoolean != null)
            {
                TransferMethodByBoolean.Clear();
                TransferMethodByBoolean = null;
            }

            // Outside the first load of an edit or copy, the selection is cleared. Clearing it
            // fires OnSelectedTransferMethod, which hides the detail sections and resets the
            // entered tank, quantity and position values.
            if (!_isinitialised && SelectedTransferMethod != null)
            {
                SelectedTransferMethod = null;
            }

            AddIsBusy();

            try
            {
                // The request expects CargoDischarge and its OilRecordDetail to be set, since it
                // reads the current waste type code. EnoType is passed as the fixed value 2.
                response = await VMService.DataService.VesselServiceCoreAPI.GetOilItemSubCode(new GetOilItemSubCodeRequest
                {
                    EnoCode = CargoDischarge.OilRecordDetail.WasteTypeCode,
                    EnoType = 2,
                }, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // On cancellation the list stays null and the flag is not restored; the rule is.
            if (response != null)
            {
                // Each filter narrows the list separately. If both the at-port and at-sea flags
                // were true, only items applicable at port and at sea would remain.
                if (this.CargoDischarge.WasteDischarge != null && this.CargoDischarge.WasteDischarge.IsDischargeAtPort) response = response.Where(x => x.ApplicableAtport).ToList();
                if (this.CargoDischarge.WasteDischarge != null && this.CargoDischarge.WasteDischarge.IsDischargeAtSea) response = response.Where(x => x.ApplicableAtSea).ToList();
                // Each item is wrapped in a view model that shares this screen's navigation
                // context.
                var transferMethodByBoolean = new SpecialisedObservableCollection<OilItemsViewModel>(NavigationContext, response.Select(x => new OilItemsViewModel(x, NavigationContext, false)));
                this.TransferMethodByBoolean = transferMethodByBoolean;
                // A stored sub item id is used only when it appears in the new list. If the id is
                // set but missing from the list, nothing is selected and the single-item rule
                // below is not tried.
                if (TransferMethodByBoolean != null && CargoDischarge != null && CargoDischarge.OilRecordDetail != null && CargoDischarge.OilRecordDetail.WasteTypeSubItemId != null)
                {
                    if (TransferMethodByBoolean.Any(x => x.EnoId == CargoDischarge.OilRecordDetail.WasteTypeSubItemId))
                    {
                        SelectedTransferMethod = TransferMethodByBoolean.Where(x => x.EnoId == CargoDischarge.OilRecordDetail.WasteTypeSubItemId).FirstOrDefault();
                    }
                }
                else if (TransferMethodByBoolean != null && TransferMethodByBoolean.Count == 1 && SelectedTransferMethod == null)
                {
                    SelectedTransferMethod = TransferMethodByBoolean.FirstOrDefault();
                }

                // The first-load flag is cleared only after a non-null response. Later waste type
                // changes then clear the selection and the dependent details as usual.
                _isinitialised = false;
            }

            // The rule is added again after a reload. An empty string from the rule means the
            // value is valid.
            CreateValidations();
        }

        /// <summary>
        /// Selected transfer method
        /// </summary>
        private void OnSelectedTransferMethod()
        {
            // Old details are cleared first (except during the first load). The flags below then
            // start from a blank state that matches the new method.
            RefreshDischargeDetails();

            // The flag is true only for the waste type codes "E" and "F" on
            // CargoDischarge.OilRecord. OilRecordDetail reads it through the AddDischargeQty
            // delegate.
            this.AddDischargeQty = this.CargoDischarge != null && this.CargoDischarge.OilRecord != null && (this.CargoDischarge.OilRecord.WasteTypeCode == "E" || this.CargoDischarge.OilRecord.WasteTypeCode == "F");
            // All flags start false, so clearing the selection hides every detail section.
            this.IsTanksDetailVisible = false;
            this.IsTankDetailVisible = false;
            this.IsOnlyQtyVisible = false;
            this.IsLatLongVisible = false;
            this.IsReceiverVisible = false;

            if (this.SelectedTransferMethod != null)
            {
                // The option type of the method picks the section. Internal shows the from/to
                // tanks, CargoTank shows a single tank, and Other shows only a quantity.
                // WasteDischarge, OilRecordDetail and InternalWasteDetail read these flags through
                // delegates to decide what they validate.
                this.IsTanksDetailVisible = this.SelectedTransferMethod.EalIdOptionType == EnumsHelper.GetKeyValue(OilItemOptionType.Internal);
                this.IsTankDetailVisible = this.SelectedTransferMethod.EalIdOptionType == EnumsHelper.GetKeyValue(OilItemOptionType.CargoTank);
                this.IsOnlyQtyVisible = this.SelectedTransferMethod.EalIdOptionType == EnumsHelper.GetKeyValue(OilItemOptionType.Other);
                // Position fields are shown only for a discharge at sea, and only when the method
                // has IsLatLongApplicable set to true. A null value counts as not applicable.
                this.IsLatLongVisible = this.CargoDischarge != null && this.CargoDischarge.WasteDischarge != null && CargoDischarge.WasteDischarge.IsDischargeAtSea && SelectedTransferMethod.IsLatLongApplicable == true;
                // The receiver is shown only at port, for a method that is not Internal, and for a
                // waste type code that is neither blank nor "N". For example, code "N" at port
                // never shows the receiver.
                this.IsReceiverVisible = this.CargoDischarge != null && this.CargoDischarge.WasteDischarge != null && this.CargoDischarge.WasteDischarge.IsDischargeAtPort && this.SelectedTransferMethod.EalIdOptionType != EnumsHelper.GetKeyValue(OilItemOptionType.Internal) && !string.IsNullOrWhiteSpace(this.CargoDischarge.OilRecordDetail.WasteTypeCode) && this.CargoDischarge.OilRecordDetail.WasteTypeCode != "N";
            }

            // The labels are set after the flags because the label code reads IsOnlyQtyVisible.
            this.setTransferLabel();
        }

        /// <summary>
        /// Method to refresh discharge details.
        /// </summary>
        private void RefreshDischargeDetails()
        {
            // All three resets are skipped during the first load of an edit or copy, so the stored
            // values survive while the stored method is selected again.
            if (!this._isinitialised && this.CargoDischarge != null && this.CargoDischarge.InternalWasteDetail != null)
            {
                // Validation is removed before the fields are set to null and added back
                // afterwards. This keeps blanking the fields from raising errors for values the
                // user has not entered yet.
                this.CargoDischarge.InternalWasteDetail.RemoveValidation();
                this.CargoDischarge.InternalWasteDetail.SelectedFromTank = null;
                this.CargoDischarge.InternalWasteDetail.SelectedToTank = null;
                this.CargoDischarge.InternalWasteDetail.FromTankId = null;
                this.CargoDischarge.InternalWasteDetail.ToTankId = null;
                this.CargoDischarge.InternalWasteDetail.FromFinalQty = null;
                this.CargoDischarge.InternalWasteDetail.FromInitialQty = null;
                this.CargoDischarge.InternalWasteDetail.ToDischargeQty = null;
                this.CargoDischarge.InternalWasteDetail.ToFinalQty = null;
                this.CargoDischarge.InternalWasteDetail.ToInitialQty = null;
                this.CargoDischarge.InternalWasteDetail.FromDischargeQty = null;
                this.CargoDischarge.InternalWasteDetail.AddValidation();
            }

            // Only the initial and estimated quantities are cleared here. The discharged quantity
            // and the officer are left as they are.
            if (!this._isinitialised && this.CargoDischarge != null && this.CargoDischarge.OilRecordDetail != null)
            {
                this.CargoDischarge.OilRecordDetail.InitialQuantity = null;
                this.CargoDischarge.OilRecordDetail.EstDischargeQuantity = null;
            }

            if (!this._isinitialised && this.CargoDischarge != null && this.CargoDischarge.WasteDischargeDetail != null)
            {
                // The position rules are taken off and put back around the reset, for the same
                // reason as the tank fields above.
                this.CargoDischarge.WasteDischarge.RemoveLatLongValidations();
                this.CargoDischarge.WasteDischarge.StartLatDirection = null;
                this.CargoDischarge.WasteDischarge.StartLatitudeMin = null;
                this.CargoDischarge.WasteDischarge.StartLatitudeDeg = null;
                this.CargoDischarge.WasteDischarge.EndLatDirection = null;
                this.CargoDischarge.WasteDischarge.EndLatitudeDeg = null;
                this.CargoDischarge.WasteDischarge.EndLatitudeMin = null;
                this.CargoDischarge.WasteDischarge.StartLongDirection = null;
                this.CargoDischarge.WasteDischarge.StartLongitudeDeg = null;
                this.CargoDischarge.WasteDischarge.StartLongitudeMin = null;
                this.CargoDischarge.WasteDischarge.EndLongDirection = null;
                this.CargoDischarge.WasteDischarge.EndLongitudeDeg = null;
                this.CargoDischarge.WasteDischarge.EndLongitudeMin = null;
                this.CargoDischarge.WasteDischarge.AddLatLongValidations();
            }
        }

        /// <summary>
        /// Creates the validation.
        /// </summary>
        private void CreateValidations()
        {
            // The rule returns an error text only when no transfer method is selected. An empty
            // string means valid.
            this.AddPropertyValidation(() => this.SelectedTransferMethod, () => this.SelectedTransferMethod == null ? "Item code cannot be blank" : string.Empty);
        }

        /// <summary>
        /// sets the cargo discharge.
        /// </summary>
        /// <param name="dischargeId">the discharge id.</param>
        /// <param name="token">The cancellation token.</param>
        private async Task SetCargoDischargeDetailAsync(string dischargeId, CancellationToken token)
        {
            CargoDischargeDetail response = null;
            AddIsBusy();

            try
            {
                // A cancelled request leaves the response null, and the else branch then falls
                // back to a blank record.
                response = await VMService.DataService.VesselServiceCoreAPI.GetCargoWasteDetail(dischargeId, token);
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
                // A copy starts with zeroed tank readings and null oil record quantities, so the
                // new record does not carry over the source's measurements.
                if (this._param.CopyDischarge && response.InternalWasteDischarge != null)
                {
                    response.InternalWasteDischarge.FromTankInitialQty = 0;
                    response.InternalWasteDischarge.FromTankFinalQty = 0;
                    response.InternalWasteDischarge.ToTankFinalQty = 0;
                    response.InternalWasteDischarge.ToTankInitialQty = 0;
                }

                if (this._param.CopyDischarge && response.OilRecord != null)
                {
                    response.OilRecord.InitialQuantity = null;
                    response.OilRecord.DischargedQuantity = null;
                }

                // Direction values are trimmed so that a padded value, such as "N ", equals the
                // "N" entry in LatitudeDirectionList and can be selected.
                if (response.WasteDischargeDetail != null)
                {
                    if (response.WasteDischargeDetail.EndLatDirection != null) response.WasteDischargeDetail.EndLatDirection = response.WasteDischargeDetail.EndLatDirection.Trim();
                    if (response.WasteDischargeDetail.EndLongDirection != null) response.WasteDischargeDetail.EndLongDirection = response.WasteDischargeDetail.EndLongDirection.Trim();
                    if (response.WasteDischargeDetail.StartLatDirection != null) response.WasteDischargeDetail.StartLatDirection = response.WasteDischargeDetail.StartLatDirection.Trim();
                    if (response.WasteDischargeDetail.StartLongDirection != null) response.WasteDischargeDetail.StartLongDirection = response.WasteDischargeDetail.StartLongDirection.Trim();
                }

                // The view model is built with the copy flag, and the handlers are attached before
                // the transfer list loads.
                CargoDischarge = new CargoDischargeDetailViewModel(this._param.CopyDischarge, response, NavigationContext);
                CargoDischarge.SaveExecuted += CargoDischargeSaveExecuted;
                CargoDischarge.PropertyChanged += OnPropertyChange;
                // IsWasteTypeCodeNotNull is computed, so the new record's code only shows in the
                // view after this manual notification.
                this.RaisePropertyChanged(() => this.IsWasteTypeCodeNotNull);
                // This runs while _isinitialised is still true, which keeps the stored transfer
                // method and its details. It is awaited, so the selection flags are set before the
                // validation delegates below can read them.
                await this.UpdateListTransferMethodByBoolean(token);
                if (this.CargoDischarge.WasteDischarge != null)
                {
                    this.CargoDischarge.WasteDischarge.PropertyChanged += OnPropertyChange;
                    this.CargoDischarge.WasteDischarge.StartOnlyDateChange += FetchVoyageDetails;
                    // The delegates read this screen's visibility flags at validation time. Fields
                    // hidden by the current transfer method are therefore not validated.
                    this.CargoDischarge.WasteDischarge.ValidateLatitudeLongitude = () => this.IsLatLongVisible;
                    this.CargoDischarge.WasteDischarge.ValidateReceiver = () => this.IsReceiverVisible;
                    // SetStartMarkDirty is called after the loaded values are in place.
                    this.CargoDischarge.WasteDischarge.SetStartMarkDirty();
                }

                if (this.CargoDischarge.OilRecordDetail != null)
                {
                    // A later change of waste type code reloads the transfer methods through
                    // OnWasteTypeCodeChanged.
                    this.CargoDischarge.OilRecordDetail.WasteTypeCodeChanged += this.OnWasteTypeCodeChanged;
                    this.CargoDischarge.OilRecordDetail.ValidateEstDischargeQuantity = () => this.IsOnlyQtyVisible;
                    this.CargoDischarge.OilRecordDetail.AddDischargeQty = () => this.AddDischargeQty;
                    this.CargoDischarge.OilRecordDetail.PropertyChanged += OnPropertyChange;
                    this.CargoDischarge.OilRecordDetail.SetStartMarkDirty();
                }

                if (this.CargoDischarge != null && this.CargoDischarge.InternalWasteDischarge != null)
                {
                    // Tanks are matched by Identifier. This needs the tank lists loaded first,
                    // which is why FetchDataAsync awaits them before this method. An id that is
                    // not found selects null.
                    if (this.FromTankList != null && this.FromTankList.Any())
                    {
                        this.CargoDischarge.InternalWasteDetail.SelectedFromTank = this.FromTankList.Where(x => x.Identifier == this.CargoDischarge.InternalWasteDischarge.FromTankId).FirstOrDefault();
                    }

                    if (this.ToTankList != null && this.ToTankList.Any())
                    {
                        // SelectedToTank is looked up by ToTankId, and SelectedTank is looked up
                        // in ToTankList by FromTankId.
                        this.CargoDischarge.InternalWasteDetail.SelectedToTank = this.ToTankList.Where(x => x.Identifier == this.CargoDischarge.InternalWasteDischarge.ToTankId).FirstOrDefault();
                        this.CargoDischarge.InternalWasteDetail.SelectedTank = this.ToTankList.Where(x => x.Identifier == this.CargoDischarge.InternalWasteDischarge.FromTankId).FirstOrDefault();
                    }

                    // ValidateToDetails makes the from/to tank fields mandatory only while the
                    // Internal section is shown.
                    this.CargoDischarge.InternalWasteDetail.PropertyChanged += OnPropertyChange;
                    this.CargoDischarge.InternalWasteDetail.ValidateToDetails = () => this.IsTanksDetailVisible;
                    this.CargoDischarge.InternalWasteDetail.SetStartMarkDirty();
                }
            }
            else
            {
                // A null response, for example after cancellation, leaves the screen with a new
                // blank record. That also sets _isEntityCreated, so a save reports the record as
                // created.
                CreateNewCargoDischargeDetail();
            }
        }

        /// <summary>
        /// Method to create new cargo discharge detail.
        /// </summary>
        private void CreateNewCargoDischargeDetail()
        {
            DateTime d_now = DateTime.Now;
            CargoDischarge = new CargoDischargeDetailViewModel(NavigationContext, false);
            if (CargoDischarge.WasteDischarge != null)
            {
                // The start time is cut to the minute. For example, 14:37:52.123 becomes 14:37:00.
                CargoDischarge.WasteDischarge.StartDate = new DateTime(d_now.Year, d_now.Month, d_now.Day, d_now.Hour, d_now.Minute, 0);
                this.CargoDischarge.WasteDischarge.VesselId = this._vesselId;
                // Internal is the default method. It is also the method that Refresh's add path
                // passes to GetCargoWasteTypeAsync.
                this.CargoDischarge.WasteDischarge.DischargeMethod = DischargeMethod.Internal;
            }
            // SetStartMarkDirty is called on each level before the handlers are attached, so the
            // defaults set above do not raise OnPropertyChange.
            CargoDischarge.SetStartMarkDirty();
            if (this.CargoDischarge.WasteDischarge != null)
            {
                this.CargoDischarge.WasteDischarge.SetStartMarkDirty();
            }

            if (this.CargoDischarge.OilRecordDetail != null)
            {
                this.CargoDischarge.OilRecordDetail.SetStartMarkDirty();
            }

            // The wiring matches SetCargoDischargeDetailAsync, so new and loaded records behave
            // the same on save, on a change of discharge method and on a change of start date.
            CargoDischarge.SaveExecuted += CargoDischargeSaveExecuted;
            CargoDischarge.PropertyChanged += OnPropertyChange;
            if (this.CargoDischarge.WasteDischarge != null)
            {
                this.CargoDischarge.WasteDischarge.PropertyChanged += OnPropertyChange;
                this.CargoDischarge.WasteDischarge.StartOnlyDateChange += FetchVoyageDetails;
                this.CargoDischarge.WasteDischarge.ValidateReceiver = () => this.IsReceiverVisible;
                this.CargoDischarge.WasteDischarge.ValidateLatitudeLongitude = () => this.IsLatLongVisible;
            }

            if (this.CargoDischarge.OilRecordDetail != null)
            {
                this.CargoDischarge.OilRecordDetail.ValidateEstDischargeQuantity = () => this.IsOnlyQtyVisible;
                this.CargoDischarge.OilRecordDetail.WasteTypeCodeChanged += this.OnWasteTypeCodeChanged;
                this.CargoDischarge.OilRecordDetail.AddDischargeQty = () => this.AddDischargeQty;
                this.CargoDischarge.OilRecordDetail.SetStartMarkDirty();
                this.CargoDischarge.OilRecordDetail.PropertyChanged += OnPropertyChange;
            }

            if (this.CargoDischarge != null && this.CargoDischarge.InternalWasteDischarge != null)
            {
                this.CargoDischarge.InternalWasteDetail.PropertyChanged += OnPropertyChange;
                this.CargoDischarge.InternalWasteDetail.ValidateToDetails = () => this.IsTanksDetailVisible;
                this.CargoDischarge.InternalWasteDetail.SetStartMarkDirty();
            }

            // The flag makes SaveAsync save even if nothing was marked dirty. It also makes the
            // change messages report Created.
            _isEntityCreated = true;
        }

        /// <summary>
        /// Waste type changed.
        /// </summary>
        private void OnWasteTypeCodeChanged(object sender, EventArgs e)
        {
            // The spill alert is shown for code "N" before the list reloads.
            // IsWasteTypeCodeNotNull guards the null checks.
            if (IsWasteTypeCodeNotNull && CargoDischarge.OilRecordDetail.WasteTypeCode == "N")
            {
                VMService.DialogService.Alert("This is a Spill. This must be reported as an incident in HazOcc.");
            }

            // The current token is reused, not replaced, so this reload is cancelled along with
            // the other pending loads. The task is not awaited.
            var task = this.UpdateListTransferMethodByBoolean(this.GetCurrentCancellationToken());
            this.RaisePropertyChanged(() => this.IsWasteTypeCodeNotNull);
        }

        /// <summary>
        /// Method to set transfer label.
        /// </summary>
        private void setTransferLabel()
        {
            // When the waste type code is null, both labels keep their previous text.
            if(CargoDischarge != null && CargoDischarge.OilRecordDetail != null && CargoDischarge.OilRecordDetail.WasteTypeCode != null)
            {
                // Codes "E" and "F" switch the labels to ballast and final quantity. These are the
                // same codes that set AddDischargeQty.
                if (CargoDischarge.OilRecordDetail.WasteTypeCode == "E" || CargoDischarge.OilRecordDetail.WasteTypeCode == "F")
                {
                    this.TransferLabel = "Ballast Quantity (m³)";
                    this.RemainingLabel = "Final Quantity (m³)";
                }
                else
                {
                    this.TransferLabel = IsOnlyQtyVisible ? "Discharged Quantity (m³)" : "Discharged Quantity (m³)";
                    this.RemainingLabel = "Remaining Quantity (m³)";
                }
            }
            
        }

        /// <summary>
        /// Property change evevnt handler.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event arguments.</param>
        private void OnPropertyChange(object sender, PropertyChangedEventArgs e)
        {
            // Every property change from the record or its children re-queries Save. Its
            // CanExecute depends on dirty state, which these edits change.
            this.RaiseCommandChanges();
            switch (e.PropertyName)
            {
                // Only a property named "DischargeMethod" has extra handling. This handler is
                // attached to several child models, so that name from any of them triggers it.
                case "DischargeMethod":
                    this.OnDischrageMethodChanged();
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Method to call when discharge type is changed.
        /// </summary>
        private void OnDischrageMethodChanged()
        {
            // A new discharge method clears the berth, the officer and the quantities entered for
            // the old method.
            if (this.CargoDischarge.OilRecordDetail != null)
            {
                this.CargoDischarge.OilRecordDetail.BerthName = null;
                this.CargoDischarge.OilRecordDetail.OfficerId = null;
                this.CargoDischarge.OilRecordDetail.InitialQuantity = null;
                this.CargoDischarge.OilRecordDetail.DischargedQuantity = null;
            }
            // The crew selection is cleared too, so the lookup matches the blank officer id.
            if (this.CrewLookup != null)
            {
                this.CrewLookup.SelectedItem = null;
            }

            // Replacing the token cancels any load still running under the old one. That includes
            // a waste type load for the previous method, which could otherwise finish last and
            // overwrite the list.
            this.ReleaseCurrentCancelationToken();
            var timerTokenSource = this.CreateCurrentCancelationToken();

            // The new waste type list depends on the method just chosen.
            var task = this.GetCargoWasteTypeAsync(this.CargoDischarge.WasteDischarge.DischargeMethod, timerTokenSource);
        }

        /// <summary>
        /// Cargo discharge save event handler.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The eventargs</param>
        private void CargoDischargeSaveExecuted(object sender, EventArgs<bool> e)
        {
            // Attachments are uploaded only when the event data is true. When it is false, the
            // screen stays open with its edits.
            if (e.Data)
            {
                // The upload needs the saved entity and its discharge detail, because it uses the
                // discharge id the save produced.
                if (CargoDischarge != null && CargoDischarge.Entity != null && CargoDischarge.Entity.WasteDischargeDetail != null)
                {
                    var task = UploadAttachments();
                }
            }
        }
        /// <summary>
        /// Upload attachments
        /// </summary>
        /// <returns>The result.</returns>
        private async Task UploadAttachments()
        {
            // With no attachments, the else branch closes straight away. With attachments, the
            // screen closes only after a successful upload or when nothing is pending.
            if (this.Items != null && this.Items.Any())
            {
                // A blank discharge id skips the upload and the closing, so the screen stays open.
                if (!string.IsNullOrWhiteSpace(this.CargoDischarge.Entity.WasteDischargeDetail.DischargeId))
                {
                    bool response = false;

                    AddIsBusy();

                    try
                    {
                        // An upload cancelled by the token leaves the response false, and the
                        // check below then decides whether anything is still pending.
                        response = await Items.UploadAttachments(_vesselId, CargoDischarge.Entity.WasteDischargeDetail.DischargeId, DocumentCategory.EnvironmentAttachment);
                    }
                    catch (OperationCanceledException)
                    {

                    }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    // A failed upload keeps the screen open and dirty. Nothing to upload, as
                    // when the attachments are unchanged, is no failure.
                    if (!response && Items.Any(x => string.IsNullOrWhiteSpace(x.DatId) || x.IsDirty))
                    {
                        return;
                    }

                    // The dirty flags are cleared and the busy count reset before closing, so
                    // CanClose and any unsaved-changes check let the screen go.
                    ClearAllIsDirty();
                    ClearIsBusy();

                    this.CloseAfterSave();
                    // Two messages tell listeners that attachments were uploaded and which
                    // discharge changed.
                    Messenger.Default.Send<string>(null, "EnvironmentAttachmentUploaded");
                    // A new record or a copy reports Created; an edit reports Updated. For
                    // example, editing a stored record gives Updated, and copying it gives
                    // Created.
                    Messenger.Default.Send(new DischargeEntityChangeMessage(CargoDischarge.Entity.WasteDischargeDetail.DischargeId, DischargeType.CargoWaste, _isEntityCreated || IsCopyWaste() ? ChangeTypes.Created : ChangeTypes.Updated));
                }
            }
            else
            {
                // The same clear-and-notify steps as above, but with no upload. The message is
                // sent before closing here, while the upload path closes first.
                ClearAllIsDirty();
                ClearIsBusy();
                Messenger.Default.Send(new DischargeEntityChangeMessage(CargoDischarge.Entity.WasteDischargeDetail.DischargeId, DischargeType.CargoWaste, _isEntityCreated || IsCopyWaste() ? ChangeTypes.Created : ChangeTypes.Updated));
                this.CloseAfterSave();
            }
        }

        /// <summary>
        /// Method to check is copy waste
        /// </summary>
        /// <returns></returns>
        private bool IsCopyWaste()
        {
            // Returns false when Refresh never received a usable parameter.
            return _param != null && this._param.CopyDischarge;
        }

        /// <summary>
        /// Fethc the details to be shown on the page.
        /// </summary>
        /// <param name="dischargeId">The discharge id.</param>
        /// <param name="vesselId">The vessel id.</param>
        /// <param name="token">The request token.</param>
        /// <returns>The result.</returns>
        private async Task FetchDataAsync(string dischargeId, string vesselId, CancellationToken token)
        {
            // The outer busy count keeps the screen busy across the whole sequence, including the
            // gaps between the awaited steps.
            AddIsBusy();

            try
            {
                // Both tank lists are awaited before the record loads, so
                // SetCargoDischargeDetailAsync can match the stored tank ids against them.
                await SetFromTankListAsync(token);
                await SetToTankListAsync(token);

                // These four loads do not depend on each other, so they run together.
                await Task.WhenAll(
                SetCargoDischargeDetailAsync(dischargeId, token),
                GetVesselHeaderDetail(vesselId),
                SetLocationListAsync(token),
                CheckIsDischargeAutoApproval(token));


                // The next steps need the loaded (or fallback) record, since they read its
                // discharge id, start date, method and officer.
                if (CargoDischarge != null && CargoDischarge.WasteDischarge != null)
                {
                    // The loaded discharge id lets the attachment list refresh existing files,
                    // except for a copy.
                    this.InitialiseFileAttachments(_vesselId, this.CargoDischarge.WasteDischarge.DischargeId, DischargeType.CargoWaste);
                    // The crew lookup is built after the record loads, so it can show the stored
                    // officer as the current choice.
                    BindCrewLookUp();
                    // The voyage is looked up for the record's start date, and the waste types for
                    // its discharge method.
                    await Task.WhenAll(
                    GetVoyageDetailsAsync(CargoDischarge.WasteDischarge.StartDate, token),
                    this.GetCargoWasteTypeAsync(CargoDischarge.WasteDischarge.DischargeMethod, token));
                    // The waste type is matched by identifier once the list is filled. If no entry
                    // matches, WasteTypeLookup becomes null.
                    CargoDischarge.OilRecordDetail.WasteTypeLookup = CargoWasteTypeList.FirstOrDefault(obj => obj.Identifier == CargoDischarge.OilRecordDetail.WasteTypeCodeId);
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
        /// Method to check is discharge auto approval.
        /// </summary>
        /// <returns></returns>
        private async Task CheckIsDischargeAutoApproval(CancellationToken token)
        {
            AddIsBusy();

            try
            {
                // If cancelled, IsAutoApproval keeps its previous value.
                this.IsAutoApproval = await VMService.DataService.VesselServiceCoreAPI.CheckIsDischargeAutoApproval(WorkFlowFunctionalityEnum.ApprovedLevel5, token);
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
        /// Fetches the voyage details.
        /// </summary>
        /// <returns></returns>
        private void FetchVoyageDetails(object sender, EventArgs e)
        {
            // This handles WasteDischarge's StartOnlyDateChange, so the voyage header follows the
            // start date.
            if (this.CargoDischarge != null && CargoDischarge.WasteDischarge != null)
            {
                // The token is released before the voyage request is made.
                this.ReleaseCurrentCancelationToken();
                var cancellationToken = GetCurrentCancellationToken();
                var task = GetVoyageDetailsAsync(CargoDischarge.WasteDischarge.StartDate, cancellationToken);
            }
        }

        /// <summary>
        /// Gets the voyage details
        /// </summary>
        /// <param name="date">The date.</param>
        /// <returns></returns>
        private async Task GetVoyageDetailsAsync(DateTime date, CancellationToken token)
        {
            // The voyage is looked up for this vessel on the given date.
            var request = new VesselVoyageRequest
            {
                SelectedDate = date,
                VesselId = _vesselId
            };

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

            // The old voyage is cleaned up and removed even when the new call was cancelled or
            // returned nothing. In that case the header then shows no voyage.
            if (VoyageDetails != null)
            {
                VoyageDetails.Cleanup();
                VoyageDetails = null;
            }

            // A voyage view model is built only when the service returned a voyage.
            if (response != null)
            {
                VoyageDetails = new VesselVoyageResponseViewModel(response, NavigationContext);
            }
        }

        /// <summary>
        /// Gets the vessel information for header.
        /// </summary>
        /// <returns></returns>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            // The header view model is built once and reused. Later calls only change its vessel
            // id and refresh it.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = vesselId;
            // The busy count covers the header refresh.
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// Sets the location list.
        /// </summary>
        /// <param name="token">The token.</param>
        private async Task SetLocationListAsync(CancellationToken token)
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

            // The first call creates the collection; later calls reset the existing one with
            // Cleanup. Either way, old locations are not kept.
            if (PreviousLocationList == null)
            {
                PreviousLocationList = new SpecialisedObservableCollection<string>();
            }
            else
            {
                PreviousLocationList.Cleanup();
            }

            // Locations are added only for a non-empty response, so a cancelled call leaves the
            // collection empty.
            if (response != null && response.Any())
            {
                PreviousLocationList.AddRange(response);
            }
        }

        /// <summary>
        /// Method to check can save.
        /// Call when SaveCommand CanExecute is triggered
        /// </summary>
        /// <returns>The result</returns>
        private bool CanSaveCargoWasteDischarge()
        {
            // Save is enabled when the screen is not busy and the navigation context is dirty. It
            // is also enabled whenever an attachment is new or changed, even while busy. For
            // example, busy with one new attachment gives true; idle with a clean context and no
            // attachment changes gives false.
            return !(this.IsBusy || (this.NavigationContext == null || !this.NavigationContext.IsDirty)) || (Items != null && Items.Any(x => x.IsNew || x.IsDirty));
        }

        /// <summary>
        /// Method to save cargo waste discharge
        /// </summary>
        private void SaveCargoWasteDischarge()
        {
            if (CargoDischarge != null)
            {
                // IsInternal is set before validation, so the record validates against the tank
                // section that is shown (single tank or from/to tanks).
                CargoDischarge.IsInternal = IsTankDetailVisible || IsTanksDetailVisible;
            }

            if (Validate())
            {
                // Outside the approval popup the user must confirm first. From the popup, the save
                // runs straight away.
                if (!IsFromApprovePopup)
                {
                    var parameter = new DialogParameters
                    {
                        OkButtonContent = "OK",
                        CancelButtonContent = "Cancel",
                        Content = "The event should be submitted for approval once complete.",
                        Closed = validuser =>
                        {
                            // The save runs only when the dialog result is true; Cancel or a null
                            // result does nothing.
                            if (validuser != null && validuser.Value)
                            {
                                var task = SaveAsync();
                            }
                        }
                    };
                    this.VMService.DialogService.Confirm(parameter);
                }
                else
                {
                    var task = SaveAsync();
                }
            }
        }

        /// <summary>
        /// Method to save 
        /// </summary>
        private async Task SaveAsync()
        {
            // A copy clears the ids of the discharge and its internal detail before saving, so the
            // save creates new records and does not overwrite the source. It expects Refresh to
            // have set _param.
            if (this._param.CopyDischarge)
            {
                if (this.CargoDischarge.WasteDischargeDetail != null)
                {
                    this.CargoDischarge.WasteDischargeDetail.DischargeId = null;
                }

                if (this.CargoDischarge.InternalWasteDetail != null)
                {
                    this.CargoDischarge.InternalWasteDetail.EidId = null;
                }
            }

            AddIsBusy();

            try
            {
                // The record is saved when it is new or when any level (record, discharge, oil
                // record or internal tank detail) is dirty. Otherwise only attachments can have
                // changed, and the else branch handles that.
                if (_isEntityCreated || (CargoDischarge != null && CargoDischarge.WasteDischarge != null && CargoDischarge.OilRecordDetail != null && (CargoDischarge.IsDirty == true || CargoDischarge.WasteDischarge.IsDirty == true || CargoDischarge.OilRecordDetail.IsDirty == true || (CargoDischarge.InternalWasteDetail != null && CargoDischarge.InternalWasteDetail.IsDirty == true))))
                {
                    // The chosen transfer method is written into the oil record just before
                    // saving, because the selection itself lives only on this screen.
                    if (CargoDischarge != null && SelectedTransferMethod != null && CargoDischarge.OilRecordDetail != null)
                    {
                        this.CargoDischarge.OilRecordDetail.WasteTypeSubItemId = this.SelectedTransferMethod.EnoId;
                        this.CargoDischarge.OilRecordDetail.WasteTypeSubItemOptionType = this.SelectedTransferMethod.EalIdOptionType;
                    }

                    // A successful save raises SaveExecuted, which leads to UploadAttachments.
                    // That path uploads, notifies and closes the screen.
                    await CargoDischarge.Save();
                }
                else if (!_isEntityCreated)
                {
                    // This branch handles attachment-only changes. It uploads without saving the
                    // record and then closes, whatever the upload returned.
                    if (Items != null && Items.Any())
                    {
                        await Items.UploadAttachments(_vesselId, CargoDischarge.Entity.WasteDischargeDetail.DischargeId, DocumentCategory.EnvironmentAttachment);
                    }

                    Messenger.Default.Send<string>(null, "EnvironmentAttachmentUploaded");
                    // _isEntityCreated is false in this branch, so the message always reports
                    // Updated.
                    Messenger.Default.Send(new DischargeEntityChangeMessage(CargoDischarge.Entity.WasteDischargeDetail.DischargeId, DischargeType.CargoWaste, _isEntityCreated ? ChangeTypes.Created : ChangeTypes.Updated));
                    ClearAllIsDirty();
                    ClearIsBusy();
                    CloseAfterSave();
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
        /// Bind crew look up
        /// </summary>
        private void BindCrewLookUp()
        {
            BaseScrollItem<OnboardCrewSearchResponseViewModel> selectedCrew = null;

            // A stored officer id is wrapped as the current choice of the lookup. A blank id
            // leaves the lookup with no choice.
            if (CargoDischarge != null && CargoDischarge.OilRecordDetail != null && !(string.IsNullOrWhiteSpace(CargoDischarge.OilRecordDetail.OfficerId)))
            {
                var crewDet = new OnboardCrewSearchResponseViewModel(new OnboardCrewSearchResponse { CrewId = CargoDischarge.OilRecordDetail.OfficerId, FirstName = CargoDischarge.OilRecordDetail.OfficerFirstName, LastName = CargoDischarge.OilRecordDetail.OfficerLastName }, NavigationContext) { FullName = CargoDischarge.OilRecordDetail.OfficerFullName };
                selectedCrew = new BaseScrollItem<OnboardCrewSearchResponseViewModel>(crewDet);
            }

            // The lookup calls SelectedCrewChanged when a crew member is picked, and that callback
            // writes the officer into the oil record.
            CrewLookup = new OnBoardCrewLookupControlViewModel(NavigationContext, selectedCrew, SelectedCrewChanged);
            CrewLookup.VesselId = this._vesselId;
        }

        /// <summary>
        /// method to initialise latitude and logitude direction.
        /// </summary>
        private void InitialiseLatitudeLongitudeDirection()
        {
            // These fixed entries are the only direction values offered. The loaded directions are
            // trimmed to match them.
            LatitudeDirectionList = new List<string> { "N", "S" };
            LongitudeDirectionList = new List<string> { "E", "W" };
        }

        /// <summary>
        /// Initialises the file attachments.
        /// </summary>
        /// <param name="vesselId">The vessel identifier.</param>
        /// <param name="dischargeId">The discharge identifier.</param>
        private void InitialiseFileAttachments(string vesselId, string dischargeId, DischargeType type)
        {
            // The attachment list is built only once per screen instance. Later calls can only
            // refresh it.
            if (Items == null)
            {
                // A copy passes no source id, so the copy starts with no attachments and they are
                // uploaded as new files after the save.
                Items = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters
                {
                    SourceId = this._param.CopyDischarge ? null : dischargeId,
                    VesselId = vesselId,
                    IsAuditLog = true,
                    DocumentSubModule = SubModule.EnvironmentalJournal,
                    Category = DocumentCategory.EnvironmentAttachment,
                    EtxId = "GLAS00000083"
                });

                // Adding or removing an attachment re-queries Save, since new or changed
                // attachments enable it.
                Items.OnDocumentCollectionChanged += this.RaiseCommandChanges;
            }

            // Existing attachments are fetched only when editing a stored record, not when adding
            // or copying. The method expects _param to be set.
            if (!string.IsNullOrWhiteSpace(dischargeId) && !this._param.CopyDischarge)
            {
                Items.Refresh();
            }
        }

        /// <summary>
        /// Gets cargo waste type
        /// </summary>
        /// <param name="dischargeMethod">The discharge method.</param>
        /// <param name="token">The token</param>
        /// <returns>The result</returns>
        private async Task GetCargoWasteTypeAsync(DischargeMethod dischargeMethod, CancellationToken token)
        {
            AddIsBusy();
            List<Lookup> response = null;

            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetCargoWasteType(new GetCargoWasteTypeRequest { DischargeType = DischargeType.CargoWaste, Method = dischargeMethod }, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // As with the locations, the list is created once and then reset with Cleanup. This
            // keeps bindings on the same instance.
            if (CargoWasteTypeList == null)
            {
                CargoWasteTypeList = new SpecialisedObservableCollection<Lookup>(NavigationContext);
            }
            else
            {
                CargoWasteTypeList.Cleanup();
            }

            // A cancelled or empty response leaves the waste type list empty.
            if (response != null && response.Any())
            {
                CargoWasteTypeList.AddRange(response);
            }
        }

        /// <summary>
        /// Selected crew method change.
        /// </summary>
        /// <param name="selectedCrewDetails">The crew detail</param>
        private void SelectedCrewChanged(BaseScrollItem<OnboardCrewSearchResponseViewModel> selectedCrewDetails)
        {
            // Picking a crew member copies its id and names into the oil record.
            if (CargoDischarge != null && CargoDischarge.OilRecordDetail != null && selectedCrewDetails != null && selectedCrewDetails.Entity != null)
            {
                CargoDischarge.OilRecordDetail.OfficerId = selectedCrewDetails.Entity.CrewId;
                CargoDischarge.OilRecordDetail.OfficerFirstName = selectedCrewDetails.Entity.FirstName;
                CargoDischarge.OilRecordDetail.OfficerLastName = selectedCrewDetails.Entity.LastName;
            }
            else if (CargoDischarge != null && CargoDischarge.OilRecordDetail != null)
            {
                // Clearing the lookup, or a choice with no entity, blanks the officer fields so no
                // stale name stays.
                CargoDischarge.OilRecordDetail.OfficerId = null;
                CargoDischarge.OilRecordDetail.OfficerFirstName = null;
                CargoDischarge.OilRecordDetail.OfficerLastName = null;
            }
        }

        /// <summary>
        /// Method to clear all is dirty.
        /// </summary>
        private void ClearAllIsDirty()
        {
            // Each attachment is cleared first, then the record, its discharge, its oil record and
            // its internal tank detail, and last the screen itself. After this nothing is reported
            // as changed.
            if (Items != null && Items.Any())
            {
                Items.ToList().ForEach((item) => item.ClearIsDirty());
            }

            if (CargoDischarge != null)
            {
                this.CargoDischarge.ClearIsDirty();

                if (this.CargoDischarge.WasteDischarge != null)
                {
                    this.CargoDischarge.WasteDischarge.ClearIsDirty();
                }

                if (this.CargoDischarge.OilRecordDetail != null)
                {
                    this.CargoDischarge.OilRecordDetail.ClearIsDirty();
                }

                if (this.CargoDischarge.InternalWasteDetail != null)
                {
                    this.CargoDischarge.InternalWasteDetail.ClearIsDirty();
                }
            }

            // The screen's own dirty state is cleared last.
            this.ClearIsDirty();
        }

        #region IDisposable

        /// <summary>
        /// Method to dispose the object.
        /// </summary>
        public override void Cleanup()
        {
            // Handlers are removed before the record is cleaned up, so late events from it cannot
            // reach this disposed screen.
            if (CargoDischarge != null)
            {
                CargoDischarge.SaveExecuted -= CargoDischargeSaveExecuted;
                CargoDischarge.PropertyChanged -= OnPropertyChange;

                if (this.CargoDischarge.WasteDischarge != null)
                {
                    this.CargoDischarge.WasteDischarge.PropertyChanged -= OnPropertyChange;
                    this.CargoDischarge.WasteDischarge.StartOnlyDateChange -= FetchVoyageDetails;
                }

                if (this.CargoDischarge.OilRecordDetail != null)
                {
                    this.CargoDischarge.OilRecordDetail.PropertyChanged -= OnPropertyChange;
                }

                // The record is cleaned up and released after its handlers are gone.
                CargoDischarge.Cleanup();
                CargoDischarge = null;
            }

            if (Items != null)
            {
                // The attachment handler is removed before cleanup for the same reason.
                Items.OnDocumentCollectionChanged -= this.RaiseCommandChanges;
                Items.Cleanup();
                Items = null;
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

            if (CrewLookup != null)
            {
                CrewLookup.Cleanup();
                CrewLookup = null;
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

            // The backing fields are written directly, so no change notification is raised and
            // OnSelectedTransferMethod does not run during teardown.
            if (this._transferMethodByBoolean != null)
            {
                this._transferMethodByBoolean.Cleanup();
                this._transferMethodByBoolean = null;
            }

            if (this._selectedTransferMethodMethod != null)
            {
                this._selectedTransferMethodMethod.Cleanup();
                this._selectedTransferMethodMethod = null;
            }

            if (FromTankList != null)
            {
                FromTankList.Clear();
                FromTankList = null;
            }

            if (ToTankList != null)
            {
                ToTankList.Clear();
                ToTankList = null;
            }

            // Setting the command to null means a later read of SaveCommand builds a new one.
            _saveCommand = null;

            // The base cleanup runs last, after this screen's own objects are released.
            base.Cleanup();
        }

        #endregion

        #endregion
    }
}
