/*
 * Summary for an additional operational event. The constructor stores the discharge parameter and,
 * when it has a discharge id, starts an unawaited load of the general-remark detail into
 * AdditionalOperationalDetail. Two lazily built commands act on the same parameter. Submit asks
 * for confirmation and then broadcasts a status-change request through the MvvmLight messenger
 * under the "SubmitForApprovalToken" token, while Edit navigates to the add/edit event view. Their
 * enabled state comes from the parameter's submit right, its deletion flag and its status
 * description. Cleanup releases the detail and the edit command before the base.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using System;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using System.Threading;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Summary
{
    public class AdditionalOperationalEventSummaryViewModel : BaseViewModel
    {
        #region Fields
        /// <summary>
        /// Discharge row this summary was opened for; the load and both commands read from it.
        /// </summary>
        VesselDischargeDetailsResponseViewModel _parameter;
        string _title;

        AdditionalOperationalGeneralRemarkDetailViewModel _additionalOperationalDetail;
        #region Command
        /// <summary>
        /// Both command fields are created on the first read of SubmitCommand and EditCommand.
        /// </summary>
        RelayCommand _submitCommand;
        RelayCommand _editCommand;
        #endregion

        #endregion

        #region Properties
        public VesselDischargeDetailsResponseViewModel Parameter
        {
            get { return _parameter; }
            set { Set(() => Parameter, ref _parameter, value); }
        }

        public string Title
        {
            get { return _title; }
            set { Set(() => Title, ref _title, value); }
        }

        public AdditionalOperationalGeneralRemarkDetailViewModel AdditionalOperationalDetail
        {
            get { return _additionalOperationalDetail; }
            set { Set(() => AdditionalOperationalDetail, ref _additionalOperationalDetail, value); }
        }
        #region Command

        public RelayCommand SubmitCommand
        {
            get
            {
                // CanSubmit is evaluated again by the command whenever RaiseCanExecuteChanged is
                // called.
                return _submitCommand ?? (_submitCommand = new RelayCommand(Submit, CanSubmit));
            }
        }

        public RelayCommand EditCommand
        {
            get
            {
                return _editCommand ?? (_editCommand = new RelayCommand(EditMachineryDischarge, CanEditMachineryDischarge));
            }
        }

        #endregion

        #endregion

        #region Constructor
        public AdditionalOperationalEventSummaryViewModel(VesselDischargeDetailsResponseViewModel parameter, INavigationContext context)
            : base(context)
        {
            this.Parameter = parameter;
            // The null check uses the field that the Parameter setter just assigned; without a
            // discharge id nothing is loaded and the detail stays null.
            if (_parameter != null && !string.IsNullOrWhiteSpace(parameter.DischargeId))
            {
                this.ReleaseCurrentCancelationToken();
                var cancellationToken = this.CreateCurrentCancelationToken();
                Task taskResult = Task.WhenAll(this.SetAdditionalOperationDetailAsync(parameter.DischargeId, cancellationToken));
            }
            // Only commands already built by their getters are notified here; ones created later
            // read their predicate when first queried.
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Parameterless constructor for design time; it uses a design navigation context and loads
        /// nothing.
        /// </summary>
        public AdditionalOperationalEventSummaryViewModel() : base(NavigationContext.DesignContext()) { }
        #endregion

        #region Command Methods
        private bool CanSubmit()
        {
            return this._parameter != null && this._parameter.HasSubmitRight;
        }

        private void Submit()
        {
            // An outstanding required attachment blocks submission with an alert, and no
            // confirmation is shown.
            if (this.Parameter != null && this.Parameter.IsAttachmentRequired)
            {
                base.VMService.DialogService.Alert("Kindly attach the port discharge certificate to submit the record for an approval.");
            }
            else
            {
                base.VMService.DialogService.Confirm("This entry cannot be amended once submitted for approval.\nContinue?", ((obj) => 
                {
                    // The dialog result is compared to true, so a null or false answer sends
                    // nothing.
                    if (obj != null && obj == true)
                    { 
                        var statusRequest = new ChangeWasteDischargeStatusRequest();
                        statusRequest.DischargeType = (DischargeType)this.Parameter.DischargeType;
                        statusRequest.Status = EnvironmentalStatus.Submitted;
                        statusRequest.WasteId = this.Parameter.DischargeId;
                        // The request goes to whichever recipient is registered for this token;
                        // this class does not change the status itself.
                        Messenger.Default.Send(statusRequest, "SubmitForApprovalToken");
                    }
                }));
            }
        }

        private void EditMachineryDischarge()
        {
            // The guard repeats the command's predicate, so a direct call cannot navigate for a
            // record that is not editable.
            if (CanEditMachineryDischarge())
            {
                var envManParameter = new EnvironmentalManagementParameter()
                {
                    MenuItem = this._parameter.SelectedVessel,
                    VesselId = this._parameter.SelectedVessel.Identifier,
                    WasteDischargeId = this._parameter.DischargeId
                };
                this.VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEventTypeView(this.NavigationContext, envManParameter, "AddEditAdditionalOperationsEventView");
            }
        }

        private bool CanEditMachineryDischarge()
        {
            var defaultValue = true;
            // Editing needs a non-deleted record whose status description text equals that of
            // Unapproved or Rejected; any other status, such as Submitted, disables the command.
            return (this._parameter != null && this._parameter.IsDeleted == false && (
                        this._parameter.DischargeStatusDescription == DataServices.Shared.Enumerations.EnumsHelper.GetDescription(EnvironmentalStatus.Unapproved)
                        || this._parameter.DischargeStatusDescription == DataServices.Shared.Enumerations.EnumsHelper.GetDescription(EnvironmentalStatus.Rejected))) && defaultValue;
        }

        private void RaiseCommandChanges()
        {
            if (_editCommand != null)
            {
                this._editCommand.RaiseCanExecuteChanged();
            }
            if (this._submitCommand != null)
            {
                this._submitCommand.RaiseCanExecuteChanged();
            }
        }
        #endregion

        #region Methods
        private async Task SetAdditionalOperationDetailAsync(string dischargeId, CancellationToken token)
        {
            this.AddIsBusy();
            AdditionalOperationalGeneralRemarkDetail response = null;
            try
            {
                response = await this.VMService.DataService.VesselEnvManService.GetAdditionalOperationalGeneralRemark(dischargeId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }

            // When the call is cancelled or returns null, AdditionalOperationalDetail keeps its
            // previous value.
            if (response != null)
            {
                this.AdditionalOperationalDetail = new AdditionalOperationalGeneralRemarkDetailViewModel(false, response, this.NavigationContext);
            }
        }

        public override void Cleanup()
        {
            if (this.AdditionalOperationalDetail != null)
            {
                this.AdditionalOperationalDetail.Cleanup();
                this.AdditionalOperationalDetail = null;
            }

            // Only the edit command reference is dropped here; the detail above is cleaned before
            // it is cleared.
            if (this._editCommand != null)
            {
                this._editCommand = null;
            }
            base.Cleanup();
        }
        #endregion
    }

}
