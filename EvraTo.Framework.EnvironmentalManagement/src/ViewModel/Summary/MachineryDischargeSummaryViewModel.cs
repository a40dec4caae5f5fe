/*
 * Shows a summary of one bilge or sludge machinery waste discharge and lets the user edit it or
 * submit it for approval. The navigation parameter drives everything. The constructor starts two
 * concurrent loads under one cancellation token: one fills MachineryDischarge with the discharge
 * detail, and the other fills TankDetails with the tank capacity summary. Both loads call
 * CalculateROBDetails, so whichever finishes later supplies the missing half and free capacity
 * gets computed. Most Is...Visible getters are derived from the loaded waste type code, sub-item
 * and discharge place, and RefreshVisibility re-announces them once data arrives.
 */
#region namespace
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common;
using CommonServiceLocator;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;

#endregion namespace

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Summary
{
    public class MachineryDischargeSummaryViewModel : BaseViewModel
    {
        #region private fields

        /// <summary>
        /// Holds the navigation parameter: discharge id, type, status, rights and vessel. Both
        /// commands and both loads read it. Assigning it later through the setter only raises the
        /// change, without reloading or re-evaluating the commands.
        /// </summary>
        private VesselDischargeDetailsResponseViewModel _parameter;
        private string _title;
        private MachineryDischargeDetailViewModel _machineryDischarge;
        /// <summary>
        /// Unlike most visibility flags these two are stored rather than computed.
        /// OnSelectedTransferMethod writes them from the sub-item option type.
        /// </summary>
        private bool _isTanksDetailVisible;
        private bool _isTankDetailVisible;
        private DischargeTankSummaryResponseViewModel _tankDetails;
        private string _transferLabel;
        private RelayCommand _submitCommand;
        private RelayCommand _editCommand;

        #endregion private fields

        public VesselDischargeDetailsResponseViewModel Parameter
        {
            get {
                return _parameter; 
            }
            set {
                Set(() => Parameter, ref _parameter, value);
            }
        }

        public string Title
        {
            get {
                return _title;
            }
            set {
                Set(() => Title, ref _title, value);
            }
        }

        public MachineryDischargeDetailViewModel MachineryDischarge
        {
            get {
                return _machineryDischarge;
            }
            set {
                Set(() => MachineryDischarge, ref _machineryDischarge, value);
            }
        }


        public bool IsTransferReadOnly
        {
             get 
            {
                // Becomes true as soon as any non-blank waste type code is loaded, so the transfer
                // fields lock whenever the record has a type.
                return IsWasteTypeDescroptionNotNull;
            }   
        }

        public bool IsLongLatVisible
        {
            get 
            {
                // Coordinates show only for a discharge at sea whose sub-item flag is explicitly
                // true; a null flag counts as false. This getter reads OilRecord, while the other
                // getters read OilRecordDetail.
                return MachineryDischarge != null 
                    && MachineryDischarge.WasteDischarge != null 
                    && MachineryDischarge.WasteDischarge.IsDischargeAtSea
                    && MachineryDischarge.OilRecord != null
                        && MachineryDischarge.OilRecord.WasteTypeSubItemIsLatLongApplicable.HasValue
                        && MachineryDischarge.OilRecord.WasteTypeSubItemIsLatLongApplicable.Value;
            }
        }

        public bool IsTanksDetailVisible
        {
            get {
                return _isTanksDetailVisible;
            }
            set {
                Set(() => IsTanksDetailVisible, ref _isTanksDetailVisible, value);
            }
        }

        public bool IsTankDetailVisible
        {
            get {
                return _isTankDetailVisible;
            }
            set {
                Set(() => IsTankDetailVisible, ref _isTankDetailVisible, value);
            }
        }

        public bool IsTransferMethodVisible
        {
            get {
                // True for codes "E", "C" and "I" once a code exists. For example, a record with
                // code "G" hides the transfer method.
                return (IsWasteTypeDescroptionNotNull) 
                    && (MachineryDischarge.OilRecordDetail.WasteTypeCode == "E" || MachineryDischarge.OilRecordDetail.WasteTypeCode == "C" || MachineryDischarge.OilRecordDetail.WasteTypeCode == "I");
            }
        }

        public bool IsIncineratedQtyVisible
        {
            get {
                // Needs code "E" or "C" and IsInternalTransfer explicitly false. A null
                // IsInternalTransfer, as in the design data, hides the incinerated quantity.
                return MachineryDischarge != null 
                    && (MachineryDischarge.OilRecordDetail.WasteTypeCode == "E" || MachineryDischarge.OilRecordDetail.WasteTypeCode == "C")
                    && MachineryDischarge.IsInternalTransfer.HasValue 
                    && !MachineryDischarge.IsInternalTransfer.Value;
            }
        }

        public bool IsDischargeQtyVisible
        {
            get 
            {
                // Goes through the non-blank-code guard, so it returns false before the detail is
                // loaded; only code "G" shows the discharged quantity.
                return IsWasteTypeDescroptionNotNull && MachineryDischarge.OilRecordDetail.WasteTypeCode == "G";
            }
        }

        public bool IsReceiverVisible
        {
            get {

                // Applies only to a discharge at port. Code "G" always shows the receiver, while
                // "C" and "D" show it only with their listed sub-item ids. For example, at port
                // with code "C" and any other sub-item, the result is false.
                return (MachineryDischarge != null 
                        && MachineryDischarge.WasteDischarge != null 
                        && MachineryDischarge.WasteDischarge.IsDischargeAtPort
                        && MachineryDischarge.OilRecordDetail != null)
                        && (MachineryDischarge.OilRecordDetail.WasteTypeCode == "G" 
                            || (MachineryDischarge.OilRecordDetail.WasteTypeCode == "C" && MachineryDischarge.OilRecordDetail.WasteTypeSubItemId == "ENV_MAN00008" )
                            || (MachineryDischarge.OilRecordDetail.WasteTypeCode == "D" && MachineryDischarge.OilRecordDetail.WasteTypeSubItemId == "ENV_MAN00015"));
            }
        }

        public bool IsInitialQtyVisible
        {
            get 
            {
                // Only code "D" shows the initial quantity, and it too stays false until a code is
                // loaded.
                return IsWasteTypeDescroptionNotNull && MachineryDischarge.OilRecordDetail.WasteTypeCode == "D";
            }
        }

        private bool IsWasteTypeDescroptionNotNull
        {
            get 
            {
                // Shared guard for the code-based getters: true only when MachineryDischarge and
                // OilRecordDetail exist and WasteTypeCode has non-whitespace text.
                return MachineryDischarge != null && MachineryDischarge.OilRecordDetail != null && !String.IsNullOrWhiteSpace(MachineryDischarge.OilRecordDetail.WasteTypeCode);
            }
        }

        public DischargeTankSummaryResponseViewModel TankDetails
        {
            get {
                return _tankDetails;
            }
            set {
                Set(() => TankDetails, ref _tankDetails, value);
            }
        }

        public string TransferLabel
        {
            get {
                return _transferLabel;
            }
            set {
                Set(() => TransferLabel, ref _transferLabel, value);
            }
        }

        #region public commands

        public RelayCommand SubmitCommand
        {
            get {
                // Created on first read and cached, so RaiseCommandChanges can reach only commands
                // a binding has already requested.
                return _submitCommand ?? 
                       (_submitCommand = new RelayCommand(Submit, CanSubmit));
            }
        }
        public RelayCommand EditCommand
        {
            get {
                return _editCommand ??
                       (_editCommand = new RelayCommand(EditMachineryDischarge, CanEditMachineryDischarge));
            }
        }

        #endregion public commands

        public MachineryDischargeSummaryViewModel(VesselDischargeDetailsResponseViewModel parameter, INavigationContext context) : base(context)
        {
            Parameter = parameter;
            // Without a non-blank discharge id nothing is loaded and Title stays null.
            if(_parameter != null && !String.IsNullOrWhiteSpace(parameter.DischargeId))
            {
                // Maps Bilge to "Bilge" and Sludge to "Sludge"; any other type, or a null type,
                // gives a null title.
                Title = _parameter.DischargeType == DischargeType.Bilge ? "Bilge" : _parameter.DischargeType == DischargeType.Sludge ? "Sludge" : null;

                // Releasing the current token before creating a new one means both loads below
                // share one fresh token, so cancelling it stops both.
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();
                // The two requests run concurrently and the combined task is not awaited. The
                // constructor returns before any data arrives, and each load applies its own
                // result when it completes.
                Task task = Task.WhenAll(SetMachineryDetailAsync(parameter.DischargeId, token),
                                                GetDischargeTankSummaryAsync(token));
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Sample data is filled only in design mode. At runtime this constructor leaves everything
        /// null, so every visibility getter returns false.
        /// </summary>
        public MachineryDischargeSummaryViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            int latMin = 45;
            int lonDeg = 21;
            int lonMin = 54;
            int latDeg = 12;
            int intialQty = 15;
            int dischargedQty = 5;
            int tankCapacity = 100;
            int freeCapacity = 50;

            if (IsInDesignMode)
            {
                // The design sample uses code "G", so the discharged quantity shows.
                // IsInternalTransfer is left null to keep the incinerated quantity hidden, and the
                // tank summary shows capacity 100 with 50 free.
                MachineryDischarge = new MachineryDischargeDetailViewModel(NavigationContext);

                MachineryDischarge.IsInternalTransfer = null;
                MachineryDischarge.WasteDischarge.DischargeMethod = DischargeMethod.PumpedToShore;
                MachineryDischarge.WasteDischarge.EndDate = DateTime.Now.AddDays(-1);
                MachineryDischarge.WasteDischarge.StartLatDirection = "N";
                MachineryDischarge.WasteDischarge.StartLatitudeDeg = 12.00M;
                MachineryDischarge.WasteDischarge.StartLatitudeMin = latMin;
                MachineryDischarge.WasteDischarge.StartLongDirection = "E";
                MachineryDischarge.WasteDischarge.StartLongitudeDeg = lonDeg;
                MachineryDischarge.WasteDischarge.StartLongitudeMin = lonMin;
                MachineryDischarge.WasteDischarge.EndLatDirection = "S";
                MachineryDischarge.WasteDischarge.EndLatitudeDeg = latDeg;
                MachineryDischarge.WasteDischarge.EndLatitudeMin = latMin;
                MachineryDischarge.WasteDischarge.EndLongDirection = "W";
                MachineryDischarge.WasteDischarge.EndLongitudeDeg = lonDeg;
                MachineryDischarge.WasteDischarge.EndLongitudeMin = lonMin;
                MachineryDischarge.WasteDischarge.Remarks = "Remarks";
                MachineryDischarge.OilRecordDetail.InitialQuantity = intialQty;
                MachineryDischarge.OilRecordDetail.DischargedQuantity = dischargedQty;
                MachineryDischarge.OilRecordDetail.WasteTypeCode = "G";
                MachineryDischarge.OilRecordDetail.OfficerFirstName = "JOHN";
                MachineryDischarge.OilRecordDetail.OfficerLastName = "DOE";

                DischargeType designDischargeType = DischargeType.Bilge;
                Title = designDischargeType == DischargeType.Bilge ? "Bilge" : designDischargeType == DischargeType.Sludge ? "Sludge" : null;
                TankDetails = new DischargeTankSummaryResponseViewModel(new DischargeTankSummaryResponse() { TankCapacity = tankCapacity, FreeCapacity = freeCapacity}, NavigationContext);
            }
        }

        #region private methods

        private bool CanSubmit()
        {
            // Submission is allowed only when a parameter exists and grants the submit right.
            return _parameter != null && _parameter.HasSubmitRight;
        }

        private void Submit()
        {
            // A required attachment stops submission with an alert before any confirmation is
            // asked.
            if (Parameter != null && Parameter.IsAttachmentRequired)
            {
                VMService.DialogService.Alert("Kindly attach the port discharge certificate to submit the record for an approval.");
                return;
            }

            VMService.DialogService.Confirm("This entry cannot be amended once submitted for approval.\nContinue?", confirmed => {
                // The dialog reports a nullable answer, and only an explicit true proceeds; null
                // is treated as a decline.
                if (confirmed != null && confirmed.Value)
                {
                    ChangeWasteDischargeStatusRequest parameter = new ChangeWasteDischargeStatusRequest();
                    parameter.DischargeType = Parameter.DischargeType.Value;
                    parameter.Status = EnvironmentalStatus.Submitted;
                    parameter.WasteId = Parameter.DischargeId;
                    // Sent through the default messenger, so only recipients registered for this
                    // message type under SubmitForApprovalToken receive the status change.
                    Messenger.Default.Send(parameter, MessageToken.SubmitForApprovalToken);
                }
            });
        }

        private void OnSelectedTransferMethod()
        {
            // Both flags are reset first, so a record without an option type hides both tank
            // panels rather than keeping earlier values.
            IsTanksDetailVisible = false;
            IsTankDetailVisible = false;
            if (MachineryDischarge != null && MachineryDischarge.OilRecordDetail != null && MachineryDischarge.OilRecordDetail.WasteTypeSubItemOptionType != null)
            {
                IsTanksDetailVisible = MachineryDischarge.OilRecordDetail.WasteTypeSubItemOptionType ==
                                       EnumsHelper.GetKeyValue(OilItemOptionType.OwnTanks);

                IsTankDetailVisible = MachineryDischarge.OilRecordDetail.WasteTypeSubItemOptionType ==
                                      EnumsHelper.GetKeyValue(OilItemOptionType.OtherTank);
            }
            // These two getters are computed and have no setter, so their change must be raised by
            // hand after MachineryDischarge is replaced.
            RaisePropertyChanged(() => IsReceiverVisible);
            RaisePropertyChanged(() => IsLongLatVisible);
            // Called even when OilRecordDetail or its description is null. setTransferLabel
            // then uses the plain quantity label.
            setTransferLabel();
        }

        private void setTransferLabel()
        {
            // Expects MachineryDischarge to be non-null, as it is when reached from
            // SetMachineryDetailAsync. The substring checks are case-sensitive and "Incinerated"
            // is tested first. A description containing both words gets the incinerated label, and
            // lowercase "incinerated" falls through to the plain label.
            string description = MachineryDischarge.OilRecordDetail != null ? MachineryDischarge.OilRecordDetail.WasteTypeSubItemDescription : null;
            if (description != null && description.Contains("Incinerated"))
            {
                TransferLabel = "Incinerated Quantity (m³)";
            }
            else if (description != null && description.Contains("Evaporated"))
            {
                TransferLabel = "Evaporated Quantity (m³)";
            }
            else
            {
                TransferLabel = "Quantity (m³)";
            }
        }

        private async Task SetMachineryDetailAsync(string machineryDischargeId, CancellationToken token)
        {
            // Every busy mark is paired with the removal in finally, even when the call fails.
            AddIsBusy();
            MachineryDischargeDetail response = null;
            try
            {   
                // A cancelled request is swallowed and leaves response null, so the view keeps its
                // current state.
                response = await VMService.DataService.VesselServiceCoreAPI.GetMachineryWasteDetail(machineryDischargeId, token);
            }
            catch (OperationCanceledException)
            {}
            finally
            {
                RemoveIsBusy();
            }
            if (response != null)
            {
                if (response.WasteDischargeDetail != null)
                {
                    // Each direction is trimmed in place on the response before the view model
                    // wraps it, so "N " becomes "N"; null directions stay null.
                    if (response.WasteDischargeDetail.EndLatDirection != null)
                        response.WasteDischargeDetail.EndLatDirection = response.WasteDischargeDetail.EndLatDirection.Trim();

                    if (response.WasteDischargeDetail.EndLongDirection != null)
                        response.WasteDischargeDetail.EndLongDirection = response.WasteDischargeDetail.EndLongDirection.Trim();

                    if (response.WasteDischargeDetail.StartLatDirection != null)
                        response.WasteDischargeDetail.StartLatDirection = response.WasteDischargeDetail.StartLatDirection.Trim();

                    if (response.WasteDischargeDetail.StartLongDirection != null)
                        response.WasteDischargeDetail.StartLongDirection = response.WasteDischargeDetail.StartLongDirection.Trim();

                }
                // The order matters. The new detail must be assigned before the transfer flags,
                // the free capacity and the visibility changes are derived from it.
                this.MachineryDischarge = new MachineryDischargeDetailViewModel(response, NavigationContext);
                OnSelectedTransferMethod();
                // Covers the case where the tank summary arrived first; if it has not arrived yet,
                // this call does nothing and the summary load recomputes later.
                CalculateROBDetails();
                RefreshVisibility();
            }
        }

        private void EditMachineryDischarge()
        {
            // The rule is checked again because Execute can be invoked without consulting
            // CanExecute.
            if (CanEditMachineryDischarge())
            {
                var parameter = new Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter { MenuItem = _parameter.SelectedVessel, VesselId = _parameter.SelectedVessel.Identifier , WasteDischargeId = _parameter.DischargeId };
                // Routes by discharge type to the matching edit page; any other type navigates
                // nowhere.
                if (_parameter.DischargeType == DischargeType.Bilge)
                {
                    VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditOilyWasteDischarge(NavigationContext, parameter);
                }
                if (_parameter.DischargeType == DischargeType.Sludge)
                {
                    VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditSludgeWasteDischarge(NavigationContext, parameter);
                }
            }
        }

        private bool CanEditMachineryDischarge()
        {
            bool hasRights = true;
            // Editing needs an editable, non-deleted record whose status description text equals
            // the description of PendingForSubmission or Rejected.
            return _parameter != null && _parameter.IsEditable && !_parameter.IsDeleted &&
                   (_parameter.DischargeStatusDescription == EnumsHelper.GetDescription(EnvironmentalStatus.PendingForSubmission)
                    || _parameter.DischargeStatusDescription == EnumsHelper.GetDescription(EnvironmentalStatus.Rejected)) && hasRights;
        }

        private void RaiseCommandChanges()
        {
            // Only commands already created are notified; a command created later evaluates its
            // predicate fresh when it is bound.
            if (_editCommand != null)
            {
                _editCommand.RaiseCanExecuteChanged();
            }
            if (_submitCommand != null)
            {
                _submitCommand.RaiseCanExecuteChanged();
            }
        }

        private void RefreshVisibility()
        {
            // Raised together after a load because most of these are computed from
            // MachineryDischarge and have no setter of their own to notify bindings.
            RaisePropertyChanged(() => IsTankDetailVisible);
            RaisePropertyChanged(() => IsReceiverVisible);
            RaisePropertyChanged(() => IsIncineratedQtyVisible);
            RaisePropertyChanged(() => IsInitialQtyVisible);
            RaisePropertyChanged(() => IsLongLatVisible);
            RaisePropertyChanged(() => IsTanksDetailVisible);
            RaisePropertyChanged(() => IsTransferMethodVisible);
            RaisePropertyChanged(() => IsDischargeQtyVisible);
        }

        private async Task GetDischargeTankSummaryAsync(CancellationToken token)
        {
            // Without a discharge type no request is made and TankDetails keeps its current value.
            if (_parameter != null && _parameter.DischargeType.HasValue)
            {
                DischargeTankSummaryResponse response = null;
                // Only the date part of StartDate is sent, so any time of day is dropped from the
                // query.
                DischargeTankSummaryRequest request = new DischargeTankSummaryRequest
                {
                    DischargeDate = _parameter.StartDate.Date,
                    DischargeType = _parameter.DischargeType.Value,
                    VesselId = _parameter.SelectedVessel.Identifier
                };

                AddIsBusy();
                try
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.GetDischargeTankSummary(request, token);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }

                // The previous summary view model is cleaned up before replacement, even when the
                // request was cancelled and returned nothing.
                if (TankDetails != null)
                {
                    TankDetails.Cleanup();                    
                }

                if (response != null)
                {
                    TankDetails = new DischargeTankSummaryResponseViewModel(response, NavigationContext);
                    // Recomputes free capacity in case the machinery detail finished loading
                    // first.
                    CalculateROBDetails();
                }
            }
        }

        private void CalculateROBDetails()
        {
            if (TankDetails != null && MachineryDischarge != null && MachineryDischarge.InternalWasteDetail != null)
            {
                // Free capacity is the tank capacity minus the final quantity from the internal
                // waste detail. For example, capacity 100 with FromFinalQty 30 gives 70,
                // overwriting whatever free capacity the service returned.
                TankDetails.FreeCapacity = TankDetails.TankCapacity - MachineryDischarge.InternalWasteDetail.FromFinalQty;
            }
        }

        #endregion private methods

        public override void Cleanup()
        {   
            // Child view models are cleaned up and then set to null through their setters, so
            // bindings are told about the removal. Base cleanup runs last.
            if (MachineryDischarge != null)
            {
                MachineryDischarge.Cleanup();
                MachineryDischarge = null;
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
    }
}
