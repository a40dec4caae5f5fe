/*
 * Drives a screen for reviewing and saving the crew data of a HOB report. The user picks a HOB
 * group, then a report and a vessel of that group, searches for crew rows, edits them and saves
 * them. RefreshAsync reads optional navigation parameters, loads the current user and the user's
 * groups, and can preselect a group. Choosing a group loads that group's reports and vessels in
 * parallel, and can then preselect a report. The dirty state of NavigationContext gates the
 * commands: Search and Clear need no unsaved edits, and Save needs some. The row collection calls
 * RaiseCommandChanges so that edits re-evaluate the commands.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.CrewSS;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.CrewHOB;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewHOB.ViewModel.Data;
using EvraTo.Framework.CrewHOB.ViewModel.EntityWrapper;

namespace EvraTo.Framework.CrewHOB.ViewModel.Start.HOBCrewReport
{
    /// <summary>
    /// Holds the selections and their dependent lists. The group drives the reports and vessels,
    /// and all three selections feed the crew search.
    /// </summary>
    public class HOBReportCrewDetailsStartViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Group id taken from the "HOBGroupId" navigation parameter. GetHOBGroupList uses it to
        /// preselect a group, and it is reset to null once the matching report has been selected.
        /// </summary>
        private string _hobGroupId;
        /// <summary>
        /// Report id taken from the "HOBReportId" navigation parameter. It is applied once, after
        /// the report list of the preselected group has loaded.
        /// </summary>
        private string _hobGroupReportId;
        /// <summary>
        /// Set in RefreshAsync. Its UserId is sent with each crew search, or null is sent when no
        /// user was returned.
        /// </summary>
        private User _user;

        private List<Lookup> userMappedHOBGroupList;
        /// <summary>
        /// Groups mapped to the current user. GetHOBGroupList replaces the list only when the
        /// service returns a non-empty list.
        /// </summary>
        public List<Lookup> UserMappedHOBGroupList
        {
            get { return userMappedHOBGroupList; }
            set
            {
                Set(() => UserMappedHOBGroupList, ref userMappedHOBGroupList, value);
            }
        }

        private Lookup selectedHOBGroup;
        public Lookup SelectedHOBGroup
        {
            get { return selectedHOBGroup; }
            set
            {
                // Set returns true only when the value actually changes, so picking the same group
                // again reloads nothing.
                if (Set(() => SelectedHOBGroup, ref selectedHOBGroup, value))
                {
                    if (SelectedHOBGroup != null)
                    {
                        // A setter cannot await, so the discard starts the report and vessel loads
                        // and returns at once. Each load raises and lowers the busy state itself.
                        _ = HOBGroupChangedAsync();
                    }
                    else if (NavigationContext != null && !NavigationContext.IsDirty)
                    {
                        CleanupHobReportAndVesselDate();
                        if (HobReportCrewDetails != null && HobReportCrewDetails.Any())
                        {
                            // Each row gets its own cleanup before the collection is emptied.
                            // ToList iterates a copy, not the collection being cleared.
                            HobReportCrewDetails.ToList().ForEach(x => x.Cleanup());
                            HobReportCrewDetails.Clear();
                        }
                    }
                }
            }
        }

        private List<HobReportDetails> _hobGroupReportList;
        /// <summary>
        /// Reports of the selected group, replaced by GetHobGroupReportListAsync.
        /// </summary>
        public List<HobReportDetails> HobGroupReportList
        {
            get { return _hobGroupReportList; }
            set
            {
                Set(() => HobGroupReportList, ref _hobGroupReportList, value);
            }
        }

        private HobReportDetails _selectedHobGroupReportDetails;
        /// <summary>
        /// The HobReportId of the selected report is sent in the search request and stamped as
        /// HrpId on every saved row.
        /// </summary>
        public HobReportDetails SelectedHobGroupReportDetails
        {
            get { return _selectedHobGroupReportDetails; }
            set
            {
                Set(() => SelectedHobGroupReportDetails, ref _selectedHobGroupReportDetails, value);
            }
        }

        private List<Lookup> _hobGroupVesselList;
        /// <summary>
        /// Vessels mapped to the selected group, replaced by GetHobGroupMappedVesselListAsync.
        /// </summary>
        public List<Lookup> HobGroupVesselList
        {
            get
            {
                return _hobGroupVesselList;
            }
            set
            {
                Set(() => HobGroupVesselList, ref _hobGroupVesselList, value);
            }
        }

        private Lookup _selectedHobGroupVessel;
        /// <summary>
        /// Only this vessel's Identifier is searched, as a one-item VesselIds list.
        /// </summary>
        public Lookup SelectedHobGroupVessel
        {
            get
            {
                return _selectedHobGroupVessel;
            }
            set
            {
                Set(() => SelectedHobGroupVessel, ref _selectedHobGroupVessel, value);
            }
        }

        private HobReportCrewDetailsListEditableCollection _hobReportCrewDetails;
        /// <summary>
        /// Editable crew rows, created in Initialise with the navigation context and
        /// RaiseCommandChanges as a callback.
        /// </summary>
        public HobReportCrewDetailsListEditableCollection HobReportCrewDetails
        {
            get
            {
                return _hobReportCrewDetails;
            }
            set
            {
                Set(() => HobReportCrewDetails, ref _hobReportCrewDetails, value);
            }
        }

        private RelayCommand _searchReportCommand;
        /// <summary>
        /// Created lazily on first access. Its enabled state is re-queried through
        /// RaiseCommandChanges.
        /// </summary>
        public RelayCommand SearchReportCommand
        {
            get
            {
                return _searchReportCommand
                    ?? (_searchReportCommand = new RelayCommand(SearchReport, CanSearchReport));
            }
        }

        private RelayCommand _clearReportCommand;
        public RelayCommand ClearReportCommand
        {
            get
            {
                return _clearReportCommand
                    ?? (_clearReportCommand = new RelayCommand(ClearReport, CanClearReport));
            }
        }


        private RelayCommand _saveReportDetailsCommand;
        public RelayCommand SaveReportDetailsCommand
        {
            get
            {
                return _saveReportDetailsCommand
                    ?? (_saveReportDetailsCommand = new RelayCommand(SaveReportDetails, CanSaveReportDetails));
            }
        }
        public HOBReportCrewDetailsStartViewModel() : base("HOB Crew Report", "HOB Crew Report", new ResourceIcon("SelectForPaymentGeometry"))
        {
        }

        #region "Methods"
        /// <summary>
        /// Save is enabled only when the navigation context reports unsaved edits.
        /// </summary>
        private bool CanSaveReportDetails() => NavigationContext != null && NavigationContext.IsDirty;
        private async void SaveReportDetails()
        {
            // Nothing is sent unless rows are loaded and a report is selected, because every row
            // needs that report's id.
            if (HobReportCrewDetails != null && HobReportCrewDetails.Any() && SelectedHobGroupReportDetails != null)
            {
                var saveDataRequest = GetHobCrewReportDataforSave(HobReportCrewDetails.Select(x => x).ToList(), SelectedHobGroupReportDetails.HobReportId);

                if (saveDataRequest != null && saveDataRequest.Any())
                {
                    List<SaveHobCrewReportDetails> hobReportCrewDetailsResponses = null;
                    AddIsBusy();
                    try
                    {
                        // If the call is cancelled, the response stays null and the failure alert
                        // below is shown.
                        hobReportCrewDetailsResponses = await VMService.DataService.CrewHOBService.SaveHobCrewReportDetails(saveDataRequest, CreateCurrentCancelationToken());
                    }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        RemoveIsBusy();
                    }
                    // A non-empty response counts as success. The dirty flags of the context, of
                    // every row and of this view model are then cleared, so the screen no longer
                    // counts as edited.
                    if (hobReportCrewDetailsResponses != null && hobReportCrewDetailsResponses.Any())
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Success, "Crew details updated successfully");
                        if (NavigationContext != null && NavigationContext.IsDirty)
                        {
                            NavigationContext.ClearIsDirty();
                        }
                        if (HobReportCrewDetails != null && HobReportCrewDetails.Any())
                        {
                            HobReportCrewDetails.ToList().ForEach(x =>
                            {
                                x.ClearIsDirty();
                            });
                        }
                        ClearIsDirty();
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Failure, "Failed to update crew data");
                    }
                }
            }
        }

        /// <summary>
        /// Builds one save object per row, in row order. An empty row list gives an empty list,
        /// which SaveReportDetails does not send.
        /// </summary>
        private List<SaveHobCrewReportDetails> GetHobCrewReportDataforSave(List<HobReportCrewDetailsResponseViewModel> hobReportCrewDetailsResponses, string hobReportId)
        {
            List<SaveHobCrewReportDetails> saveHobCrewReportDetails = new List<SaveHobCrewReportDetails>();
            foreach (var item in hobReportCrewDetailsResponses)
            {
                saveHobCrewReportDetails.Add(CreateHobCrewReportSaveObect(item, hobReportId));
            }
            return saveHobCrewReportDetails;
        }

        /// <summary>
        /// Copies the row's crew fields and adds the report id, a status and a list of comments.
        /// </summary>
        private SaveHobCrewReportDetails CreateHobCrewReportSaveObect(HobReportCrewDetailsResponseViewModel crewReportDetails, string hobReportId)
        {

            SaveHobCrewReportDetails saveHobCrewReportDetails = new SaveHobCrewReportDetails
            {
                CrewFirstName = crewReportDetails.CrewFirstName,
                CrewLastName = crewReportDetails.CrewLastName,
                CrewMiddleName = crewReportDetails.CrewMiddleName,
                CrwId = crewReportDetails.CrewId,
                CrwPid = crewReportDetails.Pcn,
                DOB = crewReportDetails.DOB,
                DueRelief = crewReportDetails.DueRelief,
                SignOnDate = crewReportDetails.SignOnDate,
                Gender = crewReportDetails.Gender,
                RnkId = crewReportDetails.RnkId,
                Rank = crewReportDetails.Rank,
                VesId = crewReportDetails.VesId,
                HrpId = hobReportId
            };

            // IncludeInReport chooses between two fixed status identifiers.
            saveHobCrewReportDetails.HcsId = crewReportDetails.IncludeInReport ? "GLAS00000002" : "GLAS00000001";
            // A missing or blank report status is sent as null rather than as an empty identifier.
            saveHobCrewReportDetails.HdsId = crewReportDetails.SelectedCrewReportStatus == null || string.IsNullOrWhiteSpace(crewReportDetails.SelectedCrewReportStatus.Identifier) ? null : crewReportDetails.SelectedCrewReportStatus.Identifier;

            // A non-blank user comment becomes the first active comment. For example, a user
            // comment plus two validation comments give three entries, with the user comment
            // first.
            saveHobCrewReportDetails.HobCrewDataComments = string.IsNullOrWhiteSpace(crewReportDetails.CrewReportUserComment) ? new List<HobCrewDataComment>() : new List<HobCrewDataComment>
            {
                new HobCrewDataComment
                {
                    HrcComment = crewReportDetails.CrewReportUserComment,
                    HrcActive=true
                }
            };

            if (crewReportDetails != null && crewReportDetails.Entity != null && crewReportDetails.Entity.ValidationComments != null && crewReportDetails.Entity.ValidationComments.Any())
            {
                // Each validation comment's Reason is added as a further active comment.
                saveHobCrewReportDetails.HobCrewDataComments.AddRange(crewReportDetails.Entity.ValidationComments.Select(x => new HobCrewDataComment
                {
                    HrcComment = x.Reason,
                    HrcActive = true
                }));
            }

            return saveHobCrewReportDetails;
        }

        /// <summary>
        /// Clear is allowed under the same rule as Search: no unsaved edits.
        /// </summary>
        private bool CanClearReport() => NavigationContext != null && !NavigationContext.IsDirty;
        /// <summary>
        /// Setting the group to null also runs the setter's deselection branch. That branch is
        /// guaranteed to clear here, because the command runs only when nothing is dirty.
        /// </summary>
        private void ClearReport()
        {
            CleanupHobReportAndVesselDate();
            if (SelectedHOBGroup != null)
            {
                SelectedHOBGroup = null;
            }
            if (HobReportCrewDetails != null)
            {
                HobReportCrewDetails.Clear();
            }
        }

        private bool CanSearchReport() => NavigationContext != null && !NavigationContext.IsDirty;

        private async void SearchReport()
        {
            // All three selections are required, because each one goes into the request.
            if (SelectedHOBGroup == null || SelectedHobGroupReportDetails == null || SelectedHobGroupVessel == null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Please select mandatory fields");
                return;
            }

            if (HobReportCrewDetails != null)
            {
                // Old rows are removed before the request, so a failed or empty search leaves the
                // grid empty instead of stale.
                HobReportCrewDetails.Clear();
            }
            AddIsBusy();
            CrewHobCrewReportResponse response = null;
            try
            {
                response = await VMService.DataService.CrewHOBService.GetCrewDataDetails(new CrewHobCrewReportRequest
                {
                    CplId = SelectedHOBGroup.Identifier,
                    HrpId = SelectedHobGroupReportDetails.HobReportId,
                    VesselIds = new List<string> { SelectedHobGroupVessel.Identifier },
                    UsrId = _user != null ? _user.UserId : null
                }, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // Only the first entry with a non-null key and a non-empty crew list is shown, and
            // other entries are ignored. For example, entries [A: empty, B: three rows] show B's
            // three rows.
            if (response != null && response.ValidatedVesselCrew != null && response.ValidatedVesselCrew.Any() && response.ValidatedVesselCrew.Any(x => x.Key != null && x.Value != null
                    && x.Value.Any()))
            {
                var hobReportCrewDetails = response.ValidatedVesselCrew.Where(x => x.Key != null && x.Value != null
                    && x.Value.Any()).FirstOrDefault(x => x.Key != null && x.Value != null
                    && x.Value.Any()).Value;
                if (hobReportCrewDetails != null && hobReportCrewDetails.Any())
                {
                    if (HobReportCrewDetails != null)
                    {
                        // SetItems fills the row collection with the returned crew. If the
                        // collection is null, the data is dropped.
                        HobReportCrewDetails.SetItems(hobReportCrewDetails);
                    }
                }
            }
        }

        #endregion
        #region Extra methods

        /// <summary>
        /// Both loads share one token and run concurrently. WhenAll finishes only after both have
        /// completed.
        /// </summary>
        private async Task HOBGroupChangedAsync()
        {
            if (SelectedHOBGroup != null && !string.IsNullOrWhiteSpace(SelectedHOBGroup.Identifier))
            {
                var token = GetCurrentCancellationToken();
                await Task.WhenAll(new[]
                {
                    GetHobGroupReportListAsync(SelectedHOBGroup.Identifier, token),
                    GetHobGroupMappedVesselListAsync(SelectedHOBGroup.Identifier, token)
                });

            }
        }

        /// <summary>
        /// On cancellation the assignment is skipped, so the previous vessel list stays in place.
        /// </summary>
        private async Task GetHobGroupMappedVesselListAsync(string hobGroupId, System.Threading.CancellationToken token)
        {
            AddIsBusy();
            try
            {
                HobGroupVesselList = await VMService.DataService.SSCrewingAPI.GetCrewPoolMappedVesselDetails(hobGroupId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Loads the reports, then either selects the report named by navigation or clears the
        /// selection.
        /// </summary>
        private async Task GetHobGroupReportListAsync(string hobGroupId, System.Threading.CancellationToken token)
        {
            AddIsBusy();
            try
            {
                HobGroupReportList = await VMService.DataService.CrewingDataserviceAPI.GetHobGroupReportsList(hobGroupId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // After a match, both preset ids are reset to null, so later group changes do not
            // select that report again.
            if (!string.IsNullOrWhiteSpace(_hobGroupReportId) && HobGroupReportList != null && HobGroupReportList.Any(x => x.HobReportId == _hobGroupReportId))
            {
                SelectedHobGroupReportDetails = HobGroupReportList.First(x => x.HobReportId == _hobGroupReportId);
                _hobGroupId = _hobGroupReportId = null;
            }
            else
            {
                // Without a preset match the selection is reset, so a report from the previous
                // group is not kept.
                SelectedHobGroupReportDetails = null;
            }

        }



        /// <summary>
        /// The list starts empty, so a cancelled load leaves UserMappedHOBGroupList untouched.
        /// </summary>
        private async Task GetHOBGroupList()
        {
            List<Lookup> hobGroupList = new List<Lookup>();

            AddIsBusy();
            try
            {
                hobGroupList = await VMService.DataService.CrewingDataserviceAPI.GetUserMappedHobGroupList(GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (hobGroupList != null && hobGroupList.Any())
            {
                UserMappedHOBGroupList = hobGroupList;
                // Selecting the preset group goes through the SelectedHOBGroup setter. That starts
                // the report load, which in turn applies the preset report.
                if (!string.IsNullOrWhiteSpace(_hobGroupId) && UserMappedHOBGroupList.Any(x => x.Identifier == _hobGroupId))
                {
                    SelectedHOBGroup = userMappedHOBGroupList.First(x => x.Identifier == _hobGroupId);
                }
            }
        }

        /// <summary>
        /// A missing key or a value that is not a string gives null for that id.
        /// </summary>
        private void ExtractNavigationParameters(Dictionary<string, object> parameters)
        {
            _hobGroupId = parameters.ContainsKey("HOBGroupId") && parameters["HOBGroupId"] is string ? parameters["HOBGroupId"] as string : null;
            _hobGroupReportId = parameters.ContainsKey("HOBReportId") && parameters["HOBReportId"] is string ? parameters["HOBReportId"] as string : null;
        }

        private void NavigationContext_IsDirtyChanged(object sender, EventArgs e)
        {

        }
        #endregion
        /// <summary>
        /// The row collection must exist before base initialisation. The rows receive
        /// RaiseCommandChanges so their edits refresh the command states.
        /// </summary>
        protected override void Initialise()
        {

            HobReportCrewDetails = new HobReportCrewDetailsListEditableCollection(NavigationContext, RaiseCommandChanges);
            HobReportCrewDetails.Refresh();
            base.Initialise();
        }
        /// <summary>
        /// The parameters must be read before GetHOBGroupList, which looks at _hobGroupId. The user
        /// is loaded first so that later searches carry the user's id.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                ExtractNavigationParameters(parameter as Dictionary<string, object>);
            }

            _user = await VMService.UserSessionData.GetCurrentUser();

            await GetHOBGroupList();

            if (NavigationContext != null)
            {
                // The handler is added on every refresh call.
                NavigationContext.IsDirtyChanged += NavigationContext_IsDirtyChanged;
            }
            await base.RefreshAsync(parameter);
        }

        /// <summary>
        /// Re-queries all three commands, since each depends on the dirty state that row edits
        /// change.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SearchReportCommand != null)
            {
                SearchReportCommand.RaiseCanExecuteChanged();
            }
            if (ClearReportCommand != null)
            {
                ClearReportCommand.RaiseCanExecuteChanged();
            }
            if (SaveReportDetailsCommand != null)
            {
                SaveReportDetailsCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        /// <summary>
        /// Clearing SelectedHOBGroup runs the setter's deselection branch, which also clears the
        /// report and vessel data while nothing is dirty. The command fields are dropped, so their
        /// getters would create new commands.
        /// </summary>
        public override void Cleanup()
        {
            if (UserMappedHOBGroupList != null)
            {
                UserMappedHOBGroupList.Clear();
                UserMappedHOBGroupList = null;
            }
            if (SelectedHOBGroup != null)
            {
                SelectedHOBGroup = null;
            }
            if (HobReportCrewDetails != null)
            {
                HobReportCrewDetails.Cleanup();
                HobReportCrewDetails = null;
            }

            _clearReportCommand = null;
            _searchReportCommand = null;
            _saveReportDetailsCommand = null;
            base.Cleanup();
        }

        /// <summary>
        /// Each list is emptied and its property set to null, and both selections are reset to
        /// null.
        /// </summary>
        private void CleanupHobReportAndVesselDate()
        {
            if (HobGroupReportList != null)
            {
                HobGroupReportList.Clear();
                HobGroupReportList = null;
            }

            if (SelectedHobGroupReportDetails != null)
            {
                SelectedHobGroupReportDetails = null;
            }

            if (HobGroupVesselList != null)
            {
                HobGroupVesselList.Clear();
                HobGroupVesselList = null;
            }

            if (SelectedHobGroupVessel != null)
            {
                SelectedHobGroupVessel = null;
            }
        }
    }
}
