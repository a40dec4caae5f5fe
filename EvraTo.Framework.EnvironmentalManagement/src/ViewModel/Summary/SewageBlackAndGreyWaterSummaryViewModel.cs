/*
 * Backs a summary screen for one sewage black- or grey-water discharge record. The constructor
 * starts an asynchronous load of the discharge detail. When that load returns data, the tank rows
 * and the vessel's sewage treatment plant attribute are fetched at the same time, and the tank
 * rows feed the column totals. Each bindable property goes through Set, so the view updates as
 * each load finishes. Three lazily created commands send the record for approval through the
 * messenger, open the edit view, or go to the vessel page, and Cleanup releases the child view
 * models and commands.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Summary
{
    public class SewageBlackAndGreyWaterSummaryViewModel : BaseViewModel
    {
        #region Private Fields

        private bool _isApproveDischargeRateFlagVisible;
        /// <summary>
        /// True only when the loaded record's discharge type is BlackWater; it picks the sewage
        /// type label.
        /// </summary>
        private bool _isMixedEvent;
        /// <summary>
        /// Record passed in at construction; every command guard and every load reads its vessel,
        /// discharge id, type and rights.
        /// </summary>
        private VesselDischargeDetailsResponseViewModel _parameter;
        private SewageBlackGreyWaterDetailViewModel _sewageBlackGreyWater;
        /// <summary>
        /// Stays null until a tank load returns at least one row, and a later empty or failed load
        /// leaves the earlier rows in place.
        /// </summary>
        private SpecialisedObservableCollection<SewageTankDetailResponseViewModel> _sewageTankDetail;
        private bool _isFooterVisible;
        /// <summary>
        /// The four totals are null, not zero, when there are no rows that are not deleted.
        /// </summary>
        private decimal? _totalTankCapacity;
        private decimal? _totalInitialQuantity;
        private decimal? _totalDischargeQuantity;
        private decimal? _totalFinalQuantity;
        private VesselSpecificAttribute _sewageTreatmentPlant;
        private bool _isSewageTreatmentPlantApproved;
        private RelayCommand _submitCommand;
        private RelayCommand _editCommand;
        private RelayCommand _navigateVesselDetailsCommand;

        #endregion Private Fields

        #region Public Properties

        /// <summary>
        /// Shown only when the detail states the discharge was explicitly not directly overboard; a
        /// missing value hides it.
        /// </summary>
        public bool IsApproveDischargeRateFlagVisible
        {
            get => _isApproveDischargeRateFlagVisible;
            set
            {
                Set(() => IsApproveDischargeRateFlagVisible, ref _isApproveDischargeRateFlagVisible, value);
            }
        }

        public bool IsMixedEvent
        {
            get => _isMixedEvent;
            set
            {
                Set(() => IsMixedEvent, ref _isMixedEvent, value);
            }
        }

        public VesselDischargeDetailsResponseViewModel Parameter
        {
            get => _parameter;

            set
            {
                Set(() => Parameter, ref _parameter, value);
            }
        }
        public SewageBlackGreyWaterDetailViewModel SewageBlackGreyWater
        {
            get => _sewageBlackGreyWater;

            set
            {
                Set(() => SewageBlackGreyWater, ref _sewageBlackGreyWater, value);
            }
        }

        public SpecialisedObservableCollection<SewageTankDetailResponseViewModel> SewageTankDetail
        {
            get => _sewageTankDetail;

            set
            {
                Set(() => SewageTankDetail, ref _sewageTankDetail, value);
            }
        }

        /// <summary>
        /// True only when SewageTankDetail holds at least one row, so the footer totals are hidden
        /// for an empty table.
        /// </summary>
        public bool IsFooterVisible
        {
            get => _isFooterVisible;
            set
            {
                Set(() => IsFooterVisible, ref _isFooterVisible, value);
            }
        }

        public decimal? TotalTankCapacity
        {
            get => _totalTankCapacity;

            set
            {
                Set(() => TotalTankCapacity, ref _totalTankCapacity, value);
            }
        }

        public decimal? TotalInitialQuantity
        {
            get => _totalInitialQuantity;

            set
            {
                Set(() => TotalInitialQuantity, ref _totalInitialQuantity, value);
            }
        }

        public decimal? TotalDischargeQuantity
        {
            get => _totalDischargeQuantity;

            set
            {
                Set(() => TotalDischargeQuantity, ref _totalDischargeQuantity, value);
            }
        }

        public decimal? TotalFinalQuantity
        {
            get => _totalFinalQuantity;

            set
            {
                Set(() => TotalFinalQuantity, ref _totalFinalQuantity, value);
            }
        }

        public VesselSpecificAttribute SewageTreatmentPlant
        {
            get => _sewageTreatmentPlant;
            set
            {
                Set(() => SewageTreatmentPlant, ref _sewageTreatmentPlant, value);
            }
        }
        /// <summary>
        /// Stays false unless the plant attribute loads with ValueBit set to true.
        /// </summary>
        public bool IsSewageTreatmentPlantApproved
        {
            get => _isSewageTreatmentPlantApproved;
            set
            {
                Set(() => IsSewageTreatmentPlantApproved, ref _isSewageTreatmentPlantApproved, value);
            }
        }

        #endregion Public Properties

        #region Command

        /// <summary>
        /// Commands are created on first access and cached; Cleanup nulls them, so a later access
        /// would build new ones.
        /// </summary>
        public RelayCommand SubmitCommand
        {
            get
            {
                return _submitCommand
                    ?? (_submitCommand = new RelayCommand(Submit, CanSubmit));
            }
        }

        public RelayCommand EditCommand
        {
            get
            {
                return _editCommand
                    ?? (_editCommand = new RelayCommand(EditSewageBlackAndGreyWater, CanEditSewageBlackAndGreyWater));
            }
        }

        public RelayCommand NavigateVesselDetailsCommand
        {
            get
            {
                return _navigateVesselDetailsCommand
                    ?? (_navigateVesselDetailsCommand = new RelayCommand(NavigateVesselDetails));
            }
        }

        #endregion Command

        #region Constructor

        /// <summary>
        /// Sets Parameter before the load starts, because the load and the checks that follow it
        /// read _parameter.
        /// </summary>
        public SewageBlackAndGreyWaterSummaryViewModel(VesselDischargeDetailsResponseViewModel parameter,  INavigationContext context)
            : base(context)
        {
            Parameter = parameter;
            // Nothing is loaded unless both the vessel identifier and the discharge id are
            // non-blank, so SewageBlackGreyWater stays null in that case.
            if (!string.IsNullOrWhiteSpace(parameter.SelectedVessel.Identifier) && !string.IsNullOrWhiteSpace(parameter.DischargeId))
            {
                ReleaseCurrentCancelationToken();
                // The token made here is passed down to the detail, tank and plant requests, so
                // one cancellation stops all of them.
                var token = CreateCurrentCancelationToken();
                var getSewageBlackGreyWaterDetail = SetSewageBlackGreyWaterDetail(parameter.DischargeId, token);
            }
        }

        #endregion Constructor

        #region Private Methods

        /// <summary>
        /// Disables submit when no record is loaded or the user lacks the submit right.
        /// </summary>
        private bool CanSubmit() => _parameter != null && _parameter.HasSubmitRight;

        private void Submit()
        {
            // When an attachment is required, only the alert is shown and nothing is sent.
            if (Parameter != null && Parameter.IsAttachmentRequired)
                VMService.DialogService.Alert("Kindly attach the port discharge certificate to submit the record for an approval.");
               
            else
            {
                VMService.DialogService.Confirm("This entry cannot be amended once submitted for approval.\nContinue?", confirmed =>
                {
                    // A null or false answer from the dialog leaves the record unchanged.
                    if (confirmed != null && confirmed.Value)
                    {
                        var msg = new ChangeWasteDischargeStatusRequest();
                        msg.DischargeType = Parameter.DischargeType.Value;
                        msg.Status = EnvironmentalStatus.Waiting_for_Approval;
                        msg.WasteId = Parameter.DischargeId;
                        // This view model changes no state of its own; whatever is registered for
                        // "SubmitForApprovalToken" does the status change to Waiting_for_Approval.
                        Messenger.Default.Send(msg, "SubmitForApprovalToken");
                    }
                });
            }                     
        }

        /// <summary>
        /// Editing is allowed only for an editable, non-deleted record whose status description
        /// matches the Draft or Rejected description.
        /// </summary>
        private bool CanEditSewageBlackAndGreyWater() => _parameter.IsEditable && _parameter != null
            && !_parameter.IsDeleted && (_parameter.DischargeStatusDescription == EnumsHelper.GetDescription(EnvironmentalStatus.Draft) || _parameter.DischargeStatusDescription == EnumsHelper.GetDescription(EnvironmentalStatus.Rejected));

        private void EditSewageBlackAndGreyWater()
        {
            // Other discharge types open no view, so the command does nothing for them.
            if (_parameter.DischargeType == DischargeType.BlackWater || _parameter.DischargeType == DischargeType.GreyWater)
            {
                EnvironmentalManagementParameter navigateParameter = new EnvironmentalManagementParameter
                {
                    MenuItem = _parameter.SelectedVessel,
                    VesselId = _parameter.SelectedVessel.Identifier,
                    WasteDischargeId = _parameter.DischargeId,
                    DischargedType = _parameter.DischargeType ?? DischargeType.BlackWater,
                    IsEditMode = true
                };
                // IsEditMode true together with the discharge id makes the shared add/edit view
                // open this existing record.
                VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEventTypeView(NavigationContext, navigateParameter, "AddEditSewageBlackGreyWaterEventView");
            }
        }

        private void NavigateVesselDetails()
        {
            if (_parameter != null && _parameter.SelectedVessel != null && !string.IsNullOrWhiteSpace(_parameter.SelectedVessel.Identifier))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigateItem(_parameter.SelectedVessel.Identifier, true, false);
            }
        }

        #region Tasks

        /// <summary>
        /// Loads the detail and then the dependent data, and sets the display flags after the
        /// loads.
        /// </summary>
        private async Task SetSewageBlackGreyWaterDetail(string dischargeId, CancellationToken token)
        {
            SewageBlackGreyWaterDetail response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselEnvManService.GetSewageBlackGreyWaterDetail(dischargeId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Each AddIsBusy here and in the other loads is matched by RemoveIsBusy in
                // finally, so the busy state is released after success, cancellation or an
                // exception.
                RemoveIsBusy();
            }
            if (response != null)
            {
                SewageBlackGreyWater = new SewageBlackGreyWaterDetailViewModel(response, NavigationContext);
                // Tank rows and plant detail are fetched only once a detail exists, and run side
                // by side; this method waits for both before setting the flags below.
                await Task.WhenAll(GetSewageTankDetail(dischargeId, token), GetSewageTreatmentPlantDetail(token));
            }
            else
            {
                SewageBlackGreyWater = new SewageBlackGreyWaterDetailViewModel(NavigationContext);
            }
            // Any type other than BlackWater, including no type, counts as not mixed.
            IsMixedEvent = _parameter != null && _parameter.DischargeType.HasValue && _parameter.DischargeType == DischargeType.BlackWater;
            IsApproveDischargeRateFlagVisible = SewageBlackGreyWater != null && SewageBlackGreyWater.IsDirectlyOverboard.HasValue && !SewageBlackGreyWater.IsDirectlyOverboard.Value;
            if(SewageBlackGreyWater != null)
            {
                // A black-water record shows "Sewage Type"; every other case shows "Grey Waste
                // Type".
                SewageBlackGreyWater.SewageTypeLabel =IsMixedEvent ? "Sewage Type" : "Grey Waste Type";
            }
        }

        private async Task GetSewageTankDetail(string dischargeId, CancellationToken token)
        {
            System.Collections.Generic.List<SewageTankDetailResponse> response = null;
            AddIsBusy();
            System.Collections.Generic.List<string> _holdingTankIds = new System.Collections.Generic.List<string>();
            // Tank types filter the rows: black water asks for black-water and combined
            // black-and-grey tanks, grey water asks for grey-water tanks only, and any other type
            // sends an empty list.
            if (_parameter != null && _parameter.DischargeType == DischargeType.BlackWater)
            {
                _holdingTankIds.Add(EnumsHelper.GetKeyValue(SewageHoldingTankType.BlackWater));
                _holdingTankIds.Add(EnumsHelper.GetKeyValue(SewageHoldingTankType.CombinedBlackAndGreyWater));
            }
            else if (_parameter != null && _parameter.DischargeType == DischargeType.GreyWater)
            {
                _holdingTankIds.Add(EnumsHelper.GetKeyValue(SewageHoldingTankType.GreyWater));
            }
            try
            {
                // With no vessel, no vessel identifier or no discharge id, no request is made and
                // response stays null.
                if (Parameter.SelectedVessel != null && dischargeId != null && !string.IsNullOrWhiteSpace(Parameter.SelectedVessel.Identifier))
                {
                    response = await VMService.DataService.VesselEnvManService.GetSewageTankDetail(new SewageTankDetailRequest { VesselId = Parameter.SelectedVessel.Identifier, EnsId = dischargeId, HoldingTankTypeId = _holdingTankIds }, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null && response.Any())
            {
                // Rows with a blank EidId are dropped, so a response made up only of such rows
                // gives an empty collection and hides the footer.
                SewageTankDetail = new SpecialisedObservableCollection<SewageTankDetailResponseViewModel>(NavigationContext, response.Where(x => !String.IsNullOrWhiteSpace(x.EidId)).Select(x => new SewageTankDetailResponseViewModel(x, NavigationContext)));
            }
            IsFooterVisible = SewageTankDetail != null && SewageTankDetail.Any();
            // Totals are recomputed after every tank load, even when the rows did not change.
            UpdateAggregates();
        }

        private async Task GetSewageTreatmentPlantDetail(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // Without a vessel identifier no request is made, and SewageTreatmentPlant keeps
                // its value.
                if (Parameter.SelectedVessel != null && !string.IsNullOrWhiteSpace(Parameter.SelectedVessel.Identifier))
                {
                    SewageTreatmentPlant = await VMService.DataService.VesselEnvManService.GetSewageTreatmentPlantDetail(Parameter.SelectedVessel.Identifier, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // A null plant leaves the approval flag as it was; a non-null plant sets it to true
            // only when ValueBit equals true.
            if (SewageTreatmentPlant != null) IsSewageTreatmentPlantApproved = SewageTreatmentPlant.ValueBit == true;
        }
        #endregion Tasks

        /// <summary>
        /// Sums each column over rows that are not deleted, rounding each value to two decimals
        /// before adding it and counting a missing value as 0. decimal.Round rounds half to even,
        /// so capacities of 10.005 and 5.004 round to 10.00 and 5.00, for a TotalTankCapacity of
        /// 15.00.
        /// </summary>
        private void UpdateAggregates()
        {
            if (SewageTankDetail != null && SewageTankDetail.Any(x => !x.IsDeleted))
            {
                TotalTankCapacity = SewageTankDetail.Where(x => !x.IsDeleted).Sum(y => y.TankCapacity.HasValue ? decimal.Round(y.TankCapacity.Value, 2) : 0);
                TotalInitialQuantity = SewageTankDetail.Where(x => !x.IsDeleted).Sum(y => y.InitialQuantity.HasValue ? decimal.Round(y.InitialQuantity.Value, 2) : 0);
                TotalDischargeQuantity = SewageTankDetail.Where(x => !x.IsDeleted).Sum(y => y.DischargeQuantity.HasValue ? decimal.Round(y.DischargeQuantity.Value, 2) : 0);
                TotalFinalQuantity = SewageTankDetail.Where(x => !x.IsDeleted).Sum(y => y.FinalQuantity.HasValue ? decimal.Round(y.FinalQuantity.Value, 2) : 0);
            }
            else
            {
                // With no rows, or with every row deleted, all four totals become null so the
                // footer cells show blank.
                TotalFinalQuantity = TotalDischargeQuantity = TotalInitialQuantity = TotalTankCapacity = default(decimal?);
            }
        }

        #endregion Private Methods

        #region Cleanup

        /// <summary>
        /// Child view models are cleaned up before their fields are cleared, and the fields are set
        /// directly, so no change notifications are raised during teardown.
        /// </summary>
        public override void Cleanup()
        {
            if (_sewageBlackGreyWater != null)
            {
                _sewageBlackGreyWater.Cleanup();
                _sewageBlackGreyWater = null;
            }
            if(_sewageTankDetail != null)
            {
                _sewageTankDetail.Cleanup();
                _sewageTankDetail = null;
            }
            _submitCommand = null;
            _editCommand = null;
            _navigateVesselDetailsCommand = null;
            // The base cleanup runs last, after this class has released what it owns.
            base.Cleanup();
        }

        #endregion
    }
}
