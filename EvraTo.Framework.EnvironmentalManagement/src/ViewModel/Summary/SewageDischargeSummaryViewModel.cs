/*
 * Backs the summary screen for one sewage discharge record, with the same submit-for-approval and
 * edit commands as the cargo discharge summary. The constructor loads the record detail under a
 * fresh cancellation token. After the load, the visibility of the quantity and receiver fields is
 * derived from where the discharge happened and from the sewage type. Submit broadcasts a
 * status-change request on the default Messenger after confirmation, and Edit navigates to the
 * sewage add/edit screen with the vessel and discharge id.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Summary
{
    public class SewageDischargeSummaryViewModel : BaseViewModel
    {
        #region Private Members
        /// <summary>
        /// The list entry this summary was opened for; its id, discharge type, status, rights and
        /// selected vessel drive the load and both commands.
        /// </summary>
        private VesselDischargeDetailsResponseViewModel _parameter;
        private SewageDischargeDetailViewModel _sewageDischarge;

        private bool _isQtyVisible;
        private bool _isReceiverVisible;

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
        /// Gets or sets the sewage discharge.
        /// </summary>
        /// <value>
        /// The sewage discharge.
        /// </value>
        public SewageDischargeDetailViewModel SewageDischarge
        {
            get { return _sewageDischarge; }
            set
            {
                Set(() => SewageDischarge, ref _sewageDischarge, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the quantity is visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if the quantity is visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsQtyVisible
        {
            get { return _isQtyVisible; }
            set { Set(() => IsQtyVisible, ref _isQtyVisible, value); }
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
                return _editCommand ?? (_editCommand = new RelayCommand(EditSewageDischarge,
                CanEditSewageDischarge));
            }
        }

        #endregion

        #region Ctor     

        /// <summary>
        /// The parameter and its SelectedVessel are dereferenced before any check, so both must be
        /// non-null. Loading starts only when the vessel identifier and the discharge id are both
        /// non-blank.
        /// </summary>
        public SewageDischargeSummaryViewModel(VesselDischargeDetailsResponseViewModel parameter, INavigationContext context)
       : base(context)
        {
            Parameter = parameter;
            if (!string.IsNullOrWhiteSpace(parameter.SelectedVessel.Identifier) && !string.IsNullOrWhiteSpace(parameter.DischargeId))
            {
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                // A constructor cannot await, so the task is discarded and the load runs in the
                // background under the busy indicator.
                var _ = SetSewageDetailAsync(parameter.DischargeId, token);
            }
        }

        /// <summary>
        /// Parameterless constructor for the designer: it fills a sample holding-tank overboard
        /// record only when IsInDesignMode is true.
        /// </summary>
        public SewageDischargeSummaryViewModel()
        : base(NavigationContext.DesignContext())
        {
            var lat = 12;
            var lat_min = 45;
            var lang = 21;
            var lang_min = 54;

            if (IsInDesignMode)
            {
                var date = DateTime.Now;
                SewageDischarge = new SewageDischargeDetailViewModel(NavigationContext, false);
                SewageDischarge.OverBoardMethod = true;
                SewageDischarge.SewageType = DischargeWasteType.HoldingTank;
                // Drops the seconds and any finer part, so the sample start time shows whole
                // minutes.
                SewageDischarge.WasteDischarge.StartDate = new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, 0);
                SewageDischarge.WasteDischarge.EndDate = DateTime.Now.AddDays(-1);
                SewageDischarge.WasteDischarge.StartLatDirection = "N";
                SewageDischarge.WasteDischarge.StartLatitudeDeg = lat;
                SewageDischarge.WasteDischarge.StartLatitudeMin = lat_min;
                SewageDischarge.WasteDischarge.StartLongDirection = "E";
                SewageDischarge.WasteDischarge.StartLongitudeDeg = lang;
                SewageDischarge.WasteDischarge.StartLongitudeMin = lang_min;
                SewageDischarge.WasteDischarge.EndLatDirection = "S";
                SewageDischarge.WasteDischarge.EndLatitudeDeg = lat;
                SewageDischarge.WasteDischarge.EndLatitudeMin = lat_min;
                SewageDischarge.WasteDischarge.EndLongDirection = "W";
                SewageDischarge.WasteDischarge.EndLongitudeDeg = lang;
                SewageDischarge.WasteDischarge.EndLongitudeMin = lang_min;
                SewageDischarge.WasteDischarge.Remarks = "Remarks";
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
            // The attachment check comes first, so a flagged record only gets an alert and no
            // confirmation dialog.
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
                        // Broadcast under the "SubmitForApprovalToken" token to whichever
                        // recipient registered for it; the outcome is not checked here.
                        GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(request, "SubmitForApprovalToken");

                    }
                });
            }
        }
        /// <summary>
        /// The API call and the view-model construction both sit inside try, so a cancelled call
        /// leaves SewageDischarge unchanged. The flag update below still runs after a cancellation,
        /// but not when the call throws any other exception.
        /// </summary>
        private async Task SetSewageDetailAsync(string sewageDetailId, CancellationToken token)
        {
            AddIsBusy();

            try
            {
                var response = await VMService.DataService.VesselServiceCoreAPI
                .GetSewageDischargeDetail(sewageDetailId, token);

                if (response != null)
                {
                    SewageDischarge = new SewageDischargeDetailViewModel(response, NavigationContext);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Both flags start false, and only the branches below can turn them on.
            IsQtyVisible = false;
            IsReceiverVisible = false;

            if (SewageDischarge != null && SewageDischarge.WasteDischarge != null)
            {
                // At sea, quantity shows only for the holding-tank method and the receiver stays
                // hidden. At port, both show only when the sewage type is Discharged. A discharge
                // that is neither at sea nor at port shows neither.
                if (SewageDischarge.WasteDischarge.IsDischargeAtSea)
                {
                    IsQtyVisible = SewageDischarge.IsHoldingTankMethod;

                }
                else if (SewageDischarge.WasteDischarge.IsDischargeAtPort)
                {
                    IsQtyVisible = SewageDischarge.SewageType == DischargeWasteType.Discharged;
                    IsReceiverVisible = SewageDischarge.SewageType == DischargeWasteType.Discharged;
                }
            }
        }
        /// <summary>
        /// Edits the sewage discharge.
        /// </summary>
        private void EditSewageDischarge()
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
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditSewage(NavigationContext, envParameter);

        }
        /// <summary>
        /// Determines whether [can edit sewage discharge].
        /// </summary>
        /// <returns></returns>
        private bool CanEditSewageDischarge()
        {
            bool temp = true;
            // Allows editing only when the entry is editable and not deleted, and when its status
            // description equals the description text of Draft or Rejected; the check compares
            // display strings.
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

        #endregion

        #region Dispose
        /// <summary>
        /// Cleanup vm
        /// </summary>
        public override void Cleanup()
        {
            // Cleans up the sewage detail view model and releases it before the base cleanup runs.
            if (SewageDischarge != null)
            {
                SewageDischarge.Cleanup();
                SewageDischarge = null;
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
