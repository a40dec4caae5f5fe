/*
 * Lets a user pick onboard crew members for a vessel and hands the picks back to a parent screen
 * through the MVVM Light messenger. Refresh reads the navigation parameter and chooses a mode. A
 * list of crew detail view models means add mode: that list is remembered as crew already chosen,
 * the crew search is loaded, and the vessel service is asked whether team structure applies. A
 * list of search responses means warning mode: those rows are only shown. AddCrewMember splits the
 * selected rows into new and already-present crew, sends each non-empty group on a token prefixed
 * with the parent id, then closes.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.CrewOBTeamStructure;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data;


namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.AddJob
{
    public class AddEditCrewViewModel : Common.ViewModel.BaseNavigationViewModel
    {
        /// <summary>
        /// Forwarded to CrewMemberList together with IsTeamStructureApplicable whenever it changes.
        /// </summary>
        private VesselCrewTeamHierarchyResponse _selectedTeam;
        /// <summary>
        /// Crew already on the parent's list in add mode. Selected rows whose crew id or temporary
        /// id matches one of these are reported as already selected instead of being added again.
        /// </summary>
        private SpecialisedObservableCollection<JSACrewDetailViewModel> _selectedCrewMemberList = null;

        /// <summary>
        /// Rebuilt at the start of every AddCrewMember, so AddCrewEntity always appends to a fresh
        /// list.
        /// </summary>
        private SpecialisedObservableCollection<JSACrewDetailViewModel> _finalCrewMemberList = null;
        /// <summary>
        /// Rows passed in for warning mode, copied into CrewMemberList by Refresh.
        /// </summary>
        private SpecialisedObservableCollection<OnboardCrewSearchResponseViewModel> _alreadySelectedCrews = null;

        private JSANavigationParameter _refreshParameter = null;

        /// <summary>
        /// Stays null when Refresh receives no JSANavigationParameter, so the search request and
        /// attribute lookup then run without a vessel id.
        /// </summary>
        private string _vesselId = null;

        /// <summary>
        /// Prefix for both outgoing messenger tokens, which lets the parent screen receive only its
        /// own results.
        /// </summary>
        private string _parentId = null;

        public AddEditCrewViewModel() : base("Add Crew", "Add Crew")
        {
            // Team picks arrive as messages of this type sent with this instance's ID as token;
            // OpenTeamHierarchy passes the same ID as ParentId to the dialog.
            Messenger.Default.Register<VesselCrewTeamHierarchyResponse>(this, ID, (team) => SetSelectedTeam(team));
        }
        public VesselCrewTeamHierarchyResponse SelectedTeam
        {
            get { return _selectedTeam; }
            set
            {
                // Set returns true only when the value actually changes, and the new team reaches
                // the collection only if it already exists.
                if (Set(() => SelectedTeam, ref _selectedTeam, value))
                {
                    if (CrewMemberList != null)
                    {
                        CrewMemberList.SetParams(SelectedTeam, IsTeamStructureApplicable);
                    }
                }
            }
        }

        private bool _isTeamStructureApplicable;
        public bool IsTeamStructureApplicable
        {
            get { return _isTeamStructureApplicable; }
            set
            {
                Set(() => IsTeamStructureApplicable, ref _isTeamStructureApplicable, value);
            }
        }

        private SelectCrewCollectionViewModel _crewMemberList;
        public SelectCrewCollectionViewModel CrewMemberList
        {
            get { return _crewMemberList; }
            set
            {
                Set(() => CrewMemberList, ref _crewMemberList, value);
            }
        }

        private bool _isSelectAllRecords;
        public bool IsSelectAllRecords
        {
            get { return _isSelectAllRecords; }
            set
            {
                // Select-all runs only on a real change, so assigning the same value again does
                // not overwrite individual choices.
                if (Set(() => IsSelectAllRecords, ref _isSelectAllRecords, value))
                {
                    SelectAllCrewMembers();
                }
            }
        }

        private bool _warningDialog;
        /// <summary>
        /// True once Refresh has received already-selected crew; it switches Refresh to
        /// display-only loading and is passed negated to the collection.
        /// </summary>
        public bool WarningDialog
        {
            get { return _warningDialog; }
            set
            {
                Set(() => WarningDialog, ref _warningDialog, value);
            }
        }
        #region Command


        private RelayCommand _openTeamHierarchyCommand;

        public RelayCommand OpenTeamHierarchyCommand
        {
            get { return _openTeamHierarchyCommand ?? (_openTeamHierarchyCommand = new RelayCommand(OpenTeamHierarchy)); }
        }

        private RelayCommand _removeCommand;

        public RelayCommand RemoveCommand
        {
            get { return _removeCommand ?? (_removeCommand = new RelayCommand(RemoveTeam)); }
        }

        private RelayCommand _addCommand;
        public RelayCommand AddCommand
        {
            get { return _addCommand ?? (_addCommand = new RelayCommand(AddCrewMember, CanAddCrewMember)); }
        }
        #endregion

        #region Refresh/cleanup

        /// <summary>
        /// Runs on each navigation to this view, and every run replaces CrewMemberList.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            _refreshParameter = parameter as JSANavigationParameter;
            if (_refreshParameter != null)
            {
                // The type of sharedObject alone decides the mode; any other type leaves both
                // lists and the title untouched.
                if (_refreshParameter.sharedObject is SpecialisedObservableCollection<JSACrewDetailViewModel>)
                {
                    _selectedCrewMemberList = _refreshParameter.sharedObject as SpecialisedObservableCollection<JSACrewDetailViewModel>;
                    Title = Constant.TITLE_ADD.CustomFormat(Constant.CREW_MEMBERS);
                }
                else if (_refreshParameter.sharedObject is SpecialisedObservableCollection<OnboardCrewSearchResponseViewModel>)
                {
                    _alreadySelectedCrews = _refreshParameter.sharedObject as SpecialisedObservableCollection<OnboardCrewSearchResponseViewModel>;
                    WarningDialog = true;
                    Title = Constant.TITLE_ALREADY_ADDED_CREWMEMBERS;
                }
                _vesselId = _refreshParameter.vesselId;
                _parentId = _refreshParameter.ParentId;
            }
            // Built after the parameter is read so that the request carries the current vessel id.
            CrewMemberList = new SelectCrewCollectionViewModel(NavigationContext, new OnboardCrewSearchRequest()
            {
                VesselId = _vesselId
            }, null, !WarningDialog, RaiseCommandChanges);
            // Warning mode copies the passed rows under a busy indicator and queries neither the
            // server nor the configuration, so IsTeamStructureApplicable keeps its current value.
            if (WarningDialog)
            {
                AddIsBusy();
                CrewMemberList.AddRange(_alreadySelectedCrews);
                RemoveIsBusy();
            }
            else
            {
                CrewMemberList.Refresh();
                // Started and not awaited, so Refresh returns before the team-structure flag is
                // known.
                Task s = GetConfigurationDetails(GetCurrentCancellationToken());
            }
        }

        /// <summary>
        /// Sets IsTeamStructureApplicable from the vessel's ManageCrew attribute. The flag is
        /// cleared first, so a cancelled call, an empty result, a missing attribute or a null
        /// ValueBit all leave it false. For example, a matching attribute with ValueBit true sets
        /// it to true, and one with ValueBit null leaves it false.
        /// </summary>
        private async Task GetConfigurationDetails(CancellationToken token)
        {
            IsTeamStructureApplicable = false;
            List<VesselSpecificAttribute> res = null;
            List<VesselSpecificAttributeType> request = new List<VesselSpecificAttributeType>();
            request.Add(VesselSpecificAttributeType.ManageCrew);
            AddIsBusy();
            try
            {
                res = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest() { VesselId = _vesselId, AttributeType = request }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (res != null && res.Any())
            {
                if (res != null && res.Any())
                {
                    // Attributes are matched by comparing their lookup code with the key value of
                    // the ManageCrew enumeration member; the first match is used.
                    if (res.Any(x => x.VlkIdLookupCode == request[0].GetKeyValue()))
                    {
                        VesselSpecificAttribute manageCrew = res.Where(x => x.VlkIdLookupCode == request[0].GetKeyValue()).FirstOrDefault();
                        var add = manageCrew != null && manageCrew.ValueBit.HasValue ? manageCrew.ValueBit.Value : false;
                        IsTeamStructureApplicable = add;
                    }
                }
            }
           
        }
        /// <summary>
        /// Disables selection of search rows for crew already on the parent's list. Rows match by
        /// crew id or by temporary crew id, and blank ids are skipped on both sides. Nothing is
        /// compared when either list is missing or empty, but RemoveIsBusy runs regardless.
        /// </summary>
        private void OnCrewListRefresh()
        {
            if (_selectedCrewMemberList != null && _selectedCrewMemberList.Any() && CrewMemberList != null && CrewMemberList.Any())
            {
                List<string> seafarers = new List<string>();
                if (_selectedCrewMemberList.Any(y => !string.IsNullOrWhiteSpace(y.CrewId)))
                {
                    seafarers.AddRange(_selectedCrewMemberList.Where(y => !string.IsNullOrWhiteSpace(y.CrewId)).Select(item => item.CrewId).ToList());
                }
                List<string> crewTempIds = new List<string>();
                if (_selectedCrewMemberList.Any(y => !string.IsNullOrWhiteSpace(y.CRW_ID_TP)))
                {
                    crewTempIds.AddRange(_selectedCrewMemberList.Where(y => !string.IsNullOrWhiteSpace(y.CRW_ID_TP)).Select(item => item.CRW_ID_TP).ToList());
                }
                seafarers.ForEach(x => 
                {
                    // FirstOrDefault disables only the first row that matches each id.
                    var selectedseafarers = CrewMemberList.FirstOrDefault(item => !string.IsNullOrWhiteSpace(item.CrewId) && x == item.CrewId);
                    if (selectedseafarers != null)
                    {
                        selectedseafarers.IsCrewSelectionEnable = false;
                    }
                });
                crewTempIds.ForEach(x =>
                {
                    var selectedseafarers = CrewMemberList.FirstOrDefault(item => !string.IsNullOrWhiteSpace(item.CrewTempId) && x == item.CrewTempId);
                    if (selectedseafarers != null)
                    {
                        selectedseafarers.IsCrewSelectionEnable = false;
                    }
                });
            }
            RemoveIsBusy();
        }
        /// <summary>
        /// Makes the Add button re-check CanAddCrewMember after selections or the list change.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (AddCommand != null)
            {
                AddCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        #endregion

        #region Private Method
        /// <summary>
        /// ParentId is set to this instance's ID so a team chosen in the dialog comes back through
        /// the constructor's registration.
        /// </summary>
        private void OpenTeamHierarchy()
        {
            CommonViewNavigationParameter navigationParameter = new CommonViewNavigationParameter()
            {
                VesselId = _vesselId,
                ParentId = ID
            };
            VMService.ModuleNavigationService.Common.NavigateCrewTeamHierarchyDialog(NavigationContext, navigationParameter);
        }

        private void RemoveTeam()
        {
            SelectedTeam = null;
        }

        /// <summary>
        /// A null team clears the current selection just as RemoveTeam does.
        /// </summary>
        private void SetSelectedTeam(VesselCrewTeamHierarchyResponse team)
        {
            if (team != null)
            {
                SelectedTeam = team;
            }
            else
            {
                SelectedTeam = null;
            }
        }

        /// <summary>
        /// Re-evaluates command availability whenever a selection changes; the flag value itself is
        /// ignored.
        /// </summary>
        private void SelectionChanged(bool IsSelected)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Rows disabled as already chosen do not count, so Add stays off when only such rows are
        /// ticked.
        /// </summary>
        private bool CanAddCrewMember()
        {
            return CrewMemberList != null && CrewMemberList.Any(x => x.IsSelected && x.IsCrewSelectionEnable);
        }

        /// <summary>
        /// Checks IsSelected only, so every ticked row is processed, including disabled ones.
        /// Example: ticked row A has a crew id already on the parent's list and row B is new. A
        /// goes to the already-selected group, and B is converted and sent on parentId plus
        /// "SelectedCrewMembers". A is sent on parentId plus "AlreadySelectedCrewMembers". Empty
        /// groups are not sent, and the dialog closes in either case.
        /// </summary>
        private void AddCrewMember()
        {
            if (CrewMemberList != null && CrewMemberList.Any(x => x.IsSelected))
            {
                _finalCrewMemberList = new SpecialisedObservableCollection<JSACrewDetailViewModel>(NavigationContext);
                SpecialisedObservableCollection<OnboardCrewSearchResponseViewModel> _crewMembersSelected = new SpecialisedObservableCollection<OnboardCrewSearchResponseViewModel>(NavigationContext);
                CrewMemberList.Where(x => x.IsSelected).ToList().ForEach(y =>
                {
                    // With no remembered list, as in warning mode, every ticked row counts as new;
                    // blank ids never match.
                    if (_selectedCrewMemberList != null
                        && ((!string.IsNullOrWhiteSpace(y.CrewTempId) && _selectedCrewMemberList.Any(crew => !string.IsNullOrWhiteSpace(crew.CRW_ID_TP) && crew.CRW_ID_TP == y.CrewTempId)) || (!string.IsNullOrWhiteSpace(y.CrewId) && _selectedCrewMemberList.Any(crew => !string.IsNullOrWhiteSpace(crew.CrewId) && crew.CrewId == y.CrewId))))
                    {
                        _crewMembersSelected.Add(y);
                    }
                    else
                    {
                        AddCrewEntity(y);
                    }
                });
                if (_finalCrewMemberList != null && _finalCrewMemberList.Any())
                {
                    Messenger.Default.Send(_finalCrewMemberList, _parentId + "SelectedCrewMembers");
                }
                if (_crewMembersSelected != null && _crewMembersSelected.Any())
                {
                    Messenger.Default.Send(_crewMembersSelected, _parentId + "AlreadySelectedCrewMembers");
                }
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Converts a search row into a crew detail and appends it to _finalCrewMemberList, which
        /// must already exist. Rank and RankShortCode both take the row's rank short code.
        /// </summary>
        private void AddCrewEntity(OnboardCrewSearchResponseViewModel addCrew)
        {
            var empInfo = new Contracts.Custom.JobSafetyAnalysis.JSACrewDetail()
            {
                CrewId = addCrew.CrewId,
                CRW_ID_TP = addCrew.CrewTempId,
                Department = addCrew.DepartmentDescription,
                DepartmentShortCode = addCrew.DepartmentShortCode,
                DeptId = addCrew.DepId,
                FirstName = addCrew.FirstName,
                JoinDate = addCrew.ServiceStartDate,
                LastName = addCrew.LastName,
                Rank = addCrew.RankShortCode,
                RankId = addCrew.RankId,
                RankSequenceNumber = addCrew.RankSequenceNumber,
                RankShortCode = addCrew.RankShortCode,

            };
            _finalCrewMemberList.Add(new JSACrewDetailViewModel(empInfo, NavigationContext, false));
        }

        /// <summary>
        /// Only rows still open for selection follow the select-all state. The list is snapshotted
        /// before iterating, and the flag is read once into a local.
        /// </summary>
        private void SelectAllCrewMembers()
        {
            if (CrewMemberList != null && CrewMemberList.Any())
            {
                var isSelectAll = IsSelectAllRecords;
                CrewMemberList.ToList().ForEach(x => { if (x.IsCrewSelectionEnable) { x.IsSelected = isSelectAll; } });
            }
        }
        #endregion

        /// <summary>
        /// Drops the command and both lists and cleans up the collection before releasing it; the
        /// base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            // Removes any bool registration for this instance under the "SelectionChanged" token.
            Messenger.Default.Unregister<bool>(this, "SelectionChanged");
            if (_addCommand != null)
            {
                _addCommand = null;
            }
            if (_selectedCrewMemberList != null)
            {
                _selectedCrewMemberList = null;
            }
            if (_alreadySelectedCrews != null)
            {
                _alreadySelectedCrews = null;
            }
            if (CrewMemberList != null)
            {
                CrewMemberList.Cleanup();
                CrewMemberList = null;
            }
            base.Cleanup();
        }
    }
}
