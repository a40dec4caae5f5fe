/*
 * Edits an inspection's detention status and days detained inside a dialog, loading the current
 * values first and saving them back through the inspection manager API. Refresh reads the vessel
 * and inspection ids from the navigation parameter into fields that every loader and the save
 * read. It runs three lookups in parallel, loads the vessel header, and only then copies the saved
 * values into the fields without marking the dialog dirty. User edits go through the property
 * setters, which mark the dialog dirty and re-evaluate SaveCommand. SaveAsync validates, sends the
 * request, shows an alert, broadcasts a side-list refresh and closes the dialog.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.InspectionManager;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.Inspection.ViewModel.Start.SubViewModels
{
    /// <summary>
    /// Dialog view model that edits an inspection's detention status and days detained, then saves
    /// them and asks the side list to refresh.
    /// </summary>
    public class UpdateDetentionDetailsDialogViewModel : BaseNavigationViewModel
    {
        #region private members

        /// <summary>
        /// Set only by ExtractParameter; if a later parameter is not an
        /// InspectionNavigationParameter, both ids keep their earlier values (null before the first
        /// successful extract).
        /// </summary>
        private string _vesselId;
        private string _inspectionId;
        private int? _daysDetained;
        /// <summary>
        /// Holds only the lookup entries whose LookupCode matches the detention-status key, as
        /// filtered in GetInspectionMaintainerAttribute.
        /// </summary>
        private List<InspectionMaintainerAttributeDetail> _detentionStatusList;
        private InspectionMaintainerAttributeDetail _selectedDetentionStatus;
        /// <summary>
        /// The inspection as loaded; OnDaysDetainedChanged reads its DaysDetained to revert a
        /// declined entry.
        /// </summary>
        private EvraTo.Contracts.DtoClasses.Inspection _inspectionDetails;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private List<InspectionAuditLogResponse> _inspectionAuditLogs;
        private RelayCommand _saveCommand;

        #endregion

        #region public properties

        public int? DaysDetained
        {
            get => _daysDetained;
            set
            {
                // Set returns true only when the value actually changes, so assigning the current
                // value again neither prompts nor marks the dialog dirty.
                if (Set(() => DaysDetained, ref _daysDetained, value))
                {
                    OnDaysDetainedChanged();
                }
            }
        }

        public List<InspectionMaintainerAttributeDetail> DetentionStatusList
        {
            get => _detentionStatusList;
            set => Set(() => DetentionStatusList, ref _detentionStatusList, value);
        }

        public InspectionMaintainerAttributeDetail SelectedDetentionStatus
        {
            get { return _selectedDetentionStatus; }
            set
            {
                if (Set(() => SelectedDetentionStatus, ref _selectedDetentionStatus, value))
                {
                    // Any status change, including one the user picks, marks the dialog dirty.
                    RaiseUIPropertyChanges();
                }
            }
        }

        public EvraTo.Contracts.DtoClasses.Inspection InspectionDetails
        {
            get { return _inspectionDetails; }
            set { Set(() => InspectionDetails, ref _inspectionDetails, value); }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        public List<InspectionAuditLogResponse> InspectionAuditLogs
        {
            get { return _inspectionAuditLogs; }
            set { Set(() => InspectionAuditLogs, ref _inspectionAuditLogs, value); }
        }
        #endregion

        #region commands

        /// <summary>
        /// Created lazily on first access; RaiseCommandChanges only re-queries CanSave once this
        /// has been read at least once.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
        #endregion

        #region construct and dispose

        public UpdateDetentionDetailsDialogViewModel() : base("Update Detention Details", "Update Detention Details",
            new ResourceIcon(""))
        {
            // Registers the two validators once per instance; an empty string from a validator
            // means the property is valid.
            CreateValidations();
        }
        #endregion

        #region private methods
        private void CreateValidations()
        {
            AddPropertyValidation(() => SelectedDetentionStatus, () =>
            {
                if (SelectedDetentionStatus == null)
                {
                    return "Detention status cannot be blank.";
                }

                return string.Empty;
            });

            // Null and zero are reported with separate messages, so the user sees which case
            // applies.
            AddPropertyValidation(() => DaysDetained, () =>
            {
                if (DaysDetained == null)
                {
                    return "Days detained cannot be blank.";
                }

                // Only zero is rejected here; negative values pass this check.
                if (DaysDetained == 0)
                {
                    return "Days detained should be greater than 0.";
                }

                return string.Empty;
            });
        }

        #region command methods

        private bool CanSave()
        {
            // Loaded values are written to backing fields and never call AddIsDirty, so Save stays
            // disabled until the user changes a field, and also while any load or save holds the
            // busy state.
            return NavigationContext != null && NavigationContext.IsDirty && !IsBusy;
        }

        private void Save()
        {
            // Fire-and-forget; SaveAsync reports its own success or failure.
            var _ = SaveAsync();
        }

        private async Task SaveAsync()
        {
            // When validation fails nothing else runs: no request is sent, and the dialog stays
            // open and dirty.
            if (Validate())
            {
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                CancellationToken token = GetCurrentCancellationToken();
                // Only cancellation is caught; a cancelled save shows no alert, but the steps
                // after this block still clear dirty, broadcast and close.
                try
                {
                    UpdateResponse<bool> response = null;
                    // When either id is missing no request is sent, response stays null and the
                    // failure alert is shown.
                    if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_inspectionId))
                    {
                        // Uses the _daysDetained field directly; validation has already rejected a
                        // null status, so IalIdDetentionStatus normally carries the chosen entry's
                        // IalId.
                        InspectionDetentionDetail request = new InspectionDetentionDetail
                        {
                            VesselId = _vesselId,
                            InspectionId = _inspectionId,
                            DaysDetained = _daysDetained,
                            IalIdDetentionStatus = SelectedDetentionStatus != null ? SelectedDetentionStatus.IalId : null
                        };
                        response =
                            await VMService.DataService.InspectionManagerAPI.SaveInspectionDetentionDetail(request,
                                token);
                    }

                    // A null response (no ids) and a response with OperationSuccess false both
                    // take the error branch.
                    if (response != null && response.OperationSuccess)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Success,
                            "Detention details updated successfully.");
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error,
                            "Failed to update detention details.");
                    }
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // Runs after every validated attempt, whether it succeeded, failed or was
                // cancelled, so the dialog always closes and the list refreshes.
                ClearIsDirty();
                // The "RefreshSideList" token must match the listener's registration, or the
                // refresh is never received.
                Messenger.Default.Send(_inspectionId, "RefreshSideList");
                // Called after the refresh message is sent, so listeners receive the inspection id
                // before the dialog goes away.
                CloseAfterSave();
            }
        }

        #endregion

        /// <summary>
        /// When _inspectionId is blank no call is made and InspectionDetails keeps whatever it held
        /// before; only cancellation is swallowed here.
        /// </summary>
        private async Task GetInspectionDetails(CancellationToken token)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(_inspectionId))
                {
                    InspectionDetails =
                        await VMService.DataService.VesselServiceCoreAPI.GetInspectionByInspectionId(_inspectionId,
                            token);
                }
            }
            catch (OperationCanceledException)
            {
            }
        }

        private async Task GetInspectionAuditLogs(CancellationToken token)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(_inspectionId))
                {
                    // Restricts the audit log to the detention-details-updated event type, passed
                    // as its string key from EnumsHelper.GetKeyValue.
                    InspectionAuditLogRequest inspectionAuditLogRequest = new InspectionAuditLogRequest
                    {
                        InspectionId = _inspectionId,
                        EventTypeIds = new List<string>
                        {
                            EnumsHelper.GetKeyValue(VesVisitAuditEventType.InspectionDetentionDetailsUpdated)
                        }
                    };

                    InspectionAuditLogs =
                        await VMService.DataService.InspectionManagerAPI.GetInspectionAuditLogs(
                            inspectionAuditLogRequest, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
        }

        private async Task GetInspectionMaintainerAttribute(CancellationToken token)
        {
            // Stays null when the call is cancelled, which skips the filtering below and leaves
            // DetentionStatusList unchanged.
            List<InspectionMaintainerAttributeDetail> result = null;
            try
            {
                result = await VMService.DataService.MaintainerService
                    .GetInspectionMaintainerAttribute(new List<InspectionMaintainerAttribute>
                    {
                        InspectionMaintainerAttribute.DetentionStatus
                    }, token);
            }
            catch (OperationCanceledException)
            {
            }

            if (result != null && result.Any())
            {
                // Keeps only entries whose LookupCode matches the detention-status key; if none
                // match, DetentionStatusList stays unchanged.
                if (result.Any(r => r.LookupCode == EnumsHelper.GetKeyValue(InspectionMaintainerAttribute
                    .DetentionStatus)))
                {
                    // Assigning through the property raises change notification so the status
                    // picker rebinds to the filtered list.
                    DetentionStatusList = result.Where(r => r.LookupCode == EnumsHelper.GetKeyValue(InspectionMaintainerAttribute.DetentionStatus)).ToList();
                }
            }
        }

        private void ExtractParameter(object parameter)
        {
            // The type test already excludes null, so the later null checks never fail for a
            // parameter that passes it.
            if (parameter != null && parameter is InspectionNavigationParameter)
            {
                InspectionNavigationParameter param = parameter as InspectionNavigationParameter;
                if (param != null)
                {
                    _vesselId = param.VesselId;
                    _inspectionId = param.InspectionId;
                }
            }
        }

        /// <summary>
        /// Writes the backing fields directly so the property setters do not run; that avoids the
        /// long-detention prompt and keeps the loaded values from marking the dialog dirty.
        /// </summary>
        private void SetExistingInspectionDetails()
        {
            if (InspectionDetails != null)
            {
                if (!string.IsNullOrWhiteSpace(InspectionDetails.IalIdDetentionStatus) && DetentionStatusList != null &&
                    DetentionStatusList.Any())
                {
                    // FirstOrDefault yields null when no entry's IalId matches the saved one,
                    // which leaves the status empty and makes validation report it as blank.
                    _selectedDetentionStatus = DetentionStatusList.FirstOrDefault(x =>
                        x.IalId.Equals(InspectionDetails.IalIdDetentionStatus));
                    // Raised by hand because the backing field was written directly and no setter
                    // notification fired.
                    RaisePropertyChanged(() => SelectedDetentionStatus);
                }

                // A null DaysDetained becomes 0 through Convert.ToInt32, so validation then
                // reports it as not greater than 0.
                _daysDetained = Convert.ToInt32(InspectionDetails.DaysDetained);
                RaisePropertyChanged(() => DaysDetained);
            }
        }

        private async Task GetVesselHeader()
        {
            // The header view model is created once and reused on later refreshes; only its
            // VesselId is replaced before each reload.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = _vesselId;
            // Busy is added around the header reload so CanSave stays false until it finishes.
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        private void OnDaysDetainedChanged()
        {
            // A value above 3 asks for confirmation, e.g. entering 5 prompts "is 5 days correct?".
            if (DaysDetained > 3)
            {
                // The callback runs after the user answers, and by then DaysDetained already holds
                // the new value. Example: the saved value is 2, the user types 5 and declines; the
                // setter runs with 2, which does not prompt because it is not above 3.
                VMService.DialogService.Confirm($"Days Detained is larger than is typical, is {DaysDetained} days correct?", (bool? confirm) =>
                {
                    if (confirm != true)
                    {
                        // On decline it reverts to the saved value (or 0 if none), which goes
                        // through the setter again; a saved value above 3 prompts once more.
                        DaysDetained = InspectionDetails.DaysDetained == null ? 0 : Convert.ToInt32(InspectionDetails.DaysDetained);
                    }
                });
            }
            // Runs for every accepted change, whether the value is small, large or reverted, so
            // even a reverted entry leaves the dialog dirty.
            RaiseUIPropertyChanges();
        }

        private void RaiseUIPropertyChanges()
        {
            // The dirty flag is set before command changes are raised so that CanSave reads the
            // new flag when SaveCommand re-queries it.
            AddIsDirty();
            RaiseCommandChanges();
        }

        #endregion


        #region overridden methods

        /// <summary>
        /// The three lookups run in parallel; SetExistingInspectionDetails runs only after all of
        /// them, because matching the saved status needs both the inspection and the status list.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            // Ids are extracted before any loader starts because every loader reads them.
            ExtractParameter(parameter);
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            // This token is shared by the three parallel lookups; the header reload does not
            // receive it.
            CancellationToken token = GetCurrentCancellationToken();
            try
            {
                await Task.WhenAll(GetInspectionDetails(token), GetInspectionMaintainerAttribute(token), GetInspectionAuditLogs(token));
                // Awaited after the three lookups rather than alongside them; it adds and removes
                // its own busy state inside this one.
                await GetVesselHeader();
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Runs even after a cancellation; InspectionDetails and DetentionStatusList may then
            // be null or still hold earlier values, and the null checks in
            // SetExistingInspectionDetails skip the matching parts.
            SetExistingInspectionDetails();
        }

        public override void RaiseCommandChanges()
        {
            // The null-conditional covers a command that was never created because SaveCommand was
            // never read.
            _saveCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Clears the lists, cleans up the child header view model and drops the cached command, so
        /// a later SaveCommand access builds a new one; base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_inspectionDetails != null)
            {
                _inspectionDetails = null;
            }

            if (_detentionStatusList != null)
            {
                _detentionStatusList.Clear();
                _detentionStatusList = null;
            }

            if (_selectedDetentionStatus != null)
            {
                _selectedDetentionStatus = null;
            }

            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_inspectionAuditLogs != null)
            {
                _inspectionAuditLogs.Clear();
                _inspectionAuditLogs = null;
            }

            _saveCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
