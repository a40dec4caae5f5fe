/*
 * Lets the user pick crew members of a vessel for a caller and sends the picks back through the
 * messenger. Refresh reads the caller's parameter and builds the crew collection. In normal mode
 * it also loads the collection and, in parallel, checks whether the vessel uses team allocation.
 * Once loading ends, crew the caller already holds are locked, and Select All is enabled only if
 * some row stays selectable. A team chosen in the hierarchy dialog comes back as a message on this
 * dialog's ID. Add splits the rows into new picks and locked crew, sends each non-empty list on a
 * token built from ParentId, and closes. Cleanup drops the messenger registration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.Vessel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Contracts.Custom.CrewOBTeamStructure;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Common.Module.ViewModel.CommonAddCrew
{
    public partial class CommonAddCrewDialogViewModel : BaseNavigationViewModel
    {
        private string _parentId;
        /// <summary>
        /// Team picked in the hierarchy dialog; null when none has been chosen or after
        /// RemoveCommand.
        /// </summary>
        private VesselCrewTeamHierarchyResponse _selectedTeam;
        private bool _isTeamStructureApplicable;
        private CommonSelectCrewCollectionViewModel _crewMemberList;
        private bool _isSelectAllRecords;
        /// <summary>
        /// True when opened with IsAlreadyAddedCrewList; the dialog then only shows the passed
        /// crew, locked, and makes no search or configuration call.
        /// </summary>
        private bool _warningDialog;
        private bool _canSelectAll;
        private RelayCommand _openTeamHierarchyCommand;
        private RelayCommand _removeCommand;
        public RelayCommand OpenTeamHierarchyCommand => _openTeamHierarchyCommand ?? (_openTeamHierarchyCommand = new RelayCommand(OpenTeamHierarchy));
        public RelayCommand RemoveCommand => _removeCommand ?? (_removeCommand = new RelayCommand(RemoveTeam));
        private RelayCommand _addCommand;
        public RelayCommand AddCommand => _addCommand ?? (_addCommand = new RelayCommand(AddCrewMember, CanAddCrewMember));

        /// <summary>
        /// Crew the caller already holds in normal mode; after the search, rows matching them by
        /// CrewTempId or CrewId are locked.
        /// </summary>
        private List<OnboardCrewSearchResponse> _selectedCrewMemberList = null;
        /// <summary>
        /// Built on each Add from the selected rows that are still selectable; this is the list
        /// sent on the "SelectedCrewMembers" token.
        /// </summary>
        private List<OnboardCrewSearchResponse> _finalCrewMemberList = null;
        private List<OnboardCrewSearchResponse> _alreadySelectedCrews = null;
        private CommonViewNavigationParameter _refreshParameter = null;
        private string _vesselId = null;
        
        public CommonAddCrewDialogViewModel() :
          base("Add Crew", "Add Crew", null)
        {
            // The token is this dialog's ID, the same value OpenTeamHierarchy passes on as
            // ParentId; Cleanup unregisters with the same token and handler.
            Messenger.Default.Register<EvraTo.Contracts.Custom.CrewOBTeamStructure.VesselCrewTeamHierarchyResponse>(this, ID, SetSelectedTeam);
        }

        /// <summary>
        /// Takes the caller's vessel, its ID (the token the chosen crew go back on) and the crew it
        /// already holds, then lists the vessel's crew with those locked. Reopened with
        /// IsAlreadyAddedCrewList, it lists only the crew passed in, locked, and runs no search.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            _refreshParameter = parameter as CommonViewNavigationParameter;
            if (_refreshParameter != null)
            {
                ParentId = _refreshParameter.ParentId;
                VesselId = _refreshParameter.VesselId;
                _warningDialog = _refreshParameter.IsAlreadyAddedCrewList;
                if (_warningDialog)
                {
                    // The as casts keep the caller's list object itself, not a copy, and yield
                    // null when SelectedCrewList is some other type.
                    _alreadySelectedCrews = _refreshParameter.SelectedCrewList as List<OnboardCrewSearchResponse>;
                }
                else
                {
                    _selectedCrewMemberList = _refreshParameter.SelectedCrewList as List<OnboardCrewSearchResponse>;
                }
            }

            // The search request carries only the vessel ID; RaiseCommandChanges is handed to the
            // collection so it can trigger a re-check of Add's enabled state.
            CrewMemberList = new CommonSelectCrewCollectionViewModel(NavigationContext, new OnboardCrewSearchRequest() { VesselId = _vesselId }, RaiseCommandChanges);
            if (_warningDialog)
            {
                // Every row here has IsCrewSelectionEnable false, so CanAddCrewMember stays false
                // and Add cannot run.
                CrewMemberList.AddRange(_alreadySelectedCrews.Select(x => new OnboardCrewSearchResponseViewModel(x, NavigationContext, false) { IsCrewSelectionEnable = false }));
            }
            else
            {
                // Set before Refresh so that the locking and the Select All check run once the
                // search result is in.
                CrewMemberList.OnRefreshComplete = SetSelectAllEnability;
                CrewMemberList.Refresh();
                // Not awaited, so the team-allocation lookup runs alongside the crew search.
                var task = GetConfigurationDetails(GetCurrentCancellationToken());
            }
        }

        /// <summary>
        /// Rows are locked first, so CanSelectAll reflects only the rows left selectable; with no
        /// rows, CanSelectAll keeps its previous value.
        /// </summary>
        private void SetSelectAllEnability()
        {
            if (CrewMemberList != null && CrewMemberList.Any())
            {
                OnAllDataLoaded();
                CanSelectAll = CrewMemberList.Any(x => x.IsCrewSelectionEnable);
            }
        }
        public void OnAllDataLoaded()
        {
            if (CrewMemberList != null && CrewMemberList.Any())
            {
                if (_selectedCrewMemberList != null && _selectedCrewMemberList.Any())
                {
                    // A row is locked when its non-blank CrewTempId or non-blank CrewId equals the
                    // same field of any held crew. For example, a row with CrewId "A1" is locked
                    // if a held crew has CrewId "A1", while a row with both IDs blank is never
                    // locked. Rows are only disabled here, never re-enabled.
                    CrewMemberList.ToList().ForEach(y =>
                    {
                        //DO not allow already added crews to be selected
                        if ((!string.IsNullOrWhiteSpace(y.CrewTempId) && _selectedCrewMemberList.Any(crew => !string.IsNullOrWhiteSpace(crew.CrewTempId) && crew.CrewTempId == y.CrewTempId)) ||
                        (!string.IsNullOrWhiteSpace(y.CrewId) && _selectedCrewMemberList.Any(crew => !string.IsNullOrWhiteSpace(crew.CrewId) && crew.CrewId == y.CrewId)))
                        {
                            y.IsCrewSelectionEnable = false;
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Also used as the crew collection's callback; it re-queries CanAddCrewMember before the
        /// base refresh runs.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (AddCommand != null)
            {
                AddCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        private async Task GetConfigurationDetails(CancellationToken token)
        {
            // Reset first, so it stays false when the call is cancelled or the attribute is
            // absent.
            IsTeamStructureApplicable = false;
            List<VesselSpecificAttribute> result = null;
            List<VesselSpecificAttributeType> request = new List<VesselSpecificAttributeType>();
            request.Add(VesselSpecificAttributeType.ALLOCATE_TO_TEAM_IN_MANAGE_CREW);
            AddIsBusy();
            try
            {
                // Only cancellation is caught; the busy marker is removed in every case.
                result = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(
                new GetVesselSpecificAttributesRequest()
                {
                    VesselId = _vesselId,
                    AttributeType = request
                }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any() && result != null && result.Any())
            {
                if (result.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.ALLOCATE_TO_TEAM_IN_MANAGE_CREW.GetKeyValue()))
                {
                    var manageCrew = result.Where(x => x.VlkIdLookupCode == VesselSpecificAttributeType.ALLOCATE_TO_TEAM_IN_MANAGE_CREW.GetKeyValue()).FirstOrDefault();
                    // Only a ValueBit equal to true makes team allocation applicable, and the
                    // first matching attribute decides.
                    IsTeamStructureApplicable = manageCrew != null && manageCrew.ValueBit == true ? true : false;
                }
            }

        }
        
        private void OpenTeamHierarchy()
        {
            // ParentId is this dialog's ID, the token under which the constructor registered
            // SetSelectedTeam.
            CommonViewNavigationParameter param = new CommonViewNavigationParameter
            {
                VesselId = this._vesselId,
                ParentId = this.ID
            };
            VMService.ModuleNavigationService.Common.NavigateCrewTeamHierarchyDialog(NavigationContext, param);
        }

        /// <summary>
        /// Clears the team chosen for the crew being added.
        /// </summary>
        private void RemoveTeam()
        {
            SelectedTeam = null;
        }

        /// <summary>
        /// A null message clears the team, the same as RemoveTeam.
        /// </summary>
        private void SetSelectedTeam(VesselCrewTeamHierarchyResponse team)
        {
            if(team!= null)
            {
                SelectedTeam = team;
            }
            else
            {
                SelectedTeam = null;
            }
        }
        private bool CanAddCrewMember()
        {
            // Locked rows do not count, so selecting only crew the caller already holds keeps Add
            // disabled.
            return CrewMemberList != null && CrewMemberList.Any(x => x.IsSelected && x.IsCrewSelectionEnable);
        }
        private void AddCrewMember()
        {
            if (CrewMemberList != null && CrewMemberList.Any(x => x.IsSelected) && CrewMemberList.SelectedItems != null)
            {
                // Example: five rows, two of them locked and one of the other three selected, give
                // a final list of one and an existing list of two. Locked rows go into
                // existingCrews whether they are selected or not.
                _finalCrewMemberList = new List<OnboardCrewSearchResponse>();
                List<OnboardCrewSearchResponse> existingCrews = new List<OnboardCrewSearchResponse>();
                //Get crews which are already in team
                existingCrews.AddRange(CrewMemberList.Where(x => !x.IsCrewSelectionEnable).Select(x => x.Entity).ToList());
                //Get those crews which are not present in team
                _finalCrewMemberList.AddRange(CrewMemberList.SelectedItems.Where(x => x.IsCrewSelectionEnable)
                                                                .Select(y => y.Entity).ToList());

                if (_finalCrewMemberList != null && _finalCrewMemberList.Any())
                {
                    // Each list is sent only when non-empty, on ParentId plus a fixed suffix, so
                    // the caller must listen with the same prefix. The dialog closes even if
                    // nothing was sent.
                    Messenger.Default.Send(_finalCrewMemberList, _parentId + "SelectedCrewMembers");
                }
                if (existingCrews != null && existingCrews.Any())
                {
                    Messenger.Default.Send(existingCrews, _parentId + "AlreadySelectedCrewMembers");
                }
                CloseAfterSave();
            }
        }
        private void SelectAllCrewMembers()
        {
            if (CrewMemberList != null && CrewMemberList.Any())
            {
                var isSelectAll = IsSelectAllRecords;
                // Locked rows keep their current selection; only selectable rows follow
                // IsSelectAllRecords.
                CrewMemberList.ToList().ForEach(x =>
                {
                    if (x.IsCrewSelectionEnable)
                    {
                        x.IsSelected = isSelectAll;
                    }
                });
            }
        }
        public override void Cleanup()
        {
            // The type, token and handler must match the constructor's registration, or the
            // handler stays registered.
            Messenger.Default.Unregister<EvraTo.Contracts.Custom.CrewOBTeamStructure.VesselCrewTeamHierarchyResponse>(this, ID, SetSelectedTeam);
            if (_selectedCrewMemberList != null)
            {
                // These lists are the objects received from the caller or sent to listeners, so
                // Clear empties them for any holder that did not copy them.
                _selectedCrewMemberList.Clear();
                _selectedCrewMemberList = null;
            }

            if (_alreadySelectedCrews != null)
            {
                _alreadySelectedCrews.Clear();
                _alreadySelectedCrews = null;
            }
            if (_finalCrewMemberList != null)
            {
                _finalCrewMemberList.Clear();
                _finalCrewMemberList = null;
            }
            if (_crewMemberList != null)
            {
                _crewMemberList.Cleanup();
                _crewMemberList = null;
            }
            if (_selectedTeam != null)
            {
                _selectedTeam = null;
            }
            _refreshParameter = null;
            _addCommand = null;
            _removeCommand = null;
            _openTeamHierarchyCommand = null;
            base.Cleanup();
        }

        /// <summary>
        /// Prefix of the messenger tokens that Add sends on.
        /// </summary>
        public string ParentId
        {
            get { return _parentId; }
            set
            {
                _parentId = value;
                RaisePropertyChanged(() => ParentId);
            }
        }

        /// <summary>
        /// Set by the message handler and cleared by RemoveCommand; Add does not send it.
        /// </summary>
        public VesselCrewTeamHierarchyResponse SelectedTeam
        {
            get { return _selectedTeam; }
            set
            {
                _selectedTeam = value;
                RaisePropertyChanged(() => SelectedTeam);
            }
        }

        /// <summary>
        /// False until the configuration lookup finds the team-allocation attribute set to true.
        /// </summary>
        public bool IsTeamStructureApplicable
        {
            get { return _isTeamStructureApplicable; }
            set
            {
                _isTeamStructureApplicable = value;
                RaisePropertyChanged(() => IsTeamStructureApplicable);
            }
        }

        public CommonSelectCrewCollectionViewModel CrewMemberList
        {
            get { return _crewMemberList; }
            set
            {
                _crewMemberList = value;
                RaisePropertyChanged(() => CrewMemberList);
            }
        }

        /// <summary>
        /// Read by SelectAllCrewMembers when copying the choice onto selectable rows.
        /// </summary>
        public bool IsSelectAllRecords
        {
            get { return _isSelectAllRecords; }
            set
            {
                _isSelectAllRecords = value;
                RaisePropertyChanged(() => IsSelectAllRecords);
            }
        }

        /// <summary>
        /// True only when at least one loaded row can still be selected.
        /// </summary>
        public bool CanSelectAll
        {
            get { return _canSelectAll; }
            set
            {
                _canSelectAll = value;
                RaisePropertyChanged(() => CanSelectAll);
            }
        }

        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }
    }
}
