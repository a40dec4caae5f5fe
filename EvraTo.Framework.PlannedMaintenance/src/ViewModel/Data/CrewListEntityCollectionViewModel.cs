/*
 * Holds the crew members assigned to a job or vessel and keeps them in step with a shared add-crew
 * dialog. The dialog is opened with the current crew and this instance's ID as the parent. Results
 * arrive over the messenger under tokens built from that ID and are added as new crew view models.
 * Removal goes through a confirmation, and a job with a non-null id must keep at least one crew
 * member. Every change marks the collection dirty and refreshes both its own commands and an
 * external callback supplied by the owner.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class CrewListEntityCollectionViewModel : BaseEntityCollection<CrewDetailDummyEntityViewModel>
    {
        /// <summary>
        /// Owner-supplied callback that lets commands outside this collection re-query their state.
        /// It runs on collection changes, adds and removals, and Cleanup clears it.
        /// </summary>
        private Action _raiseExternalCommandChanges;
        private string _vesselId;
        /// <summary>
        /// A non-null value turns on the rule that the last remaining crew member cannot be
        /// removed.
        /// </summary>
        private string _jobId;
        private RelayCommand _acknowledgeCommand;
        public RelayCommand AcknowledgeCommand
        {
            get
            {
                return _acknowledgeCommand ?? (_acknowledgeCommand = new RelayCommand(Acknowledge, CanAcknowledge));
            }
        }

        public CrewListEntityCollectionViewModel(INavigationContext navigationContext, string vesselId, string jobId, Action raiseExternalChange) : base(navigationContext)
        {
            // Both tokens are prefixed with this instance's ID, so only messages addressed to this
            // collection are handled. Cleanup unregisters them with the same tokens.
            Messenger.Default.Register<List<OnboardCrewSearchResponse>>(this, ID + "SelectedCrewMembers", AddCrew);
            Messenger.Default.Register<List<OnboardCrewSearchResponse>>(this, ID + "AlreadySelectedCrewMembers", NavigateToAlreadyAddedCrew);
            _vesselId = vesselId;
            _jobId = jobId;
            _raiseExternalCommandChanges = raiseExternalChange;
        }
        /// <summary>
        /// Uses a design-time navigation context. It registers no messages and sets no ids or
        /// callback.
        /// </summary>
        public CrewListEntityCollectionViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {

        }

        protected override void ExecuteAdd()
        {
            // Passes the crew already in the list as CrewId/CrewTempId pairs, or null when the
            // list is empty. ParentId carries ID, the same prefix used for the message tokens.
            var param = new CommonViewNavigationParameter()
            {
                VesselId = _vesselId,
                ParentId = ID,
                IsAlreadyAddedCrewList = false,
                SelectedCrewList = Items != null && Items.Any() ? Items.Select(x => new OnboardCrewSearchResponse { CrewId = x.CrewId, CrewTempId = x.CrewTempId }).ToList() : null
            };

            VMService.ModuleNavigationService.Common.NavigateCommonAddCrewDialog(NavigationContext, param);
        }

        protected override bool CanDelete()
        {
            return Items != null && Items.Any(x => x.IsSelected);
        }

        /// <summary>
        /// Only shows the confirmation and returns at once; the removal runs later in the callback.
        /// It acts on every item whose IsSelected is true.
        /// </summary>
        protected override async Task ExecuteDelete(CrewDetailDummyEntityViewModel SelectedItem)
        {
            VMService.DialogService.Confirm("Are you sure to remove the selected crew ?", obj =>
            {
                // The dialog result is a nullable bool, and only an explicit true goes ahead. Null
                // or false leaves the list unchanged.
                if (obj.HasValue && obj.Value)
                {
                    if (Items != null && Items.Any(x => x.IsSelected))
                    {
                        // The selection is copied into a list before the loop, because Remove
                        // changes Items and would otherwise break the enumeration.
                        var existingSelected = Items.Where(x => x.IsSelected).ToList();
                        List<CrewDetailDummyEntityViewModel> unselected = new List<CrewDetailDummyEntityViewModel>();
                        unselected.AddRange(Items.Where(x => x.IsSelected).ToList());
                        if (unselected != null && unselected.Any())
                        {
                            foreach (var crew in unselected)
                            {
                                if (_jobId != null)
                                {
                                    // ItemsCount is checked again for each crew as removals
                                    // happen. With a job id and two items both selected, the first
                                    // is removed (2 > 1), and the second gets the warning because
                                    // the count is now 1. An alert is shown for each crew.
                                    if (ItemsCount > 1)
                                    {
                                        Remove(crew);
                                        VMService.DialogService.AlertOnUI(MessageType.Success, "Crew deleted successfully.");
                                    }
                                    else
                                    {
                                        VMService.DialogService.AlertOnUI(MessageType.Warning, "There should be at least one crew assigned for the job");
                                    }
                                }
                                else
                                {
                                    Remove(crew);
                                    VMService.DialogService.AlertOnUI(MessageType.Success, "Crew deleted successfully.");
                                }
                            }
                        }
                        // Marks the collection dirty whenever any item was selected, even if every
                        // removal was refused by the minimum-crew rule.
                        AddIsDirty();
                    }
                    RaiseCommandChanges();
                    // Raise external comand changes.
                    _raiseExternalCommandChanges?.Invoke();
                }
            });
            await Task.FromResult<object>(null);
        }

        protected override List<MenuItem> InitialiseContextMenu()
        {
            return new List<MenuItem>(){
              new MenuItem(){
                 Label = "Remove Crew", Command = DeleteCommand, Icon = new ResourceIcon("RemoveGeometry")}
            };
        }

        /// <summary>
        /// The external callback and command refresh run before the base handler, on every kind of
        /// collection change.
        /// </summary>
        protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            _raiseExternalCommandChanges?.Invoke();
            RaiseCommandChanges();
            base.OnCollectionChanged(e);
        }


        /// <summary>
        /// Handles the dialog's result. A null or empty list is ignored, and nothing checks whether
        /// the crew are already in the list.
        /// </summary>
        private void AddCrew(List<OnboardCrewSearchResponse> selectedCrew)
        {
            if (selectedCrew != null && selectedCrew.Any())
            {
                var crewMembers = new List<CrewDetailDummyEntityViewModel>();
                selectedCrew.ForEach(c =>
                {
                    var crewmember = new CrewDetailDummyEntityViewModel(NavigationContext)
                    {
                        CrewId = c.CrewId,
                        CrewTempId = c.CrewTempId,
                        Department = c.DepartmentDescription,
                        DepartmentShortCode = c.DepartmentShortCode,
                        DeptId = c.DepId,
                        FirstName = c.FirstName,
                        LastName = c.LastName,
                        Rank = c.RankShortCode,
                        RankId = c.RankId,
                        RankShortCode = c.RankActualShortCode,
                        CrewName = c.LastName + ", " + c.FirstName
                    };
                    crewMembers.Add(crewmember);
                });
                // Add to specialised observable collection which should raise collection changed event, which in turn invokes the raise external changes.
                AddRange(crewMembers);

                // Add is dirty to raise up to modules / convert to entity and persist
                AddIsDirty();
                // These run again after AddRange, so external commands update even if the
                // collection-change path was not raised.
                RaiseCommandChanges();
                _raiseExternalCommandChanges?.Invoke();
            }
        }

        /// <summary>
        /// Reopens the shared add-crew dialog in already-added mode, showing the crew list received
        /// in the message.
        /// </summary>
        private void NavigateToAlreadyAddedCrew(List<OnboardCrewSearchResponse> selectedCrews)
        {
            // Navigate to the already added crew dialog.
            var param = new CommonViewNavigationParameter()
            {
                VesselId = _vesselId,
                ParentId = ID,
                IsAlreadyAddedCrewList = true,
                SelectedCrewList = selectedCrews
            };

            VMService.ModuleNavigationService.Common.NavigateCommonAddCrewDialog(NavigationContext, param);
        }

        private bool CanAcknowledge()
        {
            return false;
        }

        private void Acknowledge()
        {

        }

        /// <summary>
        /// Unregisters with the same types, tokens and handlers used at construction, so later
        /// messages no longer reach this instance.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<List<OnboardCrewSearchResponse>>(this, ID + "SelectedCrewMembers", AddCrew);
            Messenger.Default.Unregister<List<OnboardCrewSearchResponse>>(this, ID + "AlreadySelectedCrewMembers", NavigateToAlreadyAddedCrew);
            if (_raiseExternalCommandChanges != null)
            {
                _raiseExternalCommandChanges = null;
            }
            _acknowledgeCommand = null;
            base.Cleanup();
        }
    }
}
