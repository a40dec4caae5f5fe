/*
 * Drives a crew lookup dialog: the user filters onboard crew by first and last name, rank,
 * department and crew team, then picks one crew member from a results list. RefreshAsync takes a
 * dictionary of navigation parameters, builds the results list around the incoming search filter,
 * and then loads the rank and department dropdowns in parallel. Search copies the entered criteria
 * into the list's filter and refreshes it. Select sends the chosen item back through the
 * messenger, tagged with the caller's context id, and closes the dialog. The team is chosen in a
 * separate hierarchy dialog, whose reply arrives through the messenger registration made in the
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Contracts.Custom.CrewOBTeamStructure;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public partial class OnBoardCrewLookupViewModel : BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// Comes from the "ParentId" navigation parameter and travels back with the selection
        /// message, so the receiver can tell which request the answer belongs to.
        /// </summary>
        private string _contextId;
        private OnboardCrewSearchRequest _crewSearchFilter;
        private string _vesselId;
        private Lookup _selectedRankId;
        private Lookup _selectedDepartment;
        private string _crewFirstName;
        private string _crewLastName;
        private OnBoardCrewLookupPreviewViewModel _crewList;
        private List<Lookup> _rankList;
        private List<Lookup> _departmentList;
        /// <summary>
        /// Filled in only from a messenger reply to the team hierarchy dialog, or reset by Clear.
        /// </summary>
        private VesselCrewTeamHierarchyResponse _selectedTeam;
        /// <summary>
        /// Has no property setter; RefreshAsync writes the field and raises the change notification
        /// itself.
        /// </summary>
        private bool _isCrewTeamsStructureApplicable;
        #endregion

        #region Properties
        public OnboardCrewSearchRequest CrewSearchFilter
        {
            get
            {
                return _crewSearchFilter;
            }

            set
            {
                // Set returns true only when the value actually changes, so commands re-evaluate
                // only then; every filter property below follows the same pattern.
                if (Set(() => CrewSearchFilter, ref _crewSearchFilter, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public string VesselId
        {
            get
            {
                return _vesselId;
            }

            set
            {
                if (Set(() => VesselId, ref _vesselId, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public Lookup SelectedRankId
        {
            get
            {
                return _selectedRankId;
            }

            set
            {
                if (Set(() => SelectedRankId, ref _selectedRankId, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public Lookup SelectedDepartment
        {
            get
            {
                return _selectedDepartment;
            }

            set
            {
                if (Set(() => SelectedDepartment, ref _selectedDepartment, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public string CrewFirstName
        {
            get
            {
                return _crewFirstName;
            }

            set
            {
                if (Set(() => CrewFirstName, ref _crewFirstName, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public string CrewLastName
        {
            get
            {
                return _crewLastName;
            }

            set
            {
                if (Set(() => CrewLastName, ref _crewLastName, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Replaced on every refresh that has a filter; its setter triggers no command refresh,
        /// because the Select state follows the list's own selection event.
        /// </summary>
        public OnBoardCrewLookupPreviewViewModel CrewList
        {
            get
            {
                return _crewList;
            }

            set
            {
                Set(() => CrewList, ref _crewList, value);
            }
        }

        public List<Lookup> RankList
        {
            get
            {
                return _rankList;
            }

            set
            {
                Set(() => RankList, ref _rankList, value);
            }
        }

        public List<Lookup> DepartmentList
        {
            get
            {
                return _departmentList;
            }

            set
            {
                Set(() => DepartmentList, ref _departmentList, value);
            }
        }

        public VesselCrewTeamHierarchyResponse SelectedTeam
        {
            get
            {
                return _selectedTeam;
            }

            set
            {
                if (Set(() => SelectedTeam, ref _selectedTeam, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public bool IsCrewTeamsStructureApplicable
        {
            get
            {
                return _isCrewTeamsStructureApplicable;
            }
        }
        #endregion

        #region Commands
        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get
            {
                // Commands are created lazily on first access; Cleanup nulls the backing fields,
                // so the next access builds new instances.
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
            }
        }

        private RelayCommand _selectCommand;
        public RelayCommand SelectCommand
        {
            get
            {
                return _selectCommand ?? (_selectCommand = new RelayCommand(OnSelected, CanSelect));
            }
        }

        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand
        {
            get
            {
                return _clearCommand ?? (_clearCommand = new RelayCommand(Clear, CanClear));
            }
        }

        private RelayCommand _openTeamHierarchyCommand;
        public RelayCommand OpenTeamHierarchyCommand
        {
            get
            {
                // No CanExecute predicate is given, so this command is always enabled.
                return _openTeamHierarchyCommand ?? (_openTeamHierarchyCommand = new RelayCommand(OpenTeamHierarchy));
            }
        }
        #endregion

        public OnBoardCrewLookupViewModel()
            : base("Crew Lookup", "Crew Lookup", null)
        {
            // Uses this view model's ID as the message token, and OpenTeamHierarchy sends that
            // same ID as ParentId, so only team replies tagged with it reach SetSelectedTeam;
            // Cleanup removes the registration.
            Messenger.Default.Register<VesselCrewTeamHierarchyResponse>(this, ID, SetSelectedTeam);
        }

        protected override void Initialise()
        {
            // Starts both dropdowns as empty lists, so bindings see non-null collections before
            // the asynchronous loads finish.
            RankList = new List<Lookup>();
            DepartmentList = new List<Lookup>();
            base.Initialise();
        }

        public override async Task RefreshAsync(object parameter)
        {
            // A parameter that is not a dictionary is ignored, which leaves the filter, context id
            // and flag from any earlier refresh in place.
            var parameters = parameter as Dictionary<string, object>;
            if (parameters != null && parameters.ContainsKey("SharedObject"))
            {
                // The `as` cast yields null for any other type, and a null filter skips the
                // results-list setup below.
                CrewSearchFilter = parameters["SharedObject"] as OnboardCrewSearchRequest;
            }

            if (parameters != null && parameters.ContainsKey("ParentId"))
            {
                _contextId = parameters["ParentId"] as string;
            }

            if (parameters != null && parameters.ContainsKey("IsCrewTeamsStructureApplicable"))
            {
                // The value must be a boxed bool; any other type makes the unboxing cast throw
                // InvalidCastException.
                _isCrewTeamsStructureApplicable = (bool)parameters["IsCrewTeamsStructureApplicable"];
                RaisePropertyChanged(() => IsCrewTeamsStructureApplicable);
            }

            // With no filter, no results list is built and Search and Select have nothing to act
            // on, but the dropdowns still load.
            if (CrewSearchFilter != null)
            {
                CrewFirstName = null;
                CrewLastName = null;
                // Names and the rank description are wiped on each refresh, while RankIdList and
                // DepId are kept so the dropdown loads can preselect them.
                CrewSearchFilter.RankDescription = null;
                // This assignment must come before GetDropDowns, because GetRankDetails reads
                // _vesselId.
                VesselId = CrewSearchFilter.VesselId;
                CrewList = new OnBoardCrewLookupPreviewViewModel(CrewSearchFilter);
                // Every change of the list's selection re-evaluates Select; Cleanup detaches this
                // handler.
                CrewList.OnSelectedItemChange += OnSelectedItemChange;
                CrewList.Refresh();
            }
            await GetDropDowns();
        }

        /// <summary>
        /// Called by each filter setter and by list selection changes, so the Search, Clear and
        /// Select buttons track the current state.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SearchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged();
            }
            if (ClearCommand != null)
            {
                ClearCommand.RaiseCanExecuteChanged();
            }
            if (SelectCommand != null)
            {
                SelectCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        #region Command Methods
        private async Task GetDropDowns()
        {
            // Cancels the token of any earlier dropdown load, so a new refresh supersedes requests
            // still in flight; both loads share the new token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            // The two loads run concurrently, and each one adds and removes its own busy mark.
            await Task.WhenAll(
                GetRankDetails(token),
                GetDepartments(token));
        }

        private async Task GetDepartments(CancellationToken cancelToken)
        {
            AddIsBusy();
            List<Lookup> departments = null;
            // The default query returns departments used in marine; hotel-maintenance callers
            // replace it with a hotel filter rather than adding to it.
            var deptFilter = new DepartmentFilter
            {
                IsUsedInMarine = true
            };
            if (CrewSearchFilter != null && CrewSearchFilter.IsFromHotelMaintenance)
                deptFilter = new DepartmentFilter
                {
                    IsHotelMaintenance = true
                };

            // Cancellation is swallowed and leaves departments null, so the current list stays as
            // it was; other exceptions still propagate after RemoveIsBusy.
            try
            {
                departments = await VMService.DataService.SSSharedAPI.GetDepartmentList(
                    deptFilter,
                    true,
                    cancelToken);
            }
            catch (OperationCanceledException)
            {
                // ignore
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null or empty result keeps the previous department list and selection.
            if (departments != null && departments.Any())
            {
                DepartmentList = departments;
                if (CrewSearchFilter != null && !string.IsNullOrWhiteSpace(CrewSearchFilter.DepId))
                {
                    // Preselects the department whose Identifier equals the filter's DepId, and
                    // yields null if none matches.
                    SelectedDepartment = DepartmentList.Where(x => x.Identifier == CrewSearchFilter.DepId).FirstOrDefault();
                }
            }
        }

        private async Task GetRankDetails(CancellationToken token)
        {
            var result = new List<Lookup>();
            AddIsBusy();
            try
            {
                // Ranks are fetched for the vessel set in RefreshAsync, and a null vessel id is
                // passed on unchanged.
                result = await VMService.DataService.VesselServiceCoreAPI.GetVesselCrewRanksForHazOcc(
                 _vesselId,
                 token);
            }
            catch (OperationCanceledException)
            {
                // ignore
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.Any())
            {
                RankList = result;

                // Only the first rank id is preselected; for example, a RankIdList of ["R1","R2"]
                // selects R1 if RankList contains it.
                if (CrewSearchFilter != null && CrewSearchFilter.RankIdList != null &&
                    CrewSearchFilter.RankIdList.FirstOrDefault() != null)
                {
                    var rnkId = CrewSearchFilter.RankIdList.FirstOrDefault();
                    SelectedRankId = RankList.FirstOrDefault(x => x.Identifier == rnkId);
                }
            }
        }

        private void Search()
        {
            if (CrewList != null && CrewList.CrewSearchFilter != null)
            {
                CrewList.CrewSearchFilter.FirstName = CrewFirstName;
                CrewList.CrewSearchFilter.LastName = CrewLastName;
                // A fresh list replaces any ranks that came from the caller, and it holds at most
                // the one selected rank.
                CrewList.CrewSearchFilter.RankIdList = new List<string>();
                if (SelectedRankId != null)
                {
                    CrewList.CrewSearchFilter.RankIdList.Add(SelectedRankId.Identifier);
                }
                CrewList.CrewSearchFilter.VesselId = VesselId;
                // Both lookup flags are set on every search, whatever the caller's filter held.
                CrewList.CrewSearchFilter.IsCrewLookup = true;
                CrewList.CrewSearchFilter.IsCrewAdvancedLookup = true;
                CrewList.CrewSearchFilter.DepId = SelectedDepartment != null 
                    ? SelectedDepartment.Identifier 
                    : null;
                CrewList.CrewSearchFilter.CrewTeamHierarchyId = SelectedTeam != null
                    ? SelectedTeam.CthId
                    : null;
            }
            // The list is refreshed even when it has no filter to update.
            if (CrewList != null)
            {
                CrewList.Refresh();
            }
        }

        private bool CanSearch()
        {
            // At least one criterion is required; names made only of whitespace do not count.
            return !string.IsNullOrWhiteSpace(CrewFirstName) ||
                !string.IsNullOrWhiteSpace(CrewLastName) ||
                SelectedRankId != null ||
                SelectedDepartment != null ||
                SelectedTeam != null;
        }

        private void OnSelected()
        {
            // Pressing Select with no item chosen sends no message but still closes the dialog.
            if (CanSelect())
            {
                // The message carries _contextId, so the receiver can match the selected crew item
                // to its own request.
                Messenger.Default.Send(new SelectionMessage<BaseScrollItem<OnboardCrewSearchResponseViewModel>>(CrewList.SelectedItem, _contextId, null));
            }

            RaiseCommandChanges();
            Close();
        }

        private bool CanSelect()
        {
            return CrewList != null && CrewList.SelectedItem != null;
        }

        private bool CanClear()
        {
            // Uses IsNullOrEmpty where CanSearch uses IsNullOrWhiteSpace, so a name of only spaces
            // enables Clear but not Search.
            return !string.IsNullOrEmpty(CrewFirstName) || !string.IsNullOrEmpty(CrewLastName) || SelectedRankId != null || SelectedDepartment != null || SelectedTeam != null;
        }

        private void Clear()
        {
            // Each setter raises RaiseCommandChanges, so after clearing, Clear and Search both
            // disable themselves.
            CrewFirstName = string.Empty;
            CrewLastName = string.Empty;
            SelectedRankId = null;
            SelectedDepartment = null;
            SelectedTeam = null;

            // Only the rank ids and DepId are removed from the list's filter; names, vessel and
            // team id stay there until the next Search overwrites them, and the list is not
            // refreshed.
            if (CrewList != null && CrewList.CrewSearchFilter != null)
            {
                if (CrewList.CrewSearchFilter.RankIdList != null)
                {
                    CrewList.CrewSearchFilter.RankIdList.Clear();
                    CrewList.CrewSearchFilter.RankIdList = null;
                }

                if (!string.IsNullOrWhiteSpace(CrewList.CrewSearchFilter.DepId))
                {
                    CrewList.CrewSearchFilter.DepId = null;
                }
            }
        }

        private void OpenTeamHierarchy()
        {
            var prms = new CommonViewNavigationParameter
            {
                VesselId = _vesselId,
                ParentId = ID
            };

            // The dialog receives the vessel and this view model's ID; its reply comes back
            // through the messenger registration made in the constructor.
            VMService.ModuleNavigationService.Common.NavigateCrewTeamHierarchyDialog(NavigationContext, prms);
        }
        
        private void SetSelectedTeam(VesselCrewTeamHierarchyResponse team)
        {
            // Both branches assign the incoming value, so a null message clears the selected team.
            if (team != null)
            {
                SelectedTeam = team;
            }
            else
            {
                SelectedTeam = null;
            }
        }
        #endregion

        public override void Cleanup()
        {
            // Fields are nulled directly rather than through the setters, so teardown raises no
            // property or command notifications.
            _crewSearchFilter = null;

            if (_crewList != null)
            {
                // The handler is detached before the list's own Cleanup, so the list cannot call
                // back into this view model during teardown.
                CrewList.OnSelectedItemChange -= OnSelectedItemChange;
                CrewList.Cleanup();
                _crewList = null;
            }

            if (_rankList != null)
            {
                _rankList.Clear();
                _rankList = null;
            }

            if (_departmentList != null)
            {
                _departmentList.Clear();
                _departmentList = null;
            }

            if (_selectedDepartment != null)
            {
                _selectedDepartment = null;
            }

            if (_selectedRankId != null)
            {
                _selectedRankId = null;
            }

            if (_selectedTeam != null)
            {
                _selectedTeam = null;
            }
            _searchCommand = null;
            _clearCommand = null;
            _selectCommand = null;
            _openTeamHierarchyCommand = null;

            // Matches the constructor's registration by type, recipient, token and handler.
            Messenger.Default.Unregister<VesselCrewTeamHierarchyResponse>(this, ID, SetSelectedTeam);
            base.Cleanup();
        }

        /// <summary>
        /// The list's selection decides whether Select is enabled.
        /// </summary>
        private void OnSelectedItemChange()
        {
            RaiseCommandChanges();
        }

    }
}
