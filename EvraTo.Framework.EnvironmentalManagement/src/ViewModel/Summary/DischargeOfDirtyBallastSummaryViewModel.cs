/*
 * Backs the summary page for a dirty-ballast discharge: it loads one discharge detail, tidies it
 * for display, and offers commands to submit the record for approval, open it for editing or go to
 * the vessel. The constructor starts the single load with a new cancellation token without
 * awaiting it, then refreshes command availability. Submission does not change the status here;
 * after the user confirms, a status-change request is broadcast on the default messenger under a
 * string token. Editing is allowed only while the record is not deleted and its status is Saved or
 * Modified.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Enumerations;
using static EvraTo.DataServices.Shared.Enumerations.EnumsHelper;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Summary
{
    public class DischargeOfDirtyBallastSummaryViewModel : BaseViewModel
    {
        #region "Variable"

        /// <summary>
        /// Read by every command predicate and action; assigned in the constructor through the
        /// Parameter property.
        /// </summary>
        private VesselDischargeDetailsResponseViewModel _parameter;
        private string _title;
        private DischargeOfDirtyBallastDetailViewModel _dirtyBallastDetail;
        /// <summary>
        /// Column caption chosen by setTransferLabel after each load.
        /// </summary>
        private string _transferLabel;

        #endregion
        #region "Binding"

        public VesselDischargeDetailsResponseViewModel Parameter
        {
            get { return _parameter; }
            set { this.Set(() => this.Parameter, ref _parameter, value); }
        }

        public string Title
        {
            get { return _title; }
            set { Set(() => Title, ref _title, value); }
        }

        public DischargeOfDirtyBallastDetailViewModel DirtyBallastDetail
        {
            get { return _dirtyBallastDetail; }
            set { Set(() => DirtyBallastDetail, ref _dirtyBallastDetail, value); }
        }

        public string TransferLabel
        {
            get { return _transferLabel; }
            set { Set(() => this.TransferLabel, ref _transferLabel, value); }
        }

        #endregion

        #region "Command"

        private RelayCommand _submitCommand;
        public RelayCommand SubmitCommand
        {
            get
            {
                // Submit availability comes from CanSubmit, which needs a parameter carrying the
                // submit right.
                return _submitCommand ?? (_submitCommand = new RelayCommand(Submit, CanSubmit));
            }
        }

        private RelayCommand _editCommand;

        /// <summary>
        /// Gets the open command.
        /// </summary>
        public RelayCommand EditCommand
        {
            get
            {
                // Opens the dirty-ballast add/edit view, gated by CanEditMachineryDischarge.
                return _editCommand ?? (_editCommand = new RelayCommand(EditMachineryDischarge, CanEditMachineryDischarge));
            }
        }

        private RelayCommand _navigateVesselDetailsCommand;
        public RelayCommand NavigateVesselDetailsCommand
        {
            get
            {
                return _navigateVesselDetailsCommand ?? (_navigateVesselDetailsCommand = new RelayCommand(NavigateVesselDetails));
            }
        }

        #endregion

        #region "Constructor"
        /// <summary>
        /// Initializes a new instance of the <see cref="DischargeOfDirtyBallastSummaryViewModel" /> class.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <param name="context">The context.</param>
        public DischargeOfDirtyBallastSummaryViewModel(VesselDischargeDetailsResponseViewModel parameter, INavigationContext context) : base(context)
        {
            this.Parameter = parameter;

            // The load runs only when a parameter with a non-blank DischargeId was given.
            if (_parameter != null && !string.IsNullOrWhiteSpace(parameter.DischargeId))
            {
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                // Not awaited, so the constructor continues at once and DirtyBallastDetail is
                // filled when the call finishes.
                var task = Task.WhenAll
                (
                    SetDirtyBallastDetailAsync(parameter.DischargeId, token)
                );
            }

            // Commands are created lazily, so if the view has not read them yet both fields are
            // null and nothing is raised here.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Uses the design context; it sets no parameter and loads nothing, so both command
        /// predicates return false.
        /// </summary>
        public DischargeOfDirtyBallastSummaryViewModel() : base(NavigationContext.DesignContext())
        {
        }
        #endregion

        #region "Actions"

        private bool CanSubmit()
        {
            return _parameter != null && this._parameter.HasSubmitRight;
        }
        private void Submit()
        {

            // An attachment requirement blocks submission with an alert; the confirmation dialog
            // is shown only otherwise.
            if (Parameter != null && Parameter.IsAttachmentRequired)
            {
                VMService.DialogService.Alert("Kindly attach the port discharge certificate to submit the record for an approval.");
            }
            else
            {
                VMService.DialogService.Confirm("This entry cannot be amended once submitted for approval.\nContinue?", new Action<bool?>((obj) =>
                {
                    // Only an explicit true counts as confirmation; false or a null dialog result
                    // sends nothing.
                    if (obj.HasValue && obj.Value)
                    {
                        
                        var data = new ChangeWasteDischargeStatusRequest
                        {
                            DischargeType = Parameter.DischargeType.Value,
                            Status = EnvironmentalStatus.PendingApproval,
                            WasteId = Parameter.DischargeId
                        };
                        // The request marks the discharge PendingApproval and is broadcast under
                        // SubmitForApprovalToken; the status change itself is left to whatever
                        // listens for that token.
                        Messenger.Default.Send(data, "SubmitForApprovalToken");

                    }
                }));
            }
        }

        private void NavigateVesselDetails()
        {
           
            // Requires a non-blank vessel identifier, not just a vessel object.
            if (_parameter != null && _parameter.SelectedVessel != null && !string.IsNullOrWhiteSpace(_parameter.SelectedVessel.Identifier))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigateItem(_parameter.SelectedVessel.Identifier, false, true);
            }

        }

        private void EditMachineryDischarge()
        {
            // Rechecked here so a direct call cannot bypass the predicate.
            if (CanEditMachineryDischarge())
            {
                EnvironmentalManagementParameter parameter = new EnvironmentalManagementParameter()
                {
                    MenuItem = _parameter.SelectedVessel,
                    VesselId = _parameter.SelectedVessel.Identifier,
                    WasteDischargeId = _parameter.DischargeId
                };

                VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEventTypeView(NavigationContext, parameter, "AddDischargeOfDirtyBallastView");
            }
        }

        private bool CanEditMachineryDischarge()
        {

            // Status is compared through description strings. For example, a description equal to
            // that of Saved passes, while any other status or a deleted record blocks editing.
            return _parameter != null &&
          !_parameter.IsDeleted && (_parameter.DischargeStatusDescription == EnumsHelper.GetDescription(EvraTo.DataServices.Shared.Enumerations.Vessel.EnvironmentalStatus.Saved) || _parameter.DischargeStatusDescription == EnumsHelper.GetDescription(EvraTo.DataServices.Shared.Enumerations.Vessel.EnvironmentalStatus.Modified));
        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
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

        private void setTransferLabel()
        {
            // The chemical-type flag picks the caption: true gives Waste Qty, while false, null or
            // a missing detail gives Transferred Qty.
            this.TransferLabel = DirtyBallastDetail != null && DirtyBallastDetail.InternalWasteDetail != null && DirtyBallastDetail.InternalWasteDetail.IsChemicalTypeVisible == true ? "Waste Qty (m³)" : "Transferred Qty (m³)";
        }
        #endregion

        #region "Tasks"
        private async Task SetDirtyBallastDetailAsync(string dischargeId, CancellationToken token)
        {

            AddIsBusy();
            DischargeOfDirtyBallastDetail response = null;

            try
            {
                response = await VMService.DataService.VesselEnvManService.GetDischargeOfDirtyBallast(dischargeId, token);
            }
            catch (OperationCanceledException)
            {
                // Discard operation and return control to the caller ( ignore if the operation is cancelled)
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null)
            {
                // Direction fields are trimmed in place before wrapping, so leading or trailing
                // whitespace from the service does not reach the view.
                if (response.WasteDischargeDetail != null)
                {
                    if (response.WasteDischargeDetail.EndLatDirection != null)
                        response.WasteDischargeDetail.EndLatDirection = response.WasteDischargeDetail.EndLatDirection.Trim();
                    if (response.WasteDischargeDetail.EndLongDirection != null)
                        response.WasteDischargeDetail.EndLongDirection = response.WasteDischargeDetail.EndLongDirection.Trim();
                    if (response.WasteDischargeDetail.StartLatDirection != null)
                        response.WasteDischargeDetail.StartLatDirection = response.WasteDischargeDetail.StartLatDirection.Trim();
                    if (response.WasteDischargeDetail.StartLongDirection != null)
                        response.WasteDischargeDetail.StartLongDirection = response.WasteDischargeDetail.StartLongDirection.Trim();
                }
                DirtyBallastDetail = new DischargeOfDirtyBallastDetailViewModel(isReadOnly: false, response, NavigationContext, false);
                if (DirtyBallastDetail.InternalWasteDetail != null)
                {
                    // The flag is set after construction, so the detail view model's constructor
                    // does not see it.
                    DirtyBallastDetail.InternalWasteDetail.IsForCleaning = true;
                }
                
            }
            // Runs even when the response is null, so the label still gets its default caption.
            setTransferLabel();
        }
        #endregion

        #region "Methods"

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            // The detail is cleaned up before its reference is cleared; the base cleanup runs
            // last.
            if (DirtyBallastDetail != null)
            {
                DirtyBallastDetail.Cleanup();
                DirtyBallastDetail = null;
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
