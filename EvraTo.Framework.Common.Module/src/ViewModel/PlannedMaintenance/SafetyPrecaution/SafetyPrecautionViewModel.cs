/*
 * Keeps the list of safety precautions that can be ticked for a source record, and tracks which
 * are stored for it. Refresh first loads every available precaution as a lookup attribute wrapped
 * in SafetyPrecautionWrapper. It then marks the chosen ones, either from a list handed in through
 * SetSafetyPrecautionsList or, when none was given, from the server's stored mapping. Afterwards
 * every wrapper gets SetStartMarkDirty, and the owner is told through ExternalChanges. Wrapper
 * ticks come back through OnSafetyPrecautionSelectionChanged, which keeps the "Other" comment box
 * in step, and SaveSafetyPrecautions sends only the rows that changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance.SafetyPrecaution
{
    public class SafetyPrecautionViewModel : BaseViewModel
    {
        /// <summary>
        /// Invoked at the end of Refresh and after every selection change, so the owner can
        /// re-check its state.
        /// </summary>
        public Action ExternalChanges;

        private string _vesselId;
        private string _sourceId;
        private string _mlaSourceId;
        /// <summary>
        /// When non-null, Refresh does not ask the server for stored marks. A non-null but empty
        /// list therefore leaves every row unmarked.
        /// </summary>
        private List<MappedSafetyPrecautionResponse> _localSaveSafetyPrecautionList;

        private bool _isViewMode;

        /// <summary>
        /// Gets or sets a value indicating whether IsViewMode
        /// </summary>
        public bool IsViewMode
        {
            get
            {
                return _isViewMode;
            }

            set
            {
                Set(() => IsViewMode, ref _isViewMode, value);
            }
        }

        /// <summary>
        /// Gets or sets safety precaution list
        /// </summary>
        private SpecialisedObservableCollection<SafetyPrecautionWrapper> _safetyPrecautionList;
        public SpecialisedObservableCollection<SafetyPrecautionWrapper> SafetyPrecautionList
        {
            get { return _safetyPrecautionList; }
            set
            {
                Set(() => SafetyPrecautionList, ref _safetyPrecautionList, value);
            }
        }

        /// <summary>
        /// Gets or sets other safety precaution comment
        /// </summary>
        private string _otherSafetyPrecaution;
        public string OtherSafetyPrecaution
        {
            get { return _otherSafetyPrecaution; }
            set
            {
                // Set returns true only when the value really changed; only then is the text
                // copied into the "Other" row's comment.
                if (Set(() => OtherSafetyPrecaution, ref _otherSafetyPrecaution, value))
                {
                    OnOtherSafetyPrecautionChanged();
                }
            }
        }

        /// <summary>
        /// Gets a property indicating if the other safety precaution box is enabled
        /// </summary>
        private bool _isOtherSafetyPrecautionEnabled;
        /// <summary>
        /// Read-only; the backing field is changed only in SetMappedSafetyPrecautions and
        /// OnSafetyPrecautionSelectionChanged, which raise the change notification themselves.
        /// </summary>
        public bool IsOtherSafetyPrecautionEnabled
        {
            get
            {
                return _isOtherSafetyPrecautionEnabled;
            }
        }

        private int _selectedSafetyPrecautionsCount;

        /// <summary>
		/// Gets or sets a value indicating a property to show count on Safety Precaution tile
		/// </summary>
		public int SelectedSafetyPrecautionsCount
        {
            get
            {
                // Recounted on every read, so the field only holds the last result. It is 0 for a
                // null or empty list; the view updates only when a change notification is raised
                // for this property.
                _selectedSafetyPrecautionsCount = SafetyPrecautionList == null || !SafetyPrecautionList.Any() ? 0 : SafetyPrecautionList.Count(x => x.IsSelected);

                return _selectedSafetyPrecautionsCount;
            }
        }

        private bool _isFromBreakInPassage;
        /// <summary>
        /// Gets or sets flag indicating if the Break In Passage RA is being added through bulk
        /// Used to change the location of Safety Precaution aggregate
        /// </summary>
        public bool IsFromBreakInPassage
        {
            get
            {
                return _isFromBreakInPassage;
            }
            set
            {
                Set(() => IsFromBreakInPassage, ref _isFromBreakInPassage, value);
            }
        }


        public SafetyPrecautionViewModel(INavigationContext navigationContext, string vesselId, string sourceId, string mlaSourceId) : base(navigationContext)
        {
            _vesselId = vesselId;
            _sourceId = sourceId;
            _mlaSourceId = mlaSourceId;
        }

        /// <summary>
        /// When the ViewModel is refreshed, get the Safety Precaution List from the server to populate the collection
        /// </summary>
        /// <returns></returns>
        public async Task Refresh()
        {
            AddIsBusy();
            // Cancels any earlier pending load before a new token is taken.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            try
            {
                // The full lookup list must exist before marks can be applied;
                // GetMappedSafetyPrecaution marks nothing if it is empty.
                await GetSafetyPrecautions(token);

                // Stored marks come from the server only when the caller has not supplied its own
                // list.
                if (_localSaveSafetyPrecautionList == null)
                {
                    await GetMappedSafetyPrecaution(token);
                }
            }
            finally
            {
                RemoveIsBusy();
            }

            // Runs only if neither load threw; an exception other than cancellation skips both
            // this step and the owner notification.
            SetSafetyPrecautionsListMarkDirty();
            RaiseExternalChanges();
        }

        /// <summary>
        /// Save safety precaution List
        /// </summary>
        /// <returns>Boolean</returns>
        public async Task<UpdateResponse<bool>> SaveSafetyPrecautions()
        {
            // Stays null when no request is sent (no source type, blank source id or no changed
            // rows) or when the call is cancelled; callers receive that null.
            UpdateResponse<bool> repsonse = null;
            AddIsBusy();
            try
            {
                ReleaseCurrentCancelationToken();
                CancellationToken token = GetCurrentCancellationToken();
                MappedSafetyPrecautionRequest request = GetSaveRequest();

                // FetchSafetyPrecautionListForSave gives null when nothing changed, so an
                // untouched list sends nothing.
                if (request != null && !string.IsNullOrWhiteSpace(request.SourceId) && request.SafetyPrecautionList != null && request.SafetyPrecautionList.Any())
                {
                    repsonse = await VMService.DataService.VesselServiceCoreAPI.SaveMappedSafetyPrecaution(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            return repsonse;
        }

        /// <summary>
        /// Checks if Safety Precaution is updated or not
        /// </summary>
        /// <returns>Boolean</returns>
        public bool IsSafetyPrecautionUpdated()
        {
            // A row counts as changed when it is stored (PspId set) but now unticked, or not
            // stored (PspId blank) but ticked. For example, PspId "a" with IsSelected false is
            // changed, while PspId "a" that is still ticked is not.
            return _safetyPrecautionList != null && _safetyPrecautionList.Any(s => !(string.IsNullOrWhiteSpace(s.PspId) || s.IsSelected) || (string.IsNullOrWhiteSpace(s.PspId) && s.IsSelected));
        }

        /// <summary>
		/// Generate request to save Safety Precaution
		/// </summary>
        /// <returns>MappedSafetyPrecautionRequest</returns>

        public MappedSafetyPrecautionRequest GetSaveRequest()
        {
            // A request needs only the source type here; SaveSafetyPrecautions also checks the
            // source id before sending.
            if (!string.IsNullOrWhiteSpace(_mlaSourceId))
            {
                var request = new MappedSafetyPrecautionRequest
                {
                    SourceId = _sourceId,
                    MlaIdSourceType = _mlaSourceId,
                    SafetyPrecautionList = FetchSafetyPrecautionListForSave()
                };

                return request;
            }
            return null;
        }

        /// <summary>
        /// Gets the Mapped SafetyPrecaution list from the server
        /// Fills up the SafetyPrecaution List basis this
        /// </summary>
        /// <returns></returns>
        private async Task GetMappedSafetyPrecaution(CancellationToken token)
        {
            AddIsBusy();
            List<MappedSafetyPrecautionResponse> response = null;
            MappedSafetyPrecautionRequest request = GetSafetyPrecautionRequest();
            try
            {
                // The request is null when either id is blank; then no call is made and nothing is
                // marked.
                if (request != null)
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.GetMappedSafetyPrecaution(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Marks are applied only when the server returned some and the lookup list was loaded.
            if (response != null && response.Any() && SafetyPrecautionList != null && SafetyPrecautionList.Any())
            {
                SetMappedSafetyPrecautions(response);
            }
        }

        /// <summary>
        /// Takes the precautions already chosen (kept by the caller while unsaved); the next
        /// refresh marks them instead of loading the stored ones.
        /// </summary>
        public void SetSafetyPrecautionsList(List<MappedSafetyPrecautionResponse> safetyPrecautions)
        {
            _localSaveSafetyPrecautionList = safetyPrecautions;
        }

        /// <summary>
        /// Marks Safety Precautions as selected for the Corresponding Request
		/// Called after receiving from LLBL on module initialization
		/// Called after SafetyPrecaution list are mapped from local saved list
        /// </summary>
        /// <param name="response"></param>
        public void SetMappedSafetyPrecautions(List<MappedSafetyPrecautionResponse> response)
        {
            // Works on a snapshot of the list. Each row takes the first response with the same
            // attribute id, and rows without a match keep their current state.
            SafetyPrecautionList.ToList().ForEach(item =>
            {
                var matchItem = response.FirstOrDefault(x => x.MlaIdAttribute == item.AttributeId);
                if (matchItem != null)
                {
                    item.SetSafetyPrecautionSelection(matchItem.PspValue);
                    item.PspId = matchItem.PspId;
                    item.PspComment = matchItem.PspComment;

                    // For the "Other" row, the backing fields are set directly so the property
                    // setter does not copy the comment back again. The box is enabled here
                    // whenever an "Other" row is in the response.
                    if (matchItem.MlaIdAttribute == EnumsHelper.GetKeyValue(WorkPlanningSafetyPrecaution.Other))
                    {
                        _isOtherSafetyPrecautionEnabled = true;
                        RaisePropertyChanged(() => IsOtherSafetyPrecautionEnabled);

                        _otherSafetyPrecaution = matchItem.PspComment;
                        RaisePropertyChanged(() => OtherSafetyPrecaution);
                    }
                }
            });

            RaisePropertyChanged(() => SelectedSafetyPrecautionsCount);
        }
        /// <summary>
        /// Gets the request to get Safety Precaution
        /// </summary>
        /// <returns></returns>
        private MappedSafetyPrecautionRequest GetSafetyPrecautionRequest()
        {
            // Both ids are needed to look up stored marks; otherwise null is returned and no
            // server call is made.
            if (!string.IsNullOrWhiteSpace(_sourceId) && !string.IsNullOrWhiteSpace(_mlaSourceId))
            {
                var request = new MappedSafetyPrecautionRequest
                {
                    SourceId = _sourceId,
                    MlaIdSourceType = _mlaSourceId,
                };

                return request;
            }

            return null;
        }
        /// <summary>
        /// Gets the Safety Precaution List from the server
        /// </summary>
        /// <returns></returns>
        private async Task GetSafetyPrecautions(CancellationToken token)
        {
            AddIsBusy();
            // Starts empty, so on cancellation the existing SafetyPrecautionList is left as it
            // was, or null.
            List<MaintenanceAttributeLookup> safetyPrecautions = new List<MaintenanceAttributeLookup>();
            List<MaintenanceAttributeLookupCode> lookupCodes = new List<MaintenanceAttributeLookupCode>()
            {
                MaintenanceAttributeLookupCode.MapRaSafetyPrecautions
            };
            try
            {
                safetyPrecautions = await VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(lookupCodes, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (safetyPrecautions != null && safetyPrecautions.Any())
            {
                // Replaces any earlier collection. Each wrapper gets the selection callback and
                // the vessel id, which later goes into save rows.
                SafetyPrecautionList = new SpecialisedObservableCollection<SafetyPrecautionWrapper>(NavigationContext, safetyPrecautions.Select(x => new SafetyPrecautionWrapper(NavigationContext, x)
                {
                    OnSafetyPrecautionSelectionChanged = OnSafetyPrecautionSelectionChanged,
                    VesId = _vesselId
                })
                );
                // Locally kept marks are applied at once; ToList hands over a new list rather than
                // the stored one.
                if (_localSaveSafetyPrecautionList != null && _localSaveSafetyPrecautionList.Any())
                {
                    SetMappedSafetyPrecautions(_localSaveSafetyPrecautionList.ToList());
                }
            }
        }


        private void SetSafetyPrecautionsListMarkDirty()
        {
            if (SafetyPrecautionList != null && SafetyPrecautionList.Any())
            {
                // Runs after all marks are in place, so every wrapper receives this call with its
                // loaded selection already set.
                SafetyPrecautionList.ToList().ForEach(x => x.SetStartMarkDirty());
            }
        }

        private List<MappedSafetyPrecautionResponse> FetchSafetyPrecautionListForSave()
        {
            if (IsSafetyPrecautionUpdated())
            {
                // Uses the same change rule as IsSafetyPrecautionUpdated. PspValue false records
                // an untick, and a comment is sent only for the "Other" row, null for all others.
                return new List<MappedSafetyPrecautionResponse>(_safetyPrecautionList.Where(s => !(string.IsNullOrWhiteSpace(s.PspId) || s.IsSelected) || (string.IsNullOrWhiteSpace(s.PspId) && s.IsSelected)).Select(s => new MappedSafetyPrecautionResponse
                {
                    PspId = s.PspId,
                    PspSourceId = _sourceId,
                    VesId = s.VesId,
                    MlaIdAttribute = s.AttributeId,
                    MlaIdSourceType = _mlaSourceId,
                    PspValue = s.IsSelected,
                    PspComment = s.AttributeId == EnumsHelper.GetKeyValue(WorkPlanningSafetyPrecaution.Other) ? s.PspComment : null
                }));
            }
            // No changes gives null, which makes SaveSafetyPrecautions skip the server call.
            return null;
        }

        private void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        private void OnSafetyPrecautionSelectionChanged(SafetyPrecautionWrapper selectedSafetyPrecaution)
        {
            // Only the "Other" row drives the comment box. Unticking it clears a non-blank comment
            // through the property, which also clears that row's PspComment via
            // OnOtherSafetyPrecautionChanged.
            if (selectedSafetyPrecaution != null && selectedSafetyPrecaution.AttributeId == EnumsHelper.GetKeyValue(WorkPlanningSafetyPrecaution.Other))
            {
                _isOtherSafetyPrecautionEnabled = selectedSafetyPrecaution.IsSelected;
                RaisePropertyChanged(() => IsOtherSafetyPrecautionEnabled);

                if (!_isOtherSafetyPrecautionEnabled && !string.IsNullOrWhiteSpace(OtherSafetyPrecaution))
                {
                    OtherSafetyPrecaution = null;
                }
            }
            // The tile count is refreshed for a change on any row.
            RaisePropertyChanged(() => SelectedSafetyPrecautionsCount);

            RaiseExternalChanges();
        }


        private void OnOtherSafetyPrecautionChanged()
        {
            if (SafetyPrecautionList != null && SafetyPrecautionList.Any())
            {
                // If the lookup has no "Other" row, the typed comment is kept only in this view
                // model and is not saved.
                var otherSafetyPrecautionItem = SafetyPrecautionList.FirstOrDefault(x => x.AttributeId == EnumsHelper.GetKeyValue(WorkPlanningSafetyPrecaution.Other));

                if (otherSafetyPrecautionItem != null)
                {
                    otherSafetyPrecautionItem.PspComment = OtherSafetyPrecaution;
                }
            }
        }

        /// <summary>
        /// Cleans up and releases the list, drops the locally kept marks and detaches the owner
        /// callback, so nothing calls back after this point.
        /// </summary>
        public override void Cleanup()
        {
            if (_safetyPrecautionList != null)
            {
                _safetyPrecautionList.Cleanup();
                _safetyPrecautionList = null;
            }

            if (_localSaveSafetyPrecautionList != null)
            {
                _localSaveSafetyPrecautionList = null;
            }

            ExternalChanges = null;

            base.Cleanup();
        }



        public string SourceId
        {
            get { return _sourceId; }
            set
            {
                // Notifies on every assignment, even when the value is unchanged.
                _sourceId = value;
                RaisePropertyChanged(() => SourceId);
            }
        }

        /// <summary>
        /// Points the view model at another source record, as when its rows are copied to a new one.
        /// </summary>
        public void SetSourceAndSourceTypeId(string sourceId, string mlaSourceId)
        {
            // No change notification is raised. Later requests from GetSaveRequest and
            // GetSafetyPrecautionRequest use these ids, while each row keeps its current PspId.
            _sourceId = sourceId;
            _mlaSourceId = mlaSourceId;
        }
    }
}
