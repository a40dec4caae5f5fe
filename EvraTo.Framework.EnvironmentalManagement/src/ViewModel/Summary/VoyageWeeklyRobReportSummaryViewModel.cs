/*
 * Shows a summary of a voyage weekly ROB waste discharge record, with tank totals and commands to
 * submit, edit or open the vessel. The constructor starts SetVoyageWeeklyDetailAsync without
 * awaiting it. That method loads the main detail, then loads the tank rows and the previous weekly
 * record in parallel; both read VoyageWeeklyDetail, so they run only after it is set. Tank rows
 * feed UpdateAggregates, which fills the three totals. Submit makes no service call: after the
 * user confirms, it posts a PENDING status request on the "SubmitForApprovalToken" messenger
 * token. Edit opens the editing view only for editable, undeleted records in draft or rejected
 * status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.EnvironmentalManagement.View.Summary;
using System.Threading;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Summary
{
    public class VoyageWeeklyRobReportSummaryViewModel : BaseViewModel
    {
        #region Declaration
        /// <summary>
        /// True only for MARPOL_VIOLATION discharges; IsWasteTypeCodeNotNull also requires it.
        /// </summary>
        private bool _isSludge;
        private VesselDischargeDetailsResponseViewModel _parameter;
        private VoyageWeeklyROBReportDetailViewModel _previousRecordDetail;
        private VoyageWeeklyROBReportDetailViewModel _voyageWeeklyDetail;
        /// <summary>
        /// Created once and then reused: each tank load cleans up and clears the existing rows
        /// instead of replacing the collection.
        /// </summary>
        private SpecialisedObservableCollection<WasteROBTankDetailResponseViewModel> _wasteTankDetails;
        private bool _isFooterVisible;
        /// <summary>
        /// These totals hold null rather than zero when a sum is not positive; see
        /// UpdateAggregates.
        /// </summary>
        private decimal? _totalTankCapacity;
        private decimal? _totalPrevRob;
        private decimal? _totalCurrentRob;
        private string _detailHeader;
        private RelayCommand _submitCommand;
        private RelayCommand _navigateVesselDetailsCommand;
        private RelayCommand _editCommand;
        #endregion

        #region Properties
        public bool IsSludge
        {
            get { return _isSludge; }
            set
            {
                Set(() => IsSludge, ref _isSludge, value);
            }
        }
        public VesselDischargeDetailsResponseViewModel Parameter
        {
            get { return _parameter; }
            set
            {
                Set(() => Parameter, ref _parameter, value);
            }
        }
        public VoyageWeeklyROBReportDetailViewModel PreviousRecordDetail
        {
            get { return _previousRecordDetail; }
            set
            {
                Set(() => PreviousRecordDetail, ref _previousRecordDetail, value);
            }
        }

        public VoyageWeeklyROBReportDetailViewModel VoyageWeeklyDetail
        {
            get { return _voyageWeeklyDetail; }
            set
            {
                Set(() => VoyageWeeklyDetail, ref _voyageWeeklyDetail, value);
            }
        }
        public SpecialisedObservableCollection<WasteROBTankDetailResponseViewModel> WasteTankDetails
        {
            get
            {
                return _wasteTankDetails;
            }
            set
            {
                Set(() => WasteTankDetails, ref _wasteTankDetails, value);
            }
        }
        /// <summary>
        /// Computed, not stored, so it raises no change of its own; SetVoyageWeeklyDetailAsync
        /// raises it after assigning VoyageWeeklyDetail.
        /// </summary>
        public bool IsWasteTypeCodeNotNull
        {
            get
            {
                    return VoyageWeeklyDetail != null && VoyageWeeklyDetail.OilRecordDetail != null && !string.IsNullOrWhiteSpace(VoyageWeeklyDetail.OilRecordDetail.WasteTypeCode) && IsSludge;
            
            }
        }

        public bool IsFooterVisible
        {
            get { return _isFooterVisible; }
            set { Set(() => IsFooterVisible, ref _isFooterVisible, value); }
        }
        public decimal? TotalTankCapacity
        {
            get
            {
                return _totalTankCapacity;
            }
            set
            {
                Set(() => TotalTankCapacity, ref _totalTankCapacity, value);
            }
        }
        public decimal? TotalPrevRob
        {
            get
            {
                return _totalPrevRob;
            }
            set
            {
                Set(() => TotalPrevRob, ref _totalPrevRob, value);
            }
        }
        public decimal? TotalCurrentRob
        {
            get
            {
                return _totalCurrentRob;
            }
            set
            {
                Set(() => TotalCurrentRob, ref _totalCurrentRob, value);
            }
        }
        public string DetailHeader
        {
            get { return _detailHeader; }
            set
            {
                Set(() => DetailHeader, ref _detailHeader, value);
            }
        }
        
        public RelayCommand SubmitCommand
        {
            get
            {
                // Created lazily; CanSubmit depends only on the parameter's submit right.
                return _submitCommand ?? (_submitCommand = new RelayCommand(Submit, CanSubmit));
            }
        }
        public RelayCommand NavigateVesselDetailsCommand
        {
            get
            {
                return _navigateVesselDetailsCommand ?? (_navigateVesselDetailsCommand = new RelayCommand(NavigateVesselDetails));
            }
        }
        public RelayCommand EditCommand
        {
            get
            {
                return _editCommand ?? (_editCommand = new RelayCommand(EditCargoDischarge, CanEditCargoDischarge));
            }
        }
        #endregion
        #region ctor
        public VoyageWeeklyRobReportSummaryViewModel(VesselDischargeDetailsResponseViewModel parameter, INavigationContext context) : base(context)
        {
            this.Parameter = parameter;
            // Without a discharge id nothing is loaded, and the view holds only the parameter.
            if (_parameter != null && !string.IsNullOrWhiteSpace(_parameter.DischargeId))
            {
                IsSludge = _parameter.DischargeType == DischargeType.MARPOL_VIOLATION;
                // The enum description gets "Details" appended with no space, e.g. a description
                // "X" gives "XDetails"; a null discharge type uses the MARPOL_VIOLATION
                // description.
                DetailHeader = _parameter.DischargeType == null ? EnumsHelper.GetDescription(DischargeType.MARPOL_VIOLATION) + "Details" : EnumsHelper.GetDescription(_parameter.DischargeType.Value) + "Details";
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                // The task is not awaited, so the constructor returns while loading continues;
                // WhenAll over a single task only wraps it.
                var getSemppActionDetailsTask = Task.WhenAll(
                     SetVoyageWeeklyDetailAsync(parameter.DischargeId, token)
                );
            }

            // Commands that have not been created yet are skipped; bindings that create them later
            // evaluate their can-execute state then.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Design-time constructor using a design navigation context; it loads nothing.
        /// </summary>
        public VoyageWeeklyRobReportSummaryViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            { }
        }
        #endregion

        #region Methods
        private bool CanSubmit()
        {
            return _parameter != null && _parameter.HasSubmitRight;
        }
        private void Submit()
        {
            // A required attachment blocks submission with an alert, and no confirmation is asked.
            if (Parameter != null && Parameter.IsAttachmentRequired)
            {
                VMService.DialogService.Alert("Kindly attach the port discharge certificate to submit the record for an approval.");
            }
            else
            {
                VMService.DialogService.Confirm("This entry cannot be amended once submitted for approval.\nContinue?", delegate (bool? confirmed)
                {
                    // A null or false dialog result means the user cancelled, and nothing is sent.
                    if (confirmed.HasValue && confirmed.Value)
                    {
                        ChangeWasteDischargeStatusRequest request = new ChangeWasteDischargeStatusRequest();
                        // A null DischargeType falls back to GARBAGE, as edit and the tank load do.
                        request.DischargeType = Parameter.DischargeType ?? DischargeType.Garbage;
                        request.Status = EnvironmentalStatus.PENDING;
                        request.WasteId = Parameter.DischargeId;
                        // Submission is handed to whichever listener is registered on this token.
                        Messenger.Default.Send<ChangeWasteDischargeStatusRequest>(request, "SubmitForApprovalToken");
                    }
                });
            }
        }
        /// <summary>
        /// Fetches the weekly ROB record before the current one, keyed by the current discharge id,
        /// its start date and the selected vessel's identifier.
        /// </summary>
        private async Task GetPreviousEventDetailsAsync(CancellationToken token)
        {
            WasteROBTankDetailRequest request = new WasteROBTankDetailRequest() { EnhId = this.VoyageWeeklyDetail.WasteDischarge.DischargeId, EventDate = VoyageWeeklyDetail.WasteDischarge.StartDate, VesselId = _parameter.SelectedVessel.Identifier };
            VoyageWeeklyROBReportDetail response = null;
            base.AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselEnvManService.GetPreviousWeeklyROBDetail(request, token);


            }
            catch (OperationCanceledException)
            { }
            finally
            {
                base.RemoveIsBusy();
            }
            // A cancelled call or an empty response leaves PreviousRecordDetail as it was.
            if (response != null)
            {
                PreviousRecordDetail = new VoyageWeeklyROBReportDetailViewModel(response, NavigationContext, false);
            }
        }
        private void NavigateVesselDetails()
        {
            // Navigation happens only when a vessel with a non-blank identifier is selected;
            // otherwise the command does nothing.
            if(_parameter!=null && _parameter.SelectedVessel!=null && !string.IsNullOrWhiteSpace(_parameter.SelectedVessel.Identifier))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigateItem(_parameter.SelectedVessel.Identifier, true);
            }
        }
        /// <summary>
        /// Loads the main detail first; the tank rows and the previous record follow only when it
        /// arrives.
        /// </summary>
        private async Task SetVoyageWeeklyDetailAsync(string dischargeId,CancellationToken token)
        {
            VoyageWeeklyROBReportDetail response = null;

            base.AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselEnvManService.GetVoyageWeeklyROBReportDetail(dischargeId, token);

            }
            catch (OperationCanceledException)
            { }
            finally
            {
                base.RemoveIsBusy();
            }

            if (response != null)
            {
                VoyageWeeklyDetail = new VoyageWeeklyROBReportDetailViewModel(response, NavigationContext, false);
                RaisePropertyChanged(() => IsWasteTypeCodeNotNull);

                // Both requests use the same token and read VoyageWeeklyDetail.WasteDischarge, so
                // they run only after the main detail is set.
                await Task.WhenAll(
                    GetWasteTanksAsync(dischargeId, token),GetPreviousEventDetailsAsync(token));
            }
        }
        /// <summary>
        /// To get waste tank details
        /// </summary>
        /// <param name="dischargeId"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetWasteTanksAsync(string dischargeId, CancellationToken token)
        {
            // Keyed by the discharge id passed in, with the main detail's start date as event
            // date.
            WasteROBTankDetailRequest request = new WasteROBTankDetailRequest() { EnhId = dischargeId, EventDate = VoyageWeeklyDetail.WasteDischarge.StartDate, VesselId = _parameter?.SelectedVessel?.Identifier,DischargeType=_parameter.DischargeType ?? DischargeType.Garbage };
            List<WasteROBTankDetailResponse> response = null;
  
            base.AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselEnvManService.GetWasteROBTankDetail(request, token);

            }
            catch (OperationCanceledException)
            { }
            finally
            {
                base.RemoveIsBusy();
            }

            //Set Waste Tank Details
            if (WasteTankDetails != null && WasteTankDetails.Any())
            {
                // Rows from a previous load are cleaned up and removed even when the new call was
                // cancelled, which leaves the list empty.
                WasteTankDetails.ToList().ForEach(x => x.Cleanup());
                WasteTankDetails.Clear();
            }

            // The collection is created only on the first load.
            if (WasteTankDetails == null)
            {
                WasteTankDetails = new SpecialisedObservableCollection<WasteROBTankDetailResponseViewModel>(NavigationContext);
            }
            
            if (response != null && response.Any())
            {
                WasteTankDetails.AddRange(response.Select(x => new WasteROBTankDetailResponseViewModel(x, NavigationContext)));
            }

            // The footer shows when any row exists, deleted rows included, since this check does
            // not filter on IsDeleted.
            IsFooterVisible = WasteTankDetails != null && WasteTankDetails.Any();
            UpdateAggregates();
        }
        /// <summary>
        /// Sums only non-deleted rows, each rounded to 2 decimals with null counted as 0. E.g.
        /// current ROB values 1.234 and 2.005 round to 1.23 and 2.00 (half to even), giving 3.23. A
        /// sum of zero or less becomes null, so an all-empty table shows blank totals.
        /// </summary>
        private void UpdateAggregates()
        {
            if (WasteTankDetails != null && WasteTankDetails.Any(x => !x.IsDeleted))
            {
                var totalCurrentRob = Convert.ToDecimal(WasteTankDetails.Where(x => !x.IsDeleted).Select(y => y.CurrentROB.HasValue ? Math.Round(y.CurrentROB.Value, 2) : decimal.Zero).Sum());
                TotalCurrentRob = totalCurrentRob > decimal.Zero ? totalCurrentRob : null;

                var totalPrevRob = Convert.ToDecimal(WasteTankDetails.Where(x => !x.IsDeleted).Select(y => y.PreviousROB.HasValue ? Math.Round(y.PreviousROB.Value, 2) : decimal.Zero).Sum());
                TotalPrevRob = totalPrevRob > decimal.Zero ? totalPrevRob : null;

                var capacity = Convert.ToDecimal(WasteTankDetails.Where(x => !x.IsDeleted).Select(y => y.TankCapacity.HasValue ? Math.Round(y.TankCapacity.Value, 2) : decimal.Zero).Sum());
                TotalTankCapacity = capacity > decimal.Zero ? capacity : null;
            }
            else
            {
                // No rows, or only deleted rows, clears all three totals.
                TotalTankCapacity = TotalPrevRob = TotalCurrentRob = null;
            }
        }
        private void EditCargoDischarge()
        {
            // Passes the selected vessel both as menu item and by identifier, together with the
            // discharge id to edit.
            EnvironmentalManagementParameter envparameter = new EnvironmentalManagementParameter()
            {
                MenuItem = _parameter.SelectedVessel,
                VesselId = _parameter.SelectedVessel.Identifier,
                WasteDischargeId = _parameter.DischargeId,
                DischargedType = _parameter.DischargeType ?? DischargeType.Garbage
            };
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAdtalteFenWeeklyRobReportView(NavigationContext, envparameter);
        }
        private bool CanEditCargoDischarge()
        {
            bool isPermissionExist = true;
            // Status is matched by description text, so DRAFT and REJECTED match only when
            // DischargeStatusDescription holds exactly the text EnumsHelper returns for them.
            return _parameter != null && _parameter.IsEditable && !_parameter.IsDeleted && (_parameter.DischargeStatusDescription == EnumsHelper.GetDescription(EnvironmentalStatus.DRAFT) || _parameter.DischargeStatusDescription == EnumsHelper.GetDescription(EnvironmentalStatus.REJECTED)) && isPermissionExist;
        }
        private void RaiseCommandChanges()
        {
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
        /// Cleans up the loaded detail and drops the edit command; the other commands, tank rows
        /// and previous record are not touched here.
        /// </summary>
        public override void Cleanup()
        {
            if (VoyageWeeklyDetail != null)
            {
                VoyageWeeklyDetail.Cleanup();
                VoyageWeeklyDetail = null;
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
