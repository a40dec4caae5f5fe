namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Summary
{
    using System;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using EvraTo.Contracts.Custom.EnvironmentalManagement;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common.Model.VesselENVMAN;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.EnvironmentalManagement.ViewModel.Summary;

    /// <summary>
    /// The ballasting cleaning summary view model
    /// </summary>
    public class BallastingCleaningSummaryViewModel : BaseViewModel
    {
        #region Fields
        private VesselDischargeDetailsResponseViewModel _parameter;
        private string _title;
        private RelayCommand _editCommand;
        private RelayCommand _submitCommand;
        private RelayCommand _navigateVesselDetailsCommand;
        private RelayCommand _navigateVesselDiDetailsCommand;
        private BallastingCleaningFuelTankDetailViewModel _ballastingDetail;
        private SpecialisedObservableCollection<BallastTankDetailResponseViewModel> _ballastTankDetails;
        private string _transferLabel;

        #endregion

        #region Public Properties
        public VesselDischargeDetailsResponseViewModel Parameter
        {
            get { return _parameter; }
            set
            {
                Set(() => Parameter, ref _parameter, value);
            }
        }

        public string Title
        {
            get
            {
                return _title;
            }

            set
            {
                Set(() => Title, ref _title, value);
            }
        }

        /// <summary>
        /// Store the discharged ballasting cleaning fuel tank detail info and invoke the view model
        /// </summary>
        public BallastingCleaningFuelTankDetailViewModel BallastingDetail
        {
            get
            {
                return _ballastingDetail;
            }

            set
            {
                Set(() => BallastingDetail, ref _ballastingDetail, value);
            }
        }

        /// <summary>
        /// Gets or sets the ballast tank detail list
        /// </summary>
        public SpecialisedObservableCollection<BallastTankDetailResponseViewModel> BallastTankDetails
        {
            get
            {
                return _ballastTankDetails;
            }

            set
            {
                Set(() => BallastTankDetails, ref _ballastTankDetails, value);
            }
        }

        /// <summary>
        /// Store the transfer label
        /// </summary>
        public string TransferLabel
        {
            get { return _transferLabel; }

            set
            {
                Set(() => TransferLabel, ref _transferLabel, value);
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
                return _editCommand ??
                    (_editCommand = new RelayCommand(EditMachineryDischarge, CanEditMachineryDischarge));
            }
        }

        /// <summary>
        /// Get the command to Submit
        /// </summary>
        /// <value>The submit command</value>
        public RelayCommand SubmitCommand
        {
            get
            {
                return _submitCommand ??
                    (_submitCommand = new RelayCommand(Submit, CanSubmit));
            }
        }

        /// <summary>
        /// Gets the navigate vessel details.
        /// </summary>
        /// <value>
        /// The vessel details command.
        /// </value>
        public RelayCommand NavigateVesselDetailsCommand
        {
            get
            {
                return _navigateVesselDetailsCommand ?? (_navigateVesselDetailsCommand = new RelayCommand(NavigateVesselDetails));
            }
        }

        /// <summary>
        /// Gets the navigate vessel discharge details.
        /// </summary>
        /// <value>
        /// The vessel discharge details command.
        /// </value>
        public RelayCommand NavigateVesselDiDetailsCommand
        {
            get
            {
                return _navigateVesselDiDetailsCommand ?? (_navigateVesselDiDetailsCommand = new RelayCommand(NavigateVesselDiDetails));
            }
        }

        #endregion


        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="BallastingCleaningSummaryViewModel"/> class for Waste Discharge.
        /// </summary>
        /// <param name="parameter">The VesselDischargeDetailResponseViewModel.</param>
        /// <param name="context">The navigation context.</param>
        public BallastingCleaningSummaryViewModel(VesselDischargeDetailsResponseViewModel parameter, INavigationContext context)
           : base(context)
        {
            // Set the input parameter
            Parameter = parameter;

            // The load starts only when a discharge id is present; without one the summary stays
            // empty and the transfer label is never set.
            if (_parameter != null && !string.IsNullOrWhiteSpace(parameter.DischargeId))
            {
                // Get the current task execution cancellation token.
                CancellationToken token = GetCurrentCancellationToken();

                // The task is not awaited, so the constructor returns before the data arrives and
                // properties are filled later through change notification.
                Task backgroundTask = Task.WhenAll(
                     // Set ballasting detail
                     SetBallastingDetailAsync(parameter.DischargeId, token));
            }

            // Raised here because the parameter is already known, so the edit and submit buttons
            // reflect its rights before any data has loaded.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BallastingCleaningSummaryViewModel" /> class.
        /// </summary>
        public BallastingCleaningSummaryViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
        }

        #endregion Constructors

        #region Private Methods

        /// <summary>
        /// Determines whether this instance can execute submit command.
        /// </summary>
        /// <returns>Return this instance can execute submit command</returns>
        private bool CanSubmit()
        {
            bool result = true;
            // Submitting needs only a parameter carrying the submit right; attachment rules are
            // checked when the command runs, not here.
            return (_parameter != null && _parameter.HasSubmitRight) && result;
        }

        /// <summary>
        /// Submit the record for approval.
        /// </summary>
        private void Submit()
        {
            // An attachment that is still required blocks submission with an alert, and no
            // confirmation is shown.
            if (Parameter != null && Parameter.IsAttachmentRequired)
            {
                VMService.DialogService.Alert("Kindly attach the port discharge certificate to submit the record for an approval.");
            }
            else
            {
                VMService.DialogService.Confirm("This entry cannot be amended once submitted for approval.\nContinue?", confirmed =>
                {
                    // The confirmation result is a nullable flag; only an explicit true sends the
                    // request, so closing the dialog counts as no.
                    if (confirmed != null && confirmed.HasValue && confirmed.Value)
                    {
                        ChangeWasteDischargeStatusRequest request = new ChangeWasteDischargeStatusRequest();
                        // DischargeType is read with Value, so a record without a discharge type
                        // throws here once the user confirms.
                        request.DischargeType = Parameter.DischargeType.Value;
                        request.Status = EnvironmentalStatus.Pending;
                        request.WasteId = Parameter.DischargeId;
                        // The request goes out through the messenger under this token; only a
                        // listener registered for the same token receives it, and changing the
                        // string on one side silently drops the submission.
                        Messenger.Default.Send(request, "SubmitForApprovalToken");
                    }
                });
            }
        }

        /// <summary>
        /// Sets the transfer label.
        /// </summary>
        private void setTransferLabel()
        {
            // Chemical-type waste details show the quantity as waste; everything else, including
            // missing detail, falls back to the transferred label.
            TransferLabel = BallastingDetail != null && BallastingDetail.InternalWasteDetail != null && BallastingDetail.InternalWasteDetail.IsChemicalTypeVisible ? "Waste Qty (m³)" : "Transferred Qty (m³)";
        }

        /// <summary>
        /// Navigate to vessel details.
        /// </summary>
        private void NavigateVesselDetails()
        {
            if (_parameter != null && _parameter.SelectedVessel != null && !string.IsNullOrWhiteSpace(_parameter.SelectedVessel.Identifier))
            {
                // Both navigations open the same vessel item and differ only in the two flags
                // passed.
                VMService.ModuleNavigationService.Vessel.VesselNavigateItem(_parameter.SelectedVessel.Identifier, false, true);
            }
        }

        /// <summary>
        /// Navigate to vessel discharge detail.
        /// </summary>
        private void NavigateVesselDiDetails()
        {
            if (_parameter != null && _parameter.SelectedVessel != null && !string.IsNullOrWhiteSpace(_parameter.SelectedVessel.Identifier))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigateItem(_parameter.SelectedVessel.Identifier, true, false);
            }
        }

        /// <summary>
        /// Get ballasting cleaning detail 
        /// </summary>
        /// <param name="dischargeId">The waste discharge id</param>
        /// <param name="token">The cancel task token.</param>
        /// <returns>Return task</returns>
        private async Task SetBallastingDetailAsync(string dischargeId, CancellationToken token)
        {
            // Busy is added before the call and removed in finally, so the indicator is cleared
            // whether the call succeeds, is cancelled or throws.
            AddIsBusy();
            BallastingCleaningFuelTankDetail response = null;
            try
            {
                GetBallastingCleaningFuelTankDetailRequest request = new GetBallastingCleaningFuelTankDetailRequest
                {
                    EnhId = dischargeId,
                    IsSummaryView = true //Pass this value to return only the required column for summary view.
                };
                // A cancellation leaves the response null, so nothing below runs except the label
                // update.
                response = await VMService.DataService.VesselEnvManService
                    .GetBallastingCleaningFuelTankDetail(request, token);
            }
            catch (OperationCanceledException)
            {
                // Ignore here.
            }
            finally
            {
                RemoveIsBusy();
            }

            // Check the response is null or not.
            if (response != null)
            {                
                if (response.WasteDischargeDetail != null)
                {
                    // The direction fields are trimmed before the view model is built; padded
                    // values would otherwise show with trailing spaces in the summary.
                    response.WasteDischargeDetail.EndLatDirection = response.WasteDischargeDetail.EndLatDirection?.Trim();
                    response.WasteDischargeDetail.EndLongDirection = response.WasteDischargeDetail.EndLongDirection?.Trim();
                    response.WasteDischargeDetail.StartLatDirection = response.WasteDischargeDetail.StartLatDirection?.Trim();
                    response.WasteDischargeDetail.StartLongDirection = response.WasteDischargeDetail.StartLongDirection?.Trim();
                }

                // Set the discharged ballasting cleaning fuel tank detail info and invoke the view model
                BallastingDetail = new BallastingCleaningFuelTankDetailViewModel(false, response, NavigationContext, false);

                // Set whether the page is for waste discharge or for cleaning operation.
                // If true, "Leave Uncleaned" and "Cleaned After Discharge Qty" will not display in the UI.
                if (BallastingDetail.InternalWasteDetail != null)
                {
                    // Set after construction, so anything the detail view model derives from this
                    // flag in its constructor does not see it.
                    BallastingDetail.InternalWasteDetail.IsForCleaning = true;
                }

                // Initialise the BallastTankDetails object
                BallastTankDetails = new SpecialisedObservableCollection<BallastTankDetailResponseViewModel>(NavigationContext);
                // Tanks without a quantity are left out; when no tank has one, the collection
                // stays empty rather than null.
                if (BallastingDetail != null && BallastingDetail.Entity != null && BallastingDetail.Entity.BallastTankDetail != null && BallastingDetail.Entity.BallastTankDetail.Any(x => x.Quantity.HasValue))
                {
                    // Map the ballast tank details having a quantity from the model to the view model.
                    BallastTankDetails.AddRange(BallastingDetail.Entity.BallastTankDetail.Where(x => x.Quantity.HasValue).Select(y => new BallastTankDetailResponseViewModel(y, NavigationContext, false)));
                }

            }
            // Runs even when the response is null, so the label then falls back to the transferred
            // text.
            setTransferLabel();
        }

        /// <summary>
        /// Edit the discharge related data.
        /// </summary>
        private void EditMachineryDischarge()
        {
            // Checked again because the method can be reached without the command's can-execute
            // guard, and the initialiser below dereferences the parameter and its vessel.
            if (CanEditMachineryDischarge())
            {
                EnvironmentalManagementParameter parameter = new EnvironmentalManagementParameter
                {
                    MenuItem = _parameter.SelectedVessel,
                    VesselId = _parameter.SelectedVessel.Identifier,
                    WasteDischargeId = _parameter.DischargeId,
                };

                VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddBallastingView(this.NavigationContext, parameter);
            }
        }

        /// <summary>
        /// Determines whether this instance can execute edit command.
        /// </summary>
        /// <returns>Return this instance can execute edit command</returns>
        private bool CanEditMachineryDischarge()
        {
            bool result = true;

            // Editing is allowed only for records that are editable, not deleted and whose status
            // description equals that of New or Cancelled, so a differing description text blocks
            // editing.
            return (_parameter != null && _parameter.IsEditable && !_parameter.IsDeleted
                && (_parameter.DischargeStatusDescription == EnumsHelper.GetDescription(EnvironmentalStatus.New)
                || _parameter.DischargeStatusDescription == EnumsHelper.GetDescription(EnvironmentalStatus.Cancelled))) && result;
        }

        /// <summary>
        /// Raises the can execute changes of the commands.
        /// </summary>
        private void RaiseCommandChanges()
        {
            // Commands are created lazily, so a null field means nothing is bound yet and there is
            // nothing to notify.
            if (_editCommand != null)
            {
                _editCommand.RaiseCanExecuteChanged();
            }

            if (_submitCommand != null)
            {
                _submitCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion

        #region Cleanup
        /// <summary>
        /// Called when need to cleanup resource used.
        /// </summary>
        public override void Cleanup()
        {
            if (BallastingDetail != null)
            {
                BallastingDetail.Cleanup();
                BallastingDetail = null;
            }

            if (BallastTankDetails != null)
            {
                BallastTankDetails.Cleanup();
                BallastTankDetails = null;
            }

            if (_editCommand != null)
            {
                // Only the edit command is dropped; the submit and navigation commands stay
                // cached.
                _editCommand = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
