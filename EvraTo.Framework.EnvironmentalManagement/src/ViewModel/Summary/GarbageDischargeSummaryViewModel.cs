/*
 * Shows one garbage discharge record read-only and lets the user submit it for approval or open it
 * for editing. The navigation constructor stores the discharge parameter. When both the vessel
 * identifier and the discharge id are non-blank, it starts a load that is not awaited and fills
 * GarbageDischarge from the vessel core API later. The parameterless constructor builds fixed
 * sample data, and only under the designer. Both commands are created lazily, and their enabled
 * checks read the stored parameter; Submit passes its request on through the MVVM Light messenger
 * rather than calling a service.
 */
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
    /// Summary ViewModel for garbage discharge
    /// </summary>
    public class GarbageDischargeSummaryViewModel : BaseViewModel
    {
        #region Member Variable Declaration

        /// <summary>
        /// Holds remark header
        /// </summary>
        private string _remarkHeader;

        /// <summary>
        /// Holds Vessel Discharge Parameter
        /// </summary>
        private VesselDischargeDetailsResponseViewModel _parameter;

        /// <summary>
        /// Holds Garbage Discharge
        /// </summary>
        private GarbageDischargeDetailViewModel _garbageDischarge;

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
        /// Gets or sets Remark Header
        /// </summary>
        public string RemarkHeader
        {
            get
            {
                return this._remarkHeader;
            }

            set
            {
                this.Set(() => this.RemarkHeader, ref this._remarkHeader, value);
            }
        }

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
        /// Gets or sets GarbageDischarge
        /// </summary>
        public GarbageDischargeDetailViewModel GarbageDischarge
        {
            get
            {
                return this._garbageDischarge;
            }

            set
            {
                this.Set(() => this.GarbageDischarge, ref this._garbageDischarge, value);
            }
        }

        /// <summary>
        /// Gets Submit Command
        /// </summary>
        public RelayCommand SubmitCommand
        {
            get
            {
                // Created on first access and then reused; the command is enabled only while
                // CanSubmit returns true.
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
                // Built on first read and reused; its enabled state comes from
                // CanEditGarbageDischarge.
                return this._editCommand ?? (this._editCommand = new RelayCommand(this.EditGarbageDischarge, this.CanEditGarbageDischarge));
            }
        }

        #endregion

        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="GarbageDischargeSummaryViewModel"/> class.
        /// </summary>
        /// <param name="parameter">Vessel Discharge Parameter</param>
        /// <param name="context">INavigationContext</param>
        public GarbageDischargeSummaryViewModel(VesselDischargeDetailsResponseViewModel parameter, INavigationContext context)
        : base(context)
        {
            // Stored before the load starts, so the command checks and the edit navigation can
            // read it even when no load runs.
            this.Parameter = parameter;
            // Loading needs both a vessel identifier and a discharge id; if either is null, empty
            // or whitespace, GarbageDischarge stays null and RemarkHeader stays unset.
            if (!string.IsNullOrWhiteSpace(parameter.SelectedVessel.Identifier) && !string.IsNullOrWhiteSpace(parameter.DischargeId))
            {
                this.RemarkHeader = "Remarks";
                this.ReleaseCurrentCancelationToken();
                var token = this.CreateCurrentCancelationToken();
                // The returned task is not awaited, so the constructor returns at once and
                // GarbageDischarge is assigned later through Set, which refreshes bound views.
                var res = this.SetGarbageDetailAsync(parameter.DischargeId, token);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GarbageDischargeSummaryViewModel"/> class.
        /// </summary>
        public GarbageDischargeSummaryViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            // Sample values for the designer, giving a start position of 12°45' N, 21°54' E and an
            // end position of 12°45' S, 21°54' W.
            int minute = 45, direction1 = 21, direction2 = 54, direction3 = 12;
            // At run time this constructor leaves GarbageDischarge null; the sample record exists
            // only in design mode.
            if (this.IsInDesignMode)
            {
                this.GarbageDischarge = new GarbageDischargeDetailViewModel(this.NavigationContext);
                this.GarbageDischarge.WasteDischarge.DischargeMethod = DischargeMethod.OverTheSide;
                // The end date is set one day before the current time, so the sample shows a past
                // discharge.
                this.GarbageDischarge.WasteDischarge.EndDate = DateTime.Now.AddDays(-1);
                this.GarbageDischarge.WasteDischarge.StartLatDirection = "N";
                this.GarbageDischarge.WasteDischarge.StartLatitudeDeg = (decimal?)12.00;
                this.GarbageDischarge.WasteDischarge.StartLatitudeMin = minute;
                this.GarbageDischarge.WasteDischarge.StartLongDirection = "E";
                this.GarbageDischarge.WasteDischarge.StartLongitudeDeg = direction1;
                this.GarbageDischarge.WasteDischarge.StartLongitudeMin = direction2;
                this.GarbageDischarge.WasteDischarge.EndLatDirection = "S";
                this.GarbageDischarge.WasteDischarge.EndLatitudeDeg = direction3;
                this.GarbageDischarge.WasteDischarge.EndLatitudeMin = minute;
                this.GarbageDischarge.WasteDischarge.EndLongDirection = "W";
                this.GarbageDischarge.WasteDischarge.EndLongitudeDeg = direction1;
                this.GarbageDischarge.WasteDischarge.EndLongitudeMin = direction2;
                this.GarbageDischarge.WasteDischarge.Remarks = "Remarks";
            }
        }

        #endregion

        #region Command Helpers

        /// <summary>
        /// Checks whether the record can be submitted for approval
        /// </summary>
        private bool CanSubmit()
        {
            // Returns false when no parameter was supplied; otherwise it follows the parameter's
            // submit right.
            return this._parameter != null && this._parameter.HasSubmitRight;
        }

        /// <summary>
        /// Submit the record for approval
        /// </summary>
        private void Submit()
        {
            // A required attachment blocks submission before any confirmation is shown.
            if (this.Parameter != null && this.Parameter.IsAttachmentRequired)
            {
                this.VMService.DialogService.Alert("Kindly attach the port discharge certificate to submit the record for an approval.");
                return;
            }

            // The status change is built only inside the callback, after the user answers the
            // dialog.
            this.VMService.DialogService.Confirm(
                "This entry cannot be amended once submitted for approval.\nContinue?",
                confirmed =>
                {
                    // A null or false result sends nothing.
                    if (confirmed != null && confirmed.Value)
                    {
                        ChangeWasteDischargeStatusRequest record = new ChangeWasteDischargeStatusRequest();
                        // DischargeType is nullable, so this explicit cast throws
                        // InvalidOperationException when it has no value.
                        record.DischargeType = (DischargeType)this.Parameter.DischargeType;
                        // The request asks for Pending, while editing is only allowed from the
                        // None or Rejected status.
                        record.Status = EnvironmentalStatus.Pending;
                        record.WasteId = this.Parameter.DischargeId;
                        // Delivered to any recipient registered for this message type under the
                        // SubmitForApprovalToken token; this method neither waits for nor observes
                        // the result.
                        Messenger.Default.Send(record, "SubmitForApprovalToken");
                    }
                });
        }

        /// <summary>
        /// Set garbage discharge info details
        /// </summary>
        /// <returns>Task for async process</returns>
        private async Task SetGarbageDetailAsync(string garbageDischargeId, System.Threading.CancellationToken token)
        {
            // The busy indicator is raised here and lowered in finally, so it is cleared on
            // success, on cancellation and on any other exception.
            this.AddIsBusy();
            try
            {
                var response = await this.VMService.DataService.VesselServiceCoreAPI.GetGarbageDischargeDetail(garbageDischargeId, token);

                // A null response leaves GarbageDischarge as it was.
                if (response != null)
                {
                    this.GarbageDischarge = new GarbageDischargeDetailViewModel(response, this.NavigationContext, false);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Edit Garbage Discharge
        /// </summary>
        private void EditGarbageDischarge()
        {
            // Built before the type check; it carries the vessel as the menu item, plus the vessel
            // and discharge ids, so the target view can load the same record.
            var parameter = new EnvironmentalManagementParameter { MenuItem = this._parameter.SelectedVessel, VesselId = this._parameter.SelectedVessel.Identifier, WasteDischargeId = this._parameter.DischargeId };

            // Internal transfers open the generic add/edit event view by its view name; every
            // other discharge type goes to the garbage editor.
            if (this._parameter?.DischargeType == DischargeType.InternalTransfer)
            {
                this.VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEventTypeView(this.NavigationContext, parameter, "AddAccidentalOrExceptionalDischargeView");
            }
            else
            {
                this.VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditGarbage(this.NavigationContext, parameter);
            }
        }

        /// <summary>
        /// Checks whether the user allowed to edit the record or not
        /// </summary>
        /// <returns>
        /// bool whether or not  user allowed to edit
        /// </returns>
        private bool CanEditGarbageDischarge()
        {
            var canEdit = true;
            // Returns true only for a record that is editable and not deleted, and whose status
            // description equals the description of None or of Rejected. A null parameter
            // short-circuits to false before any member is read.
            return this._parameter != null && this._parameter.IsEditable && !this._parameter.IsDeleted && (this._parameter.DischargeStatusDescription == EnumsHelper.GetDescription(EnvironmentalStatus.None) || this._parameter.DischargeStatusDescription == EnumsHelper.GetDescription(EnvironmentalStatus.Rejected)) && canEdit;
        }

        #endregion

        #region Other Helpers

        /// <summary>
        /// Raises the changes in CanExexute methods of edit discharge command and submit discharge command
        /// </summary>
        private void RaiseCommandChanges()
        {
            // A command is refreshed only if it has already been created; a null field means
            // nothing has read the command property yet.
            if (this._editCommand != null)
            {
                this._editCommand.RaiseCanExecuteChanged();
            }

            if (this._submitCommand != null)
            {
                this._submitCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion

        #region Clean Up

        /// <summary>
        /// Clean up method for cleaning up objects created
        /// This is for memory optimization
        /// </summary>
        public override void Cleanup()
        {
            if (this.GarbageDischarge != null)
            {
                // The detail is cleaned up before the reference is dropped, and setting it to null
                // through the property raises a change so bindings let go of it.
                this.GarbageDischarge.Cleanup();
                this.GarbageDischarge = null;
            }

            if (this._editCommand != null)
            {
                // Clearing the cached command means the next read of EditCommand builds a new one.
                this._editCommand = null;
            }

            // Base cleanup runs last, after this class has released its own members.
            base.Cleanup();
        }

        #endregion
    }
}
