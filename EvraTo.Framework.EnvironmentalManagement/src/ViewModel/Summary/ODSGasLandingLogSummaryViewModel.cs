namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Summary
{
    using System;
    using System.Threading.Tasks;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using EvraTo.Contracts.Custom.EnvironmentalManagement;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// summary ViewModel for ODS Gas Landing Log
    /// </summary>
    public class ODSGasLandingLogSummaryViewModel : BaseViewModel
    {
        #region Member Variable Declaration

        /// <summary>
        /// Holds Vessel Discharge Parameter
        /// </summary>
        private VesselDischargeDetailsResponseViewModel _parameter;

        /// <summary>
        /// Holds OdsGasLandingDetail
        /// </summary>
        private ODSGasLandingLogDetailViewModel _odsGasLandingDetail;

        /// <summary>
        /// Holds Submit Command
        /// </summary>
        private RelayCommand _submitCommand;

        /// <summary>
        /// Holds Edit Command
        /// </summary>
        private RelayCommand _editCommand;

        #endregion

        #region Property Declaration

        /// <summary>
        /// Gets or sets Vessel Discharge Parameter
        /// </summary>
        public VesselDischargeDetailsResponseViewModel Parameter
        {
            get
            {
                return this._parameter;
            }

            set
            {
                this.Set(() => this.Parameter, ref this._parameter, value);
            }
        }

        /// <summary>
        /// Gets or sets OdsGasLandingDetail
        /// </summary>
        public ODSGasLandingLogDetailViewModel OdsGasLandingDetail
        {
            get
            {
                return this._odsGasLandingDetail;
            }

            set
            {
                this.Set(() => this.OdsGasLandingDetail, ref this._odsGasLandingDetail, value);
            }
        }

        /// <summary>
        /// Gets Submit Command
        /// </summary>
        public RelayCommand SubmitCommand
        {
            get
            {
                return this._submitCommand ?? (this._submitCommand = new RelayCommand(this.Submit, this.CanSubmit));
            }
        }

        /// <summary>
        /// Gets Edit Command
        /// </summary>
        public RelayCommand EditCommand
        {
            get
            {
                return this._editCommand ?? (this._editCommand = new RelayCommand(this.EditOds, this.CanEditOds));
            }
        }

        #endregion

        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ODSGasLandingLogSummaryViewModel"/> class.
        /// </summary>
        /// <param name="parameter">Vessel Discharge Parameter</param>
        /// <param name="context">INavigationContext</param>
        public ODSGasLandingLogSummaryViewModel(VesselDischargeDetailsResponseViewModel parameter, INavigationContext context)
        : base(context)
        {
            this.Parameter = parameter;
            // The parameter and its SelectedVessel are dereferenced without checks, so neither may
            // be null.
            if (!string.IsNullOrWhiteSpace(parameter.SelectedVessel.Identifier) && !string.IsNullOrWhiteSpace(parameter.DischargeId))
            {
                this.ReleaseCurrentCancelationToken();
                var token = this.CreateCurrentCancelationToken();
                // The load is not awaited, so the constructor returns before the detail arrives.
                var res = this.GetOdsLandingDetailAsync(parameter.DischargeId, token);
            }

            // Commands are created lazily, so at construction this has nothing to notify unless a
            // command was already read.
            this.RaiseCommandChanges();
        }

        #endregion

        #region Command Helpers

        /// <summary>
        /// Raises the changes in CanExexute methods of edit type and submit command
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (this._editCommand != null)
            {
                this._editCommand.RaiseCanExecuteChanged();
            }

            if (this._submitCommand != null)
            {
                this._submitCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Submit the record for approval
        /// </summary>
        /// <returns>Returns a bool value that specifies whether the record can be submitted for approval </returns>
        private bool CanSubmit()
        {
            return this._parameter != null && this._parameter.HasSubmitRight;
        }

        /// <summary>
        /// Submit the record for approval
        /// </summary>
        private void Submit()
        {
            if (this.Parameter != null && this.Parameter.IsAttachmentRequired)
            {
                this.VMService.DialogService.Alert("Kindly attach the port discharge certificate to submit the record for an approval.");
                return;
            }

            this.VMService.DialogService.Confirm(
                "This entry cannot be amended once submitted for approval.\nContinue?",
                confirmed =>
                {
                    // Nothing is sent unless the user explicitly confirms.
                    if (confirmed != null && confirmed.Value)
                    {
                        ChangeWasteDischargeStatusRequest record = new ChangeWasteDischargeStatusRequest();
                        // This cast throws if DischargeType has no value.
                        record.DischargeType = (DischargeType)this.Parameter.DischargeType;
                        record.Status = EnvironmentalStatus.Pending;
                        record.WasteId = this.Parameter.DischargeId;
                        Messenger.Default.Send(record, "SubmitForApprovalToken");
                    }
                });
        }

        /// <summary>
        /// Edit ODS Gas Landing
        /// </summary>
        private void EditOds()
        {
            var discharegeType = this._parameter.DischargeType;

            // Only ODS landing records open an editor; any other type does nothing.
            if (discharegeType == DischargeType.ODSLanding)
            {
                // IsForSearchAndLink falls back to false while the detail has not loaded yet.
                var parameter = new EnvironmentalManagementParameter { MenuItem = this._parameter.SelectedVessel, VesselId = this._parameter.SelectedVessel.Identifier, WasteDischargeId = this._parameter.DischargeId, IsEditMode = true, IsForSearchAndLink = this.OdsGasLandingDetail != null ? this.OdsGasLandingDetail.CreateEventUsingLandingForm : false, DischargedType = DischargeType.ODSLanding };
                this.VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEventTypeView(this.NavigationContext, parameter, Constants.ODSGasLandingLogView);
            }
        }

        /// <summary>
        /// Determines whether the record can be edited.
        /// The record should be editable, not deleted and its status should be either none or rejected.
        /// </summary>
        /// <returns>Returns whether the user is allowed to edit</returns>
        private bool CanEditOds()
        {
            var canEdit = true;
            // IsEditable is read before the null check, so the check does not prevent a failure
            // when the parameter is null.
            return this._parameter.IsEditable && this._parameter != null && !this._parameter.IsDeleted && (this._parameter.DischargeStatusDescription == EnumsHelper.GetDescription(EnvironmentalStatus.None) || this._parameter.DischargeStatusDescription == EnumsHelper.GetDescription(EnvironmentalStatus.Rejected)) && canEdit;
        }

        #endregion

        /// <summary>
        /// Get ODS Gas Landing Detail
        /// </summary>
        /// <param name="dischargeId">the discharge id</param>
        /// <param name="token">the cancellation token</param>
        /// <returns>Task for async process</returns>
        private async Task GetOdsLandingDetailAsync(string dischargeId, System.Threading.CancellationToken token)
        {
            ODSGasLandingLogDetail response = null;

            this.AddIsBusy();
            try
            {
                response = await this.VMService.DataService.VesselEnvManService.GetODSGasLandingLogDetail(dischargeId, token);
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception ex)
            {
                this.VMService.DialogService.Alert(ex.Message);
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // A null response, including one left by cancellation, still yields an empty detail,
            // so the view never binds to null after loading.
            if (response != null)
            {
                this.OdsGasLandingDetail = new ODSGasLandingLogDetailViewModel(response, this.NavigationContext, false);
            }
            else
            {
                this.OdsGasLandingDetail = new ODSGasLandingLogDetailViewModel(this.NavigationContext);
            }
        }

        /// <summary>
        /// Clean up method for cleaning up objects created
        /// This is for memory optimization
        /// </summary>
        public override void Cleanup()
        {
            if (this.OdsGasLandingDetail != null)
            {
                this.OdsGasLandingDetail.Cleanup();
                this.OdsGasLandingDetail = null;
            }

            // Dropping the commands makes the next access create fresh ones.
            this._editCommand = null;
            this._submitCommand = null;

            base.Cleanup();
        }
    }
}
