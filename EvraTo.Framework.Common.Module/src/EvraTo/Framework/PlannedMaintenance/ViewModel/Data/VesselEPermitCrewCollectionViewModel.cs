/*
 * Holds the crew rows of a vessel e-permit, lets the user add crew through a shared add-crew
 * dialog, remove the selected rows, and open an acknowledge dialog for one selected row. Results
 * come back through the MvvmLight messenger: the constructor registers handlers on tokens built
 * from this collection's ID, which is also sent as ParentId in every dialog parameter. Add and
 * delete both refresh CrewCount, mark the collection dirty, re-evaluate command states and invoke
 * the owner's callback. Cleanup must be called to drop the messenger registrations and the
 * callback.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.VesselEPermit;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.VesselEPermit;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data {
    public class VesselEPermitCrewCollectionViewModel : BaseEntityCollection<VesselEPermitCrewDetailsViewModel> {
        #region FIELDS

        /// <summary>
        /// Owner-supplied callback invoked after crew are added or deleted so the owner can refresh
        /// its own commands; nulled in Cleanup.
        /// </summary>
        private Action _raiseExternalCommandChanges;
        private string _vesselId;
        private int _crewCount;
        private RelayCommand _acknowledgeCommand;

        #endregion

        #region PROPERTIES

        /// <summary>
        /// Counts only rows not flagged IsDeleted, caching the result in _crewCount; with three
        /// rows of which one is deleted it yields 2, and a null Items yields 0. Nothing notifies
        /// this automatically, so each mutating method raises it by hand.
        /// </summary>
        public int CrewCount => _crewCount = Items != null && Items.Any(x => !x.IsDeleted) ? Items.Count(x => !x.IsDeleted) : 0;

        /// <summary>
        /// Created lazily; its CanAcknowledge state is only re-queried when RaiseCommandChanges
        /// runs.
        /// </summary>
        public RelayCommand AcknowledgeCommand =>
            _acknowledgeCommand ?? (_acknowledgeCommand = new RelayCommand(Acknowledge, CanAcknowledge));

        #endregion

        #region CONSTRUCTOR

        public VesselEPermitCrewCollectionViewModel(INavigationContext navigationContext, string vesselId, Action raiseExternalChange, List<VesselEPermitCrewDetails> crewList) : base(navigationContext) {
            // Tokens are suffixed from ID so replies are keyed to this instance; the acknowledge
            // reply uses the bare ID.
            Messenger.Default.Register<List<OnboardCrewSearchResponse>>(this, ID + "SelectedCrewMembers", AddCrew);
            Messenger.Default.Register<List<OnboardCrewSearchResponse>>(this, ID + "AlreadySelectedCrewMembers", NavigateToAlreadyAddedCrew);
            Messenger.Default.Register<AcknowledgeCrewDetailRequest>(this, ID, AcknowledgeCrewDetails);

            _vesselId = vesselId;
            _raiseExternalCommandChanges = raiseExternalChange;
            // Fields are set before InitialiseData so later navigation already has the vessel id.
            InitialiseData(crewList);
        }

        #endregion

        #region METHODS

        /// <summary>
        /// Shows the crew already on the permit.
        /// </summary>
        private void InitialiseData(List<VesselEPermitCrewDetails> crewList) {
            // Existing permit rows are wrapped with the third argument false; CrewCount is raised
            // even when the list is null or empty.
            if (crewList != null && crewList.Any()) {
                this.AddRange(crewList.Select(crew => new VesselEPermitCrewDetailsViewModel(crew, NavigationContext, false)));
            }

            RaisePropertyChanged(() => CrewCount);
        }

        #region COMMANDS

        protected override void ExecuteAdd() {
            // The dialog receives the active rows' ids so it can show who is already on the
            // permit; with no active rows SelectedCrewList is null, not an empty list.
            var parameter = new CommonViewNavigationParameter {
                VesselId = _vesselId,
                ParentId = ID,
                IsAlreadyAddedCrewList = false,
                SelectedCrewList = Items != null && Items.Any(x => !x.IsDeleted)
                    ? Items.Where(x => !x.IsDeleted).Select(x => new OnboardCrewSearchResponse { CrewId = x.CrewId, CrewTempId = x.CrewIdTp }).ToList()
                    : null
            };

            VMService.ModuleNavigationService.Common.NavigateCommonAddCrewDialog(this.NavigationContext, parameter);
        }

        protected override bool CanDelete() {
            // Delete is enabled only while at least one selected row is not already flagged
            // deleted.
            return Items != null && Items.Any(x=> x.IsSelected && !x.IsDeleted);
        }
      
        protected override async Task ExecuteDelete(VesselEPermitCrewDetailsViewModel SelectedItem) {
            // The removal runs inside the confirmation callback; a null answer counts as no.
            VMService.DialogService.Confirm("Are you sure to remove the selected crew ?", (confirmed) => {
                if (confirmed ?? false) {
                    if (Items != null && Items.Any(x => x.IsSelected && !x.IsDeleted)) {
                        var removeEntities = new List<VesselEPermitCrewDetailsViewModel>(Items.Where(x => x.IsSelected && !x.IsDeleted).ToList());
                        // Rows with an EcdId are kept but flagged deleted and deselected, while
                        // rows without one are removed outright. Selecting A (EcdId set) and B
                        // (blank EcdId) leaves A in Items as deleted, drops B, and CrewCount falls
                        // by two.
                        if (removeEntities != null && removeEntities.Any(x => !string.IsNullOrWhiteSpace(x.EcdId))) {
                            removeEntities.Where(x => !string.IsNullOrWhiteSpace(x.EcdId)).ForEach
                                (
                                    x => { x.IsDeleted = true; x.IsSelected = false; }
                                );
                        }
                        if (removeEntities != null && removeEntities.Any(x => string.IsNullOrWhiteSpace(x.EcdId))) {
                            // Enumerates the separate removeEntities list, so removing from Items
                            // inside the loop does not disturb the enumeration.
                            foreach ( var x in removeEntities.Where(x => string.IsNullOrWhiteSpace(x.EcdId))) {
                                Remove(x);
                            }
                        }
                        AddIsDirty();
                        VMService.DialogService.AlertOnUI(MessageType.Information, "Crew deleted successfully.");
                    }
                    // Commands, the owner callback and CrewCount are refreshed after any confirmed
                    // delete, even if nothing was removed.
                    RaiseCommandChanges();

                    if (_raiseExternalCommandChanges != null) {
                        _raiseExternalCommandChanges();
                    }
                    RaisePropertyChanged(() => CrewCount);
                }
            });
            // Returns an already completed task; the confirmation callback performs the deletion.
            await Task.FromResult<object>(null);
        }

        protected override List<MenuItem> InitialiseContextMenu() {
            return new List<MenuItem> {
                new MenuItem {
                    Label = "Remove Crew",
                    Command = DeleteCommand,
                    Icon = new ResourceIcon("RemoveGeometry")
                }
            };
        }

        /// <summary>
        /// Refreshes the acknowledge command first, then lets the base class refresh its own
        /// commands.
        /// </summary>
        protected override void RaiseCommandChanges() {
            if (_acknowledgeCommand != null) {
                _acknowledgeCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Handles the add-crew dialog's selection; a null or empty list changes nothing.
        /// </summary>
        private void AddCrew(List<OnboardCrewSearchResponse> selectedCrew) {
            if (selectedCrew != null && selectedCrew.Any()) {
                var crewMembers = new List<VesselEPermitCrewDetailsViewModel>();
                selectedCrew.ForEach(
                    x => {
                        // A selected person matches an active row when a non-blank CrewId equals
                        // the row's CrewId or a non-blank CrewTempId equals its CrewIdTp; blank
                        // ids never match.
                        var existingCrew = Items == null? null : Items.FirstOrDefault(n => !n.IsDeleted &&
                                   ((!string.IsNullOrWhiteSpace(x.CrewId) &&  n.CrewId == x.CrewId )
                                    || (!string.IsNullOrWhiteSpace(x.CrewTempId) && n.CrewIdTp == x.CrewTempId)));
                        if(existingCrew == null) {
                            // New rows get title-cased names and a null EcdId, so a later delete
                            // removes them outright instead of flagging them.
                            var crew = new VesselEPermitCrewDetailsViewModel {
                                CrewId = x.CrewId,
                                CrewIdTp = x.CrewTempId,
                                CrewForeName = FormatHelper.ConvertTitleCase(x.Firstname),
                                CrewSurName = FormatHelper.ConvertTitleCase( x.Lastname),
                                Rank = x.Rank,
                                RankId= x.RankId,
                                EcdId = null,
                                IsDeleted = false
                            };

                            crewMembers.Add(crew);
                        }
                        else
                        {
                            // A matched row's existing instance is reused instead of building a
                            // new one.
                            existingCrew.IsDeleted = false;
                            crewMembers.Add(existingCrew);
                        }
                    }
                );

                this.AddRange(crewMembers);

                RaisePropertyChanged(() => CrewCount);
                AddIsDirty();

                RaiseCommandChanges();
                _raiseExternalCommandChanges();
            }
        }

        /// <summary>
        /// True when either identifier is non-blank and equal, the same rule AddCrew applies
        /// inline.
        /// </summary>
        private bool CompareCrewIds(OnboardCrewSearchResponse c, VesselEPermitCrewDetailsViewModel x) {
            return (!string.IsNullOrWhiteSpace(c.CrewId) && x.CrewId == c.CrewId) ||
                                                (!string.IsNullOrWhiteSpace(c.CrewTempId) && x.CrewIdTp == c.CrewTempId);
        }

        private void AcknowledgeCrewDetails(AcknowledgeCrewDetailRequest crew) {
            if (crew != null) {
                // The acknowledged crew is found by CrewId or CrewIdTp among all rows, deleted
                // ones included, and only the first match is updated.
                var item = Items.FirstOrDefault(x => (!string.IsNullOrWhiteSpace(crew.CrewId) && x.CrewId == crew.CrewId) ||
                                                (!string.IsNullOrWhiteSpace(crew.CrewIdTp) && x.CrewIdTp == crew.CrewIdTp));
                if (item != null) {
                    item.UpdateAcknowledgeDetails(crew);
                }
            }
        }

        /// <summary>
        /// Reopens the add-crew dialog in already-added mode with the list received from the
        /// messenger.
        /// </summary>
        private void NavigateToAlreadyAddedCrew(List<OnboardCrewSearchResponse> selectedCrews) {
            var parameter = new CommonViewNavigationParameter {
                VesselId = _vesselId,
                ParentId = ID,
                IsAlreadyAddedCrewList = true,
                SelectedCrewList = selectedCrews
            };
            VMService.ModuleNavigationService.Common.NavigateCommonAddCrewDialog(this.NavigationContext, parameter);
        }

        private bool CanAcknowledge() {
            // Exactly one selected row is required; two or more, or none, disable the command.
            return Items != null && Items.Count(x => x.IsSelected) == 1;
        }

        private void Acknowledge() {
            // Reached only through AcknowledgeCommand, whose CanAcknowledge guard ensures one row
            // is selected.
            var crewRequest = Transform(Items.FirstOrDefault(x => x.IsSelected));
            if (crewRequest != null) {
                PMSNavigationParameter parameter = new PMSNavigationParameter() {
                    SelectedCrew = crewRequest,
                    ParentId = ID,
                    VesselId = _vesselId
                };
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToAcknowledgeCrewDetailsViewDialog(NavigationContext, parameter);
            }
        }

        /// <summary>
        /// Copies the row's identifiers, names and rank into the request passed to the acknowledge
        /// dialog.
        /// </summary>
        private AcknowledgeCrewDetailRequest Transform(VesselEPermitCrewDetailsViewModel crew) {
            return new AcknowledgeCrewDetailRequest {
                CrewId = crew.CrewId,
                CrewIdTp = crew.CrewIdTp,
                CrewFirstName = crew.CrewForeName,
                CrewLastName = crew.CrewSurName,
                CrewRankId = crew.RankId,
                CrewRank = crew.Rank
            };
        }

        #endregion

        /// <summary>
        /// Unregisters with the same message types, tokens and handlers used in the constructor, so
        /// the messenger no longer holds this instance.
        /// </summary>
        public override void Cleanup() {
            Messenger.Default.Unregister<List<OnboardCrewSearchResponse>>(this, ID + "SelectedCrewMembers", AddCrew);
            Messenger.Default.Unregister<List<OnboardCrewSearchResponse>>(this, ID + "AlreadySelectedCrewMembers", NavigateToAlreadyAddedCrew);
            Messenger.Default.Unregister<AcknowledgeCrewDetailRequest>(this, ID, AcknowledgeCrewDetails);

            _raiseExternalCommandChanges = null;
            _acknowledgeCommand = null;
            base.Cleanup();
        }

        #endregion

        /// <summary>
        /// Changing the vessel id affects only dialogs opened afterwards, since it is read when
        /// each navigation parameter is built.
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
    }
}
