/*
 * Holds one vessel's pending digital-verification activities and lets the user verify, view or
 * acknowledge the selected event through dialogs. Activities, events and attributes arrive as
 * separate flat lists in one response and are joined by their ids in AddRangeVesselEntity before
 * each activity is wrapped in a view model. The commands check the selected event's status and
 * ids, the permission flags and the "first event" gate before choosing a dialog. The
 * digital-verification path runs asynchronously: an optional fetch of office data, then a check
 * that a comparison report exists, then navigation. That path reads the view mode stored in
 * _isViewMode before it started.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.Module.ViewModel.Voyage.Digital_Verification;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    /// <summary>
    /// Represents structured contract for Vessel Entity Collection View
    /// </summary>
    public class VoyageDigitalVerificationVesselEntityCollection : BaseEntityCollection<VoyageDigitalVerificationResponseViewModel>
    {
        /// <summary>
        /// The on Event Verified
        /// </summary>
        private Action _onEventVerified;
        /// <summary>
        /// The attributes
        /// </summary>
        private List<Lookup> _attributes;
        /// <summary>
        /// The vessel identifier
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// The first event to validate identifier
        /// </summary>
        private string _firstEventToValidateId;
        /// <summary>
        /// The can fetch latest verification data from office
        /// </summary>
        private bool _canFetchLatestVerificationDataFromOffice;
        /// <summary>
        /// The is view mode
        /// </summary>
        private bool _isViewMode;
        /// <summary>
        /// The permissions
        /// </summary>
        private List<ControlPermission> _permissions;
        /// <summary>
        /// The has verify event permission
        /// </summary>
        private bool _hasVerifyEventPermission;
        /// <summary>
        /// The has acknowledge event permission
        /// </summary>
        private bool _hasAcknowledgeEventPermission;
        /// <summary>
        /// Gets the event details count.
        /// </summary>
        /// <value>
        /// The event details count.
        /// </value>
        public int EventDetailsCount { get; private set; }
        /// <summary>
        /// Gets a value indicating whether this instance is fetching verification data from office.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is fetching verification data from office; otherwise, <c>false</c>.
        /// </value>
        public bool IsFetchingVerificationDataFromOffice { get; private set; }
        /// <summary>
        /// Gets a value indicating whether [has voyage access].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [has voyage access]; otherwise, <c>false</c>.
        /// </value>
        public bool HasVoyageAccess { get; private set; }
        /// <summary>
        /// The verify event command
        /// </summary>
        private RelayCommand _verifyEventCommand;
        /// <summary>
        /// Gets the verify event command.
        /// </summary>
        /// <value>
        /// The verify event command.
        /// </value>
        public RelayCommand VerifyEventCommand
        {
            // Created lazily on first access, so RaiseCommandChanges must allow a null field until
            // the UI binds this property.
            get { return _verifyEventCommand ?? (_verifyEventCommand = new RelayCommand(VerifyEvent, CanVerifyEvent)); }
        }
        /// <summary>
        /// The view event command
        /// </summary>
        private RelayCommand _viewEventCommand;
        /// <summary>
        /// Gets the view event command.
        /// </summary>
        /// <value>
        /// The view event command.
        /// </value>
        public RelayCommand ViewEventCommand
        {
            get { return _viewEventCommand ?? (_viewEventCommand = new RelayCommand(ViewEvent, CanViewEvent)); }
        }
        /// <summary>
        /// The acknowledge event command
        /// </summary>
        private RelayCommand _acknowledgeEventCommand;
        /// <summary>
        /// Gets the acknowledge event command.
        /// </summary>
        /// <value>
        /// The acknowledge event command.
        /// </value>
        public RelayCommand AcknowledgeEventCommand
        {
            get { return _acknowledgeEventCommand ?? (_acknowledgeEventCommand = new RelayCommand(AcknowledgeEvent, CanAcknowledgeEvent)); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VoyageDigitalVerificationVesselEntityCollection"/> class.
        /// </summary>
        /// <param name="navigationContext">The navigation context.</param>
        /// <param name="vesselId">The vessel identifier.</param>
        /// <param name="attributes">The attributes.</param>
        /// <param name="onEventVerified">The on event verified.</param>
        /// <param name="canFetchLatestVerificationDataFromOffice">if set to <c>true</c> [can fetch latest verification data from office].</param>
        public VoyageDigitalVerificationVesselEntityCollection(INavigationContext navigationContext, string vesselId, List<Lookup> attributes, Action onEventVerified, bool canFetchLatestVerificationDataFromOffice)
              : base(navigationContext)
        {
            // Only stores the values; nothing is loaded and both permission flags stay false, so
            // verify and acknowledge remain disabled unless the other constructor is used.
            _vesselId = vesselId;
            _attributes = attributes;
            _onEventVerified = onEventVerified;
            _canFetchLatestVerificationDataFromOffice = canFetchLatestVerificationDataFromOffice;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VoyageDigitalVerificationVesselEntityCollection"/> class.
        /// </summary>
        /// <param name="navigationContext">The navigation context.</param>
        /// <param name="vesselId">The vessel identifier.</param>
        /// <param name="attributes">The attributes.</param>
        /// <param name="onEventVerified">The on event verified.</param>
        /// <param name="canFetchLatestVerificationDataFromOffice">if set to <c>true</c> [can fetch latest verification data from office].</param>
        /// <param name="response">The response.</param>
        /// <param name="permissions">The permissions.</param>
        /// <param name="hasModuleAccess">if set to <c>true</c> [has module access].</param>
        public VoyageDigitalVerificationVesselEntityCollection(INavigationContext navigationContext, string vesselId, List<Lookup> attributes, Action onEventVerified, bool canFetchLatestVerificationDataFromOffice, VoyageDigitalVerificationDetail response, List<ControlPermission> permissions, bool hasModuleAccess) :
            this(navigationContext, vesselId, attributes, onEventVerified, canFetchLatestVerificationDataFromOffice)
        {
            // Permissions and access are stored before GetPermissions, which reads both; the
            // response is loaded first so its items exist when command state is raised.
            _permissions = permissions;
            HasVoyageAccess = hasModuleAccess;
            AddRangeVesselEntity(response);
            GetPermissions();
        }

        /// <summary>
        /// Refresh
        /// </summary>
        protected override async Task Refresh(CancellationToken token)
        {
            // Stays null when the vessel id is blank or the call is cancelled;
            // AddRangeVesselEntity then adds nothing but still resets EventDetailsCount.
            VoyageDigitalVerificationDetail response = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(this._vesselId))
                {
                    // Only cancellation is caught below; any other exception from this call leaves
                    // Refresh without adding items.
                    response = await VMService.DataService.SSMarineVoyageReportingAPI.GetPendingDigitalVerificationVesselConfirmation(this._vesselId, token);
                }
            }
            catch (OperationCanceledException)
            {
                // Ignore like no data found
            }
            // Appends to the existing Items, and the count computed inside covers every item in
            // the collection, not only these.
            AddRangeVesselEntity(response);
        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            // Null-conditional because a command that was never requested has no bindings to
            // notify.
            _verifyEventCommand?.RaiseCanExecuteChanged();
            _viewEventCommand?.RaiseCanExecuteChanged();
            _acknowledgeEventCommand?.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Gets the permissions.
        /// </summary>
        private void GetPermissions()
        {
            // Without voyage access or with no permissions, both flags keep their current value,
            // which is false unless set earlier.
            if (HasVoyageAccess && _permissions != null && _permissions.Any())
            {
                // ControlId is converted to upper case so the match against the upper-case
                // constant ignores case; the control must also carry a true Permission.
                _hasVerifyEventPermission = _permissions.Any(x => x.ControlId.ToString().ToUpper() == "E7AB54EC-3C5B-4685-A40D-91D7B90E4737" && x.Permission);
                _hasAcknowledgeEventPermission = _permissions.Any(x => x.ControlId.ToString().ToUpper() == "928704F2-43D7-4248-9FF3-E477670210D3" && x.Permission);
            }
            // Re-evaluates command state now that the flags may have changed, so buttons enable
            // without waiting for a selection change.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Adds the range vessel entity.
        /// </summary>
        /// <param name="response">The response.</param>
        private void AddRangeVesselEntity(VoyageDigitalVerificationDetail response)
        {
            // A null response skips all joining but still falls through to the count reset below.
            if (response != null)
            {
                // ForEach is used below, so ActivityDetails must be a List; with no activities
                // nothing is added at all.
                if (response.ActivityDetails != null && response.ActivityDetails.Any())
                {
                    // With no events, activities are still added below, but their EventDetails are
                    // not assigned here and _firstEventToValidateId keeps its previous value.
                    if (response.EventDetails != null && response.EventDetails.Any())
                    {
                        // Add event details to activity
                        response.ActivityDetails.ForEach(act =>
                        {
                            // Events are matched to an activity by both PosId and VesId; an event
                            // matching no activity is attached to none, and one matching two is
                            // attached to both.
                            act.EventDetails = response.EventDetails.Where(ev => ev.PosId == act.PosId && ev.VesId == act.VesId)?.ToList();

                            // When the response has no attributes, this whole block is skipped, so
                            // the ChtId, VoyId and PosId copies below do not happen either.
                            if (act.EventDetails != null && act.EventDetails.Any() && response.AttributeDetails != null && response.AttributeDetails.Any())
                            {
                                act.EventDetails.ForEach(ev =>
                                {
                                    // Only attributes with a PpeValue above zero count; a value of
                                    // null or 0 is ignored. A sea-passage event is matched on
                                    // SpaId first, and if no attribute matches that way it falls
                                    // to the PsfId branch, like a port event.
                                    if (ev.IsSeaPassage && response.AttributeDetails.Any(atr => atr.PpeValue != null && atr.PpeValue > 0 && ev.PosId == atr.PosId && ev.VesId == atr.VesId && ev.SpaId == atr.SpaId))
                                    {
                                        // Assigns only when a match exists, so an event with no
                                        // matching attribute keeps whatever AttributeDetails it
                                        // already had.
                                        ev.AttributeDetails = response.AttributeDetails.Where(atr => atr.PpeValue != null && atr.PpeValue > 0 && ev.PosId == atr.PosId && ev.VesId == atr.VesId && ev.SpaId == atr.SpaId)?.ToList();
                                    }
                                    else if (response.AttributeDetails.Any(atr => atr.PpeValue != null && atr.PpeValue > 0 && ev.PosId == atr.PosId && ev.VesId == atr.VesId && ev.PsfId == atr.PsfId))
                                    {
                                        ev.AttributeDetails = response.AttributeDetails.Where(atr => atr.PpeValue != null && atr.PpeValue > 0 && ev.PosId == atr.PosId && ev.VesId == atr.VesId && ev.PsfId == atr.PsfId)?.ToList();
                                    }
                                    // Copies the activity's chart and voyage ids onto the event;
                                    // PosId is already equal because of the join filter above.
                                    ev.ChtId = act.ChtId;
                                    ev.VoyId = act.VoyId;
                                    ev.PosId = act.PosId;
                                });
                            }
                        });

                        // Taken from the unjoined response list, so its order decides which event
                        // counts as next in line, even if that event belongs to no activity.
                        var firstEventToVerify = response.EventDetails?.FirstOrDefault();
                        // Sea-passage events are identified by SpaId and port events by PsfId. If
                        // the first event is a sea passage with SpaId "S1", only an event whose id
                        // is "S1" may be verified or acknowledged.
                        _firstEventToValidateId = firstEventToVerify != null ? (firstEventToVerify.IsSeaPassage ? firstEventToVerify.SpaId : firstEventToVerify.PsfId) : null;
                    }
                    // One view model per activity; the false flag and the callback are passed to
                    // each item unchanged.
                    AddRange(response.ActivityDetails.Select(x => new VoyageDigitalVerificationResponseViewModel(x, NavigationContext, false, _onEventVerified)));
                }
            }

            // Recomputed from scratch over all Items. For example, two items whose event
            // collections hold 3 and 2 give 5; an item with a null collection adds 0.
            EventDetailsCount = 0;
            if (Items != null && Items.Any())
            {
                foreach (VoyageDigitalVerificationResponseViewModel item in Items)
                {
                    EventDetailsCount = (EventDetailsCount + (item.EventDetailsCollection != null ? item.EventDetailsCollection.ItemsCount : 0));
                }
            }
        }

        #region Verify Event

        /// <summary>
        /// Determines whether this instance [can verify event]
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance [can verify event]; otherwise, <c>false</c>.
        /// </returns>
        private bool CanVerifyEvent()
        {
            // True for an event that either has no verification id yet or is still in progress,
            // whose own id (SpaId for sea passage, PsfId otherwise) is present, and only when the
            // verify permission was granted.
            return SelectedItem != null &&
                   (string.IsNullOrWhiteSpace(SelectedItem.DigitalVerificationId) || SelectedItem.PlkIdEventVerificationStatus == EnumsHelper.GetKeyValue(Enumerations.DigitalNoonEventVerificationStatus.InProgress)) &&
                   (SelectedItem.IsSeaPassage ? !string.IsNullOrWhiteSpace(SelectedItem.SpaId) : !string.IsNullOrWhiteSpace(SelectedItem.PsfId)) &&
                   _hasVerifyEventPermission;
        }

        /// <summary>
        /// Determines whether this instance [can view event]
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance [can view event]; otherwise, <c>false</c>.
        /// </returns>
        private bool CanViewEvent()
        {
            // Needs no permission; only a selection with its relevant event id.
            return SelectedItem != null &&
                   (SelectedItem.IsSeaPassage ? !string.IsNullOrWhiteSpace(SelectedItem.SpaId) : !string.IsNullOrWhiteSpace(SelectedItem.PsfId));
        }

        /// <summary>
        /// Verifies the event.
        /// </summary>
        private void VerifyEvent()
        {
            // Checked again here because Execute can be reached without the CanExecute guard, such
            // as through a direct call.
            if (CanVerifyEvent())
            {
                string eventId = SelectedItem.IsSeaPassage ? SelectedItem.SpaId : SelectedItem.PsfId;

                // Blocks any event other than the first pending one. The check is skipped when
                // either id is blank, and the comparison is case-sensitive.
                if (!string.IsNullOrWhiteSpace(_firstEventToValidateId) && !string.IsNullOrWhiteSpace(eventId) && !_firstEventToValidateId.Equals(eventId))
                {
                    VMService.DialogService.Alert($"Please complete verification of previous event(s) to proceed.");
                }
                else if (SelectedItem.IsPortCallEventInComplete)
                {
                    VMService.DialogService.Alert($"Selected event is incomplete. Please complete the event to proceed with verification.");
                }
                else if (SelectedItem.PlkIdEventVerificationStatus == EnumsHelper.GetKeyValue(Enumerations.DigitalNoonEventVerificationStatus.InProgress))
                {
                    // An in-progress event reopens its existing verification instead of starting a
                    // new one.
                    NavigateToVesselDialog(false);
                }
                else
                {
                    // Covers events with no verification id yet; the editing mode is false.
                    CheckEventType(false);
                }
            }
        }

        /// <summary>
        /// Views the event.
        /// </summary>
        private void ViewEvent()
        {
            if (CanViewEvent())
            {
                // Needs both the status and an existing verification id; if the id is missing, the
                // event falls through to the later branches.
                if (SelectedItem.PlkIdEventVerificationStatus == EnumsHelper.GetKeyValue(Enumerations.DigitalNoonEventVerificationStatus.AdditionalInformationRequired) &&
                  !string.IsNullOrWhiteSpace(SelectedItem.DigitalVerificationId))
                {
                    // Opened read-only, unlike the same dialog opened from AcknowledgeEvent.
                    NavigateToVesselAcknowledgmentDialog(true);
                }
                else if (SelectedItem.PlkIdEventVerificationStatus == EnumsHelper.GetKeyValue(Enumerations.DigitalNoonEventVerificationStatus.InProgress))
                {
                    NavigateToVesselDialog(true);
                }
                else
                {
                    // Any other status goes through the same type check as verification, but with
                    // view mode on.
                    CheckEventType(true);
                }
            }
        }

        /// <summary>
        /// Checks the type of the event.
        /// </summary>
        private void CheckEventType(bool isViewMode)
        {
            // Stored in the field because the asynchronous path reads it later in
            // NavigateToVesselDialog(comparisionData), after the awaited calls.
            _isViewMode = isViewMode;
            // Digital verification takes precedence; when neither flag is set, nothing happens.
            if (SelectedItem.IsDigitalVerificationApplicable)
            {
                // Started without awaiting, so this method returns before any fetch or navigation,
                // and exceptions from that task are not observed here.
                _ = VerifyComparisonReportExistsAsync();
            }
            else if (SelectedItem.IsFuelConsumptionVerificationApplicable)
            {
                // Built only for fuel-consumption verification; StatusId is left null.
                var navigationParameter = new VoyageListParameter
                {
                    PosId = SelectedItem.PosId,
                    VesselId = _vesselId,
                    PsfId = SelectedItem.PsfId,
                    SpaId = SelectedItem.SpaId,
                    StatusId = null,
                    IsFuelConsumptionVerificationApplicable = SelectedItem.IsFuelConsumptionVerificationApplicable,
                    OnSaveAction = _onEventVerified,
                    IsViewMode = isViewMode,
                    PpfId = SelectedItem.PpfId,
                    EventName = SelectedItem.EventName,
                    PortDetails = SelectedItem.PortDetails?.Entity,
                    EventViewName = SelectedItem.EventViewName
                };
                // Port events open the port fuel-consumption dialog and sea passages the EOSP one,
                // both using the selected event's ViewName.
                if (!SelectedItem.IsSeaPassage)
                {
                    VMService.ModuleNavigationService.VoyageReporting.NavigateToPortFuelConsumptionVerificationDialogView(NavigationContext, SelectedItem.ViewName, navigationParameter);
                }
                else
                {
                    VMService.ModuleNavigationService.VoyageReporting.NavigateToEospFuelConsumptionVerificationDialogView(NavigationContext, SelectedItem.ViewName, navigationParameter);
                }
            }
        }

        /// <summary>
        /// Verifies the digital verification report exists asynchronous.
        /// </summary>
        private async Task VerifyComparisonReportExistsAsync()
        {
            // In either branch the report-existence check runs; the office fetch only adds a step
            // in front of it.
            if (_canFetchLatestVerificationDataFromOffice)
            {
                await GetDigitalVerificationDataFromOfficeAsync();
            }
            else
            {
                await CheckDigitalVerificationEnhancedReportExistsAsync();
            }
        }

        /// <summary>
        /// Gets the digital verification data from office asynchronous.
        /// </summary>
        private async Task GetDigitalVerificationDataFromOfficeAsync()
        {
            // Checked again because the method can be called directly, not only from
            // VerifyComparisonReportExistsAsync.
            if (_canFetchLatestVerificationDataFromOffice)
            {
                // Raised before any await so the UI can show progress during the office request.
                IsFetchingVerificationDataFromOffice = true;
                RaisePropertyChanged(() => IsFetchingVerificationDataFromOffice);

                var currentJwtToken = VMService.SecurityService.GetCurrentJWTToken();
                // A null JWT object gives a null token, which skips the request below.
                var accessToken = currentJwtToken?.Token;
                DigitalVerificationOfficeDataResponse response = null;

                // The old token is released before a new one is taken, so this request runs with
                // the token from GetCurrentCancellationToken.
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();

                // Paired with RemoveIsBusy in the finally block so the busy state is cleared even
                // when the request throws.
                AddIsBusy();
                try
                {
                    // Only SpaId is sent, so the request needs a sea-passage id. When any value is
                    // blank, response stays null and the report check still follows.
                    if (!string.IsNullOrWhiteSpace(this._vesselId) && SelectedItem != null && !string.IsNullOrWhiteSpace(SelectedItem.SpaId) && !string.IsNullOrWhiteSpace(accessToken))
                    {
                        var request = new DigitalVerificationOfficeDataRequest
                        {
                            VesselId = _vesselId,
                            SpaId = SelectedItem.SpaId,
                            AccessToken = accessToken,
                        };
                        response = await VMService.DataService.SSMarineVoyageReportingAPI.GetDigitalVerificationDataFromOffice(request, token);
                    }
                }
                catch (OperationCanceledException)
                {
                    // Ignore like NO data found
                }
                finally
                {
                    // Runs on success, cancellation and any other exception; only cancellation is
                    // swallowed, other exceptions leave the method after this block.
                    RemoveIsBusy();
                    IsFetchingVerificationDataFromOffice = false;
                    RaisePropertyChanged(() => IsFetchingVerificationDataFromOffice);
                }

                // A failed result with a message delays the report check until the user presses
                // Ok; a failed result without a message goes straight to the check.
                if (response != null && !response.OperationSuccess && !string.IsNullOrWhiteSpace(response.ErrorMessage))
                {
                    DialogParametersExtended modelForCustomDialog = new DialogParametersExtended("Alert", response.ErrorMessage, "InfoGridGeometry", new ButtonCommand("Ok", () =>
                    {
                        // Started without awaiting from the button callback, so the dialog closes
                        // independently of the check.
                        _ = CheckDigitalVerificationEnhancedReportExistsAsync();
                    }));
                    VMService.DialogService.Custom(modelForCustomDialog);
                }
                else
                {
                    // Also reached when the call was skipped or cancelled and response is null.
                    _ = CheckDigitalVerificationEnhancedReportExistsAsync();
                }
            }
        }

        /// <summary>
        /// Checks the digital verification enhanced report exists asynchronous.
        /// </summary>
        private async Task CheckDigitalVerificationEnhancedReportExistsAsync()
        {
            // Same token sequence as the office fetch, so this request runs with a newly obtained
            // token.
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();

            AddIsBusy();
            DigitalNoonVerificationComparisionData comparisionData = null;
            try
            {
                // Needs a SpaId whatever the event type; without it no request is made and
                // comparisionData stays null.
                if (!string.IsNullOrWhiteSpace(this._vesselId) && SelectedItem != null && !string.IsNullOrWhiteSpace(SelectedItem.SpaId))
                {
                    var request = new CheckDigitalVerificationEnhancedReportExistsRequest
                    {
                        VesselId = _vesselId,
                        SpaId = SelectedItem.SpaId,
                    };
                    comparisionData = await VMService.DataService.SSMarineVoyageReportingAPI.CheckDigitalVerificationEnhancedReportExists(request, token);
                }
            }
            catch (OperationCanceledException)
            {
                // Ignore like NO data found
            }
            finally
            {
                // Done before navigation so the busy state is cleared while the dialog opens.
                RemoveIsBusy();
            }

            // Called even when the request was skipped, cancelled or returned null;
            // NavigateToVesselDialog then opens the fallback view.
            NavigateToVesselDialog(comparisionData);
        }

        /// <summary>
        /// Navigates to vessel dialog.
        /// </summary>
        private void NavigateToVesselDialog(DigitalNoonVerificationComparisionData comparisionData)
        {
            // Report id, comparison details and predicted report time come from the comparison
            // data and are null when it is absent; the view mode is the one stored by
            // CheckEventType.
            var navigationParameter = new VoyageListParameter
            {
                PosId = SelectedItem.PosId,
                VesselId = _vesselId,
                SpaId = SelectedItem.SpaId,
                EnhancedNoonReportId = comparisionData?.EnhancedNoonReportId,
                ComparisionReportDetails = comparisionData?.ComparisionReportDetails,
                StatusId = null,
                IsFuelConsumptionVerificationApplicable = SelectedItem.IsFuelConsumptionVerificationApplicable,
                OnSaveAction = _onEventVerified,
                ReportUtcPredictedDateTime = comparisionData?.ReportUtcDateTime,
                DvrId = SelectedItem.VerificationResponseId,
                PlaId = SelectedItem.PlaId,
                ChtId = SelectedItem.ChtId,
                VoyageId = SelectedItem.VoyId,
                IsVesselLoadedFlag = SelectedItem.IsVesselLoadedFlag,
                EospDate = SelectedItem.ActivityEndDate,
                IsViewMode = _isViewMode,
            };

            // A non-blank EnhancedNoonReportId chooses the normal view; otherwise FallbackViewName
            // is used with the same parameters.
            if (comparisionData != null && !string.IsNullOrWhiteSpace(comparisionData.EnhancedNoonReportId))
            {
                VMService.ModuleNavigationService.VoyageReporting.NavigateToDigitalVerificationReportDialogView(NavigationContext, SelectedItem.ViewName, navigationParameter);

            }
            else
            {
                VMService.ModuleNavigationService.VoyageReporting.NavigateToDigitalVerificationReportDialogView(NavigationContext, SelectedItem.FallbackViewName, navigationParameter);
            }
        }

        /// <summary>
        /// Navigates to vessel acknowledgment dialog.
        /// </summary>
        private void NavigateToVesselAcknowledgmentDialog(bool isViewMode)
        {
            // The existing verification id is passed as EnhancedNoonReportId and the current
            // status as StatusId, so the dialog opens that verification rather than a new one.
            var navigationParameter = new VoyageListParameter
            {
                PosId = SelectedItem.PosId,
                VesselId = _vesselId,
                SpaId = SelectedItem.SpaId,
                EnhancedNoonReportId = SelectedItem.DigitalVerificationId,
                StatusId = SelectedItem.PlkIdEventVerificationStatus,
                IsFuelConsumptionVerificationApplicable = SelectedItem.IsFuelConsumptionVerificationApplicable,
                OnSaveAction = _onEventVerified,
                DvrId = SelectedItem.VerificationResponseId,
                PlaId = SelectedItem.PlaId,
                ChtId = SelectedItem.ChtId,
                VoyageId = SelectedItem.VoyId,
                IsVesselLoadedFlag = SelectedItem.IsVesselLoadedFlag,
                EospDate = SelectedItem.ActivityEndDate,
                IsViewMode = isViewMode,
            };

            VMService.ModuleNavigationService.VoyageReporting.NavigateToDigitalVerificationReportDialogView(NavigationContext, SelectedItem.ViewName, navigationParameter);
        }

        #endregion Verify Event

        #region Acknowledge Event

        /// <summary>
        /// Determines whether this instance [can acknowledge event]
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance [can acknowledge event]; otherwise, <c>false</c>.
        /// </returns>
        private bool CanAcknowledgeEvent()
        {
            // Enabled only for events needing more information that already have a verification id
            // and an event id, and only when the acknowledge permission was granted.
            return SelectedItem != null &&
                   SelectedItem.PlkIdEventVerificationStatus == EnumsHelper.GetKeyValue(Enumerations.DigitalNoonEventVerificationStatus.AdditionalInformationRequired) &&
                   !string.IsNullOrWhiteSpace(SelectedItem.DigitalVerificationId) &&
                   (SelectedItem.IsSeaPassage ? !string.IsNullOrWhiteSpace(SelectedItem.SpaId) : !string.IsNullOrWhiteSpace(SelectedItem.PsfId)) &&
                   _hasAcknowledgeEventPermission;
        }

        /// <summary>
        /// Acknowledges the event.
        /// </summary>
        private void AcknowledgeEvent()
        {
            // Unlike VerifyEvent, this method does not re-check its CanExecute condition before
            // reading SelectedItem.
            string eventId = SelectedItem.IsSeaPassage ? SelectedItem.SpaId : SelectedItem.PsfId;

            // Same next-in-line gate as verification: only the first pending event may be
            // acknowledged.
            if (!string.IsNullOrWhiteSpace(_firstEventToValidateId) && !string.IsNullOrWhiteSpace(eventId) && !_firstEventToValidateId.Equals(eventId))
            {
                VMService.DialogService.Alert($"Please complete verification of previous event(s) to proceed.");
            }
            else
            {
                // Opened with view mode off so the user can add the requested information.
                NavigateToVesselAcknowledgmentDialog(false);
            }
        }

        #endregion Acknowledge Event

        /// <summary>
        /// Navigates to vessel dialog.
        /// </summary>
        private void NavigateToVesselDialog(bool isViewMode)
        {
            // Only sea-passage events with digital verification and an existing response id open a
            // dialog; for any other in-progress event, the command does nothing.
            if (SelectedItem.IsSeaPassage && SelectedItem.IsDigitalVerificationApplicable && !string.IsNullOrWhiteSpace(SelectedItem.VerificationResponseId))
            {
                var navigationParameter = new VoyageListParameter
                {
                    PosId = SelectedItem.PosId,
                    VesselId = _vesselId,
                    SpaId = SelectedItem.SpaId,
                    EnhancedNoonReportId = SelectedItem.DigitalVerificationId,
                    StatusId = SelectedItem.PlkIdEventVerificationStatus,
                    IsFuelConsumptionVerificationApplicable = SelectedItem.IsFuelConsumptionVerificationApplicable,
                    OnSaveAction = _onEventVerified,
                    DvrId = SelectedItem.VerificationResponseId,
                    PlaId = SelectedItem.PlaId,
                    ChtId = SelectedItem.ChtId,
                    VoyageId = SelectedItem.VoyId,
                    IsVesselLoadedFlag = SelectedItem.IsVesselLoadedFlag,
                    EospDate = SelectedItem.ActivityEndDate,
                    IsViewMode = isViewMode,
                };

                // Uses ViewName directly, without the comparison-report check or fallback view.
                VMService.ModuleNavigationService.VoyageReporting.NavigateToDigitalVerificationReportDialogView(NavigationContext, SelectedItem.ViewName, navigationParameter);
            }
        }

        /// <summary>
        /// Called when [destroy]
        /// </summary>
        public override void Cleanup()
        {
            // Clear empties the caller's list object, since the field holds the same reference
            // passed to the constructor.
            if (_attributes != null)
            {
                _attributes.Clear();
                _attributes = null;
            }

            if (_verifyEventCommand != null)
            {
                // The command fields are nulled, so a later getter call would build fresh
                // commands.
                _verifyEventCommand = null;
            }
            // Dropping the callback means dialogs opened after cleanup receive a null
            // OnSaveAction.
            _onEventVerified = null;
            _viewEventCommand = null;
            _acknowledgeEventCommand = null;

            // Called last, after this class's own state is released.
            base.Cleanup();
        }

        /// <summary>
        /// Changing the id does not reload; it affects only later Refresh calls, requests and
        /// navigation parameters.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        /// <summary>
        /// Shares the field set by CheckEventType, so the next view or verify action overwrites any
        /// value set here.
        /// </summary>
        public bool IsViewMode
        {
            get { return _isViewMode; }
            set
            {
                _isViewMode = value;
                RaisePropertyChanged(() => IsViewMode);
            }
        }
    }
}
