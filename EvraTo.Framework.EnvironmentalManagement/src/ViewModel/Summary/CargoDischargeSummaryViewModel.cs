/*
 * Backs the summary screen for one cargo-residue discharge record and lets the user submit it for
 * approval or open it for editing. When the parameter carries a discharge id, the constructor
 * starts two loads in parallel under one cancellation token: the record detail and the vessel's
 * tank summary for the discharge date. ObserveLoadAsync shows any failure other than cancellation
 * as an alert. Once the detail arrives, OnSelectedTransferMethod derives the visibility flags from
 * the waste sub-item option type and the discharge location, then sets the quantity captions. The
 * two loads can finish in either order, so each one calls CalculateROBDetails, and free capacity
 * is computed once both results are present. Submit broadcasts a status-change request on the
 * default Messenger after confirmation, and Edit navigates to the add/edit screen.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;



namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Summary
{
    public class CargoDischargeSummaryViewModel : BaseViewModel
    {

        #region Private Members
        /// <summary>
        /// The list entry this summary was opened for; its id, discharge type, status, rights and
        /// selected vessel drive both loads and both commands.
        /// </summary>
        private VesselDischargeDetailsResponseViewModel _parameter;
        private CargoDischargeDetailViewModel _cargoDischarge;
        private DischargeTankSummaryResponseViewModel _tankDetails;
        private bool _isTanksDetailVisible;
        private bool _isTankDetailVisible;
        private bool _isLatLongVisible;
        private bool _isOnlyQtyVisible;
        private string _transferLabel;
        private bool _isReceiverVisible;
        private string _remainingLabel;
        private RelayCommand _submitCommand;
        private RelayCommand _editCommand;

        #endregion

        #region Public Members
        public VesselDischargeDetailsResponseViewModel Parameter
        {
            get { return _parameter; }
            set
            {
                Set(() => Parameter, ref _parameter, value);
            }
        }
        /// <summary>
        /// Gets or sets the cargo discharge.
        /// </summary>
        /// <value>
        /// The cargo discharge.
        /// </value>
        public CargoDischargeDetailViewModel CargoDischarge
        {
            get { return _cargoDischarge; }
            set
            {
                Set(() => CargoDischarge, ref _cargoDischarge, value);
            }
        }
        public DischargeTankSummaryResponseViewModel TankDetails
        {
            get { return _tankDetails; }
            set
            {
                Set(() => TankDetails, ref _tankDetails, value);
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is tanks detail visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is tanks detail visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsTanksDetailVisible
        {
            get { return _isTanksDetailVisible; }
            set { Set(() => IsTanksDetailVisible, ref _isTanksDetailVisible, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is tank detail visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is tank detail visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsTankDetailVisible
        {
            get { return _isTankDetailVisible; }
            set { Set(() => IsTankDetailVisible, ref _isTankDetailVisible, value); }
        }

        public bool IsLatLongVisible
        {
            get { return _isLatLongVisible; }
            set { Set(() => IsLatLongVisible, ref _isLatLongVisible, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether only the quantity is visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if only the quantity is visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsOnlyQtyVisible
        {
            get { return _isOnlyQtyVisible; }
            set { Set(() => IsOnlyQtyVisible, ref _isOnlyQtyVisible, value); }
        }
        /// <summary>
        /// Gets a value indicating whether the waste type code is set.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the waste type code is set; otherwise, <c>false</c>.
        /// </value>
        public bool IsWasteTypeCodeNotNull
        {
            // Computed with no backing field, so setting CargoDischarge does not notify bindings
            // of it; SetCargoDetailAsync raises the change itself after replacing the detail.
            // Returns false when the detail or its oil record is missing, or when the code is
            // null, empty or whitespace.
            get { return (CargoDischarge != null && CargoDischarge.OilRecordDetail != null) ? !string.IsNullOrWhiteSpace(CargoDischarge.OilRecordDetail.WasteTypeCode) : false; }
        }

        public string TransferLabel
        {
            get { return _transferLabel; }
            set { Set(() => TransferLabel, ref _transferLabel, value); }
        }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is receiver visible.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is receiver visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsReceiverVisible
        {
            get { return _isReceiverVisible; }
            set { Set(() => IsReceiverVisible, ref _isReceiverVisible, value); }
        }
        public string RemainingLabel
        {
            get { return _remainingLabel; }
            set { Set(() => RemainingLabel, ref _remainingLabel, value); }
        }

        /// <summary>
        /// Gets the submit command.
        /// </summary>
        /// <value>
        /// The submit command.
        /// </value>
        public RelayCommand SubmitCommand
        {
            get
            {
                // Built on first access and then cached, so RaiseCommandChanges can only notify
                // commands that a getter has already created.
                return _submitCommand ?? (_submitCommand = new RelayCommand(Submit,
                CanSubmit));
            }
        }
        /// <summary>
        /// Gets the edit command.
        /// </summary>
        /// <value>
        /// The edit command.
        /// </value>
        public RelayCommand EditCommand
        {
            get
            {
                return _editCommand ?? (_editCommand = new RelayCommand(EditCargoDischarge,
                CanEditCargoDischarge));
            }
        }
        #endregion

        #region Ctor     


        /// <summary>
        /// Stores the parameter and starts loading only when the parameter is non-null and has a
        /// non-blank DischargeId; otherwise CargoDischarge and TankDetails stay null.
        /// </summary>
        public CargoDischargeSummaryViewModel(VesselDischargeDetailsResponseViewModel parameter, INavigationContext context)
        : base(context)
        {
            Parameter = parameter;

            if (_parameter != null && !string.IsNullOrWhiteSpace(_parameter.DischargeId))
            {
                ReleaseCurrentCancelationToken();
                // Both loads below receive this one token, so cancelling it stops the detail call
                // and the tank-summary call together.
                var token = CreateCurrentCancelationToken();
                // A constructor cannot await, so the combined task is discarded here and
                // ObserveLoadAsync handles its failures instead of leaving them unobserved. If
                // both loads fail, awaiting Task.WhenAll rethrows only the first exception, so
                // only one alert appears.
                var _ = ObserveLoadAsync(Task.WhenAll(SetCargoDetailAsync(parameter.DischargeId, token), GetDischargeTankSummaryAsync(token)));
            }

            RaiseCommandChanges();
        }


        /// <summary>
        /// Parameterless constructor for the designer: it uses a design navigation context and
        /// fills sample detail and tank values only when IsInDesignMode is true, so at runtime
        /// everything stays null.
        /// </summary>
        public CargoDischargeSummaryViewModel()
        : base(NavigationContext.DesignContext())
        {
            var lat_min = 45;
            var lang = 21;
            var lang_min = 54;
            var lat = 12;
            var max = 15;
            var discharged = 5;
            var tank = 100;
            var free = 50;

            if (IsInDesignMode)
            {
                CargoDischarge = new CargoDischargeDetailViewModel(NavigationContext);
                CargoDischarge.WasteDischarge.DischargeMethod = DischargeMethod.Directly;
                CargoDischarge.WasteDischarge.EndDate = DateTime.Now.AddDays(-1);
                CargoDischarge.WasteDischarge.StartLatDirection = "N";
                CargoDischarge.WasteDischarge.StartLatitudeDeg = 12.00m;
                CargoDischarge.WasteDischarge.StartLatitudeMin = lat_min;
                CargoDischarge.WasteDischarge.StartLongDirection = "E";
                CargoDischarge.WasteDischarge.StartLongitudeDeg = lang;
                CargoDischarge.WasteDischarge.StartLongitudeMin = lang_min;
                CargoDischarge.WasteDischarge.EndLatDirection = "S";
                CargoDischarge.WasteDischarge.EndLatitudeDeg = lat;
                CargoDischarge.WasteDischarge.EndLatitudeMin = lat_min;
                CargoDischarge.WasteDischarge.EndLongDirection = "W";
                CargoDischarge.WasteDischarge.EndLongitudeDeg = lang;
                CargoDischarge.WasteDischarge.EndLongitudeMin = lang_min;
                CargoDischarge.WasteDischarge.Remarks = "Remarks";
                CargoDischarge.OilRecordDetail.InitialQuantity = max;
                CargoDischarge.OilRecordDetail.DischargedQuantity = discharged;
                CargoDischarge.OilRecordDetail.WasteTypeCode = "G";
                CargoDischarge.OilRecordDetail.OfficerFirstName = "JAMES";
                CargoDischarge.OilRecordDetail.OfficerLastName = "CARTER";
                // Sample tank with capacity 100 and free capacity 50; CalculateROBDetails is not
                // called here, so these values show exactly as given.
                TankDetails = new DischargeTankSummaryResponseViewModel(new DischargeTankSummaryResponse() { TankCapacity = tank, FreeCapacity = free }, NavigationContext);
            }
        }
        #endregion

        #region Private Mehtods

        /// <summary>
        /// Determines whether this instance can submit.
        /// </summary>
        /// <returns></returns>
        private bool CanSubmit()
        {
            // False when no parameter was passed; otherwise follows the HasSubmitRight flag on the
            // list entry.
            return _parameter != null && _parameter.HasSubmitRight;
        }
        /// <summary>
        /// Submits this instance.
        /// </summary>
        private void Submit()
        {
            // The attachment check comes first, so a record flagged as needing an attachment only
            // gets an alert and no confirmation dialog.
            if (Parameter != null && Parameter.IsAttachmentRequired)
            {
                VMService.DialogService.Alert("Kindly attach the port discharge certificate to submit the record for an approval.");
            }
            else
            {
                VMService.DialogService.Confirm("This entry cannot be amended once submitted for approval.\nContinue?", confirmed =>
                {
                    // The confirmation result is nullable; both null and false skip the request.
                    if (confirmed.HasValue && confirmed.Value)
                    {
                        ChangeWasteDischargeStatusRequest request = new ChangeWasteDischargeStatusRequest();
                        // Nullable.Value throws InvalidOperationException if the entry has no
                        // discharge type.
                        request.DischargeType = Parameter.DischargeType.Value;
                        request.Status = EnvironmentalStatus.Pending;
                        request.WasteId = Parameter.DischargeId;
                        // The request is broadcast under the "SubmitForApprovalToken" token.
                        // Whichever recipient registered for that token carries out the status
                        // change, and nothing here waits for the outcome or checks it.
                        GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(request, "SubmitForApprovalToken");

                    }
                });
            }
        }
        /// <summary>
        /// Awaits a load that was started without being awaited, so that its exceptions get
        /// handled: cancellation is swallowed silently, and anything else is shown as an alert with
        /// the exception message.
        /// </summary>
        private async Task ObserveLoadAsync(Task load)
        {
            try
            {
                await load;
            }
            catch (OperationCanceledException) { }
            catch (Exception ex)
            {
                VMService.DialogService.Alert(ex.Message);
            }
        }
        private async Task SetCargoDetailAsync(string cargoDischargeId, CancellationToken token)
        {
            // Stays null when the call is cancelled, so a cancelled load falls through without
            // touching the current detail or flags.
            CargoDischargeDetail response = null;
            // The busy counter is released in finally even when the call throws. Exceptions other
            // than cancellation then propagate up to ObserveLoadAsync.
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI
                .GetCargoWasteDetail(cargoDischargeId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null)
            {
                // The steps must run in this order: the flags are derived from the new detail
                // before CalculateROBDetails, because CalculateROBDetails branches on those flags.
                CargoDischarge = new CargoDischargeDetailViewModel(response, NavigationContext, false);
                RaisePropertyChanged(() => IsWasteTypeCodeNotNull);
                OnSelectedTransferMethod();

                CalculateROBDetails();
            }
        }
        /// <summary>
        /// Clears the tank and lat/long flags, then sets them by comparing the sub-item option type
        /// with the key values of MultipleTank, SingleTank and OnlyQty, so at most one of those
        /// three ends up true. With no detail, oil record or option type, all four stay false.
        /// </summary>
        private void OnSelectedTransferMethod()
        {
            IsTanksDetailVisible = false;
            IsTankDetailVisible = false;
            IsLatLongVisible = false;
            IsOnlyQtyVisible = false;
            IsOnlyQtyVisible = false;
            if (CargoDischarge != null && CargoDischarge.OilRecordDetail != null
                && CargoDischarge.OilRecordDetail.WasteTypeSubItemOptionType != null)
            {
                IsTanksDetailVisible = CargoDischarge.OilRecordDetail.WasteTypeSubItemOptionType == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(OilItemOptionType.MultipleTank);
                IsTankDetailVisible = CargoDischarge.OilRecordDetail.WasteTypeSubItemOptionType == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(OilItemOptionType.SingleTank);
                IsOnlyQtyVisible = CargoDischarge.OilRecordDetail.WasteTypeSubItemOptionType == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(OilItemOptionType.OnlyQty);

                // Lat/long shows only for a discharge at sea, and only when OilRecord says
                // lat/long applies; a null applicability counts as false.
                IsLatLongVisible = (CargoDischarge != null && CargoDischarge.WasteDischarge != null && CargoDischarge.WasteDischarge.IsDischargeAtSea && CargoDischarge.OilRecord.WasteTypeSubItemIsLatLongApplicable.HasValue) ? CargoDischarge.OilRecord.WasteTypeSubItemIsLatLongApplicable.Value : false;
                // Receiver shows only for a port discharge whose option type is not MultipleTank
                // and whose waste type code is non-blank and not "N".
                IsReceiverVisible = (CargoDischarge != null && CargoDischarge.WasteDischarge != null
                    && CargoDischarge.WasteDischarge.IsDischargeAtPort
                    && CargoDischarge.OilRecordDetail.WasteTypeSubItemOptionType != EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(OilItemOptionType.MultipleTank)
                    && !string.IsNullOrWhiteSpace(CargoDischarge.OilRecordDetail.WasteTypeCode) && CargoDischarge.OilRecordDetail.WasteTypeCode != "N");
            }
            // Raises IsLatLongVisible again even though its setter already notifies on change, so
            // bindings refresh even when the value did not change.
            RaisePropertyChanged(() => (IsLatLongVisible));
            setTransferLabel();
        }
        /// <summary>
        /// Chooses the column captions from the waste type code. Codes "E" and "F" get the ballast
        /// and final captions, and any other non-null code gets the discharged and remaining
        /// captions. A null code or a missing detail leaves the previous labels in place, which
        /// start out null.
        /// </summary>
        private void setTransferLabel()
        {
            if ((CargoDischarge != null && CargoDischarge.OilRecordDetail != null && CargoDischarge.OilRecordDetail.WasteTypeCode != null))
            {
                if (CargoDischarge.OilRecordDetail.WasteTypeCode == "E" || CargoDischarge.OilRecordDetail.WasteTypeCode == "F")
                {
                    TransferLabel = "Ballast Quantity (m³)";
                    RemainingLabel = "Final Quantity (m³)";
                }
                else
                {
                    TransferLabel = IsOnlyQtyVisible ? "Discharged Quantity (m³)" : "Discharged Quantity (m³)";
                    RemainingLabel = "Remaining Quantity (m³)";
                }
            }
        }
        /// <summary>
        /// Edits the cargo discharge.
        /// </summary>
        private void EditCargoDischarge()
        {
            // Reads _parameter.SelectedVessel directly, so it requires a parameter with a selected
            // vessel.
            EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter envParameter =
                new EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter
                {
                    MenuItem = _parameter.SelectedVessel,
                    VesselId = _parameter.SelectedVessel.Identifier,
                    WasteDischargeId = _parameter.DischargeId,
                };
            // Passes the vessel and the discharge id to the cargo waste add/edit navigation, using
            // this screen's navigation context.
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditCargoWasteDischarge(NavigationContext, envParameter);

        }
        /// <summary>
        /// Determines whether [can edit cargo discharge].
        /// </summary>
        /// <returns></returns>
        private bool CanEditCargoDischarge()
        {
            bool temp = true;

            // Allows editing only when the entry is editable and not deleted, and when its status
            // description equals the description text of Draft or Rejected. The check compares
            // display strings, so it depends on DischargeStatusDescription matching exactly what
            // EnumsHelper.GetDescription returns.
            return (_parameter != null && _parameter.IsEditable && !_parameter.IsDeleted &&
                (_parameter.DischargeStatusDescription == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription(EnvironmentalStatus.Draft) ||
                _parameter.DischargeStatusDescription == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription(EnvironmentalStatus.Rejected))) && temp;
        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        private void RaiseCommandChanges()
        {
            // The null checks skip commands whose getters have not been read yet.
            if (_editCommand != null)
            {
                _editCommand.RaiseCanExecuteChanged();

            }

            if (_submitCommand != null)
            {
                _submitCommand.RaiseCanExecuteChanged();

            }
        }

        /// <summary>
        /// Gets the discharge tank summary from the API.
        /// </summary>
        /// <param name="token">The cancellation token.</param>
        async Task GetDischargeTankSummaryAsync(CancellationToken token)
        {
            // Without a parameter no request is made and TankDetails stays as it is.
            if (_parameter != null)
            {
                DischargeTankSummaryResponse response = null;
                // Requests the cargo-residue tank summary for the vessel on the discharge's start
                // date; .Date drops the time of day.
                DischargeTankSummaryRequest request = new DischargeTankSummaryRequest()
                {
                    DischargeDate = _parameter.StartDate.Date,
                    DischargeType = DischargeType.CargoResidue,
                    VesselId = _parameter.SelectedVessel.Identifier
                };

                AddIsBusy();
                try
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.GetDischargeTankSummary(request, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                if (TankDetails != null)
                {
                    TankDetails.Cleanup();
                }
                if (response != null)
                {
                    TankDetails = new DischargeTankSummaryResponseViewModel(response, NavigationContext, false);
                    // Recomputes free capacity here as well, in case the detail load finished
                    // first and the flags are already set.
                    CalculateROBDetails();

                }
            }
        }
        /// <summary>
        /// Free capacity is the tank capacity minus the quantity still on board. With OnlyQty
        /// visible it subtracts the oil record's RemainingQuantity, and with single or multiple
        /// tank visible it subtracts InternalWasteDetail.FromFinalQty. Otherwise FreeCapacity keeps
        /// the value from the server. Example: capacity 100 and remaining 30 give free 70. Nothing
        /// is clamped, so a remainder above capacity gives a negative value.
        /// </summary>
        private void CalculateROBDetails()
        {
            if (TankDetails != null && IsOnlyQtyVisible && CargoDischarge != null && CargoDischarge.OilRecordDetail != null)
            {
                TankDetails.FreeCapacity = TankDetails.TankCapacity - CargoDischarge.OilRecordDetail.RemainingQuantity;
            }
            else if (TankDetails != null && (IsTankDetailVisible || IsTanksDetailVisible) && CargoDischarge != null && CargoDischarge.InternalWasteDetail != null)
            {
                TankDetails.FreeCapacity = TankDetails.TankCapacity - CargoDischarge.InternalWasteDetail.FromFinalQty;
            }
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Cleanup vm
        /// </summary>
        public override void Cleanup()
        {
            if (CargoDischarge != null)
            {
                CargoDischarge.Cleanup();
                CargoDischarge = null;
            }
            if (TankDetails != null)
            {
                TankDetails.Cleanup();
                TankDetails = null;
            }
            if (_editCommand != null)
            {
                _editCommand = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
