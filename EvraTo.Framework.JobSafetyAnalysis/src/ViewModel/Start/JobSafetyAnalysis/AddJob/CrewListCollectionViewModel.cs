/*
 * Keeps the crew list of a job safety analysis. It opens the add-crew view with the current items
 * and receives the chosen crew back through messenger tokens built from its ID. It lets the
 * selected crew member be acknowledged or removed. The four-argument constructor makes three
 * messenger registrations, and Cleanup undoes them, so each such instance must be cleaned up to
 * stop getting messages. Collection and command changes are passed out through two Action fields
 * so an owning view can refresh itself. Crew whose three acknowledgement answers are all set can't
 * be removed, and with a job id the last non-deleted crew member stays.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Threading;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.AddJob
{
    /// <summary>
    /// JobSafetyAnalysis.AddJob.CrewListCollectionViewModel
    /// </summary>
    public class CrewListCollectionViewModel : BaseEntityCollection<JSACrewDetailViewModel>
    {
        #region Properties

        /// <summary>
        /// Copied into every navigation parameter this class builds, so the add-crew and
        /// acknowledgement views work against the same vessel.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// JobSafetyAnalysis.AddJob.CrewListCollectionViewModel.RaiseExternalCommandChanges
        /// </summary>
        public Action RaiseExternalCommandChanges;

        /// <summary>
        /// JobSafetyAnalysis.AddJob.CrewListCollectionViewModel.ExternalChanges
        /// </summary>
        public Action ExternalChanges;
        private int _crewCount;

        /// <summary>
        /// JobSafetyAnalysis.AddJob.CrewListCollectionViewModel.CrewCount
        /// </summary>
        public int CrewCount
        {
            // Recounts on every read and skips crew flagged IsDeleted, so flagged crew no longer
            // count; the field only holds the last result. Example: three items with one flagged
            // IsDeleted give 2, and a null Items gives 0.
            get => _crewCount = Items == null ? 0 : Items.Count(attendee => !attendee.IsDeleted);
        }

        private string _jobId;

        private RelayCommand _acknowledgeCommand;
        /// <summary>
        /// JobSafetyAnalysis.AddJob.CrewListCollectionViewModel.AcknowledgeCommand
        /// </summary>
        public RelayCommand AcknowledgeCommand => _acknowledgeCommand ?? (_acknowledgeCommand = new RelayCommand(Acknowledge, CanAcknowledge));
        #endregion

        #region Constructor

        /// <summary>
        /// Parameter Constructor Register Events and initalised necessay service.
        /// </summary>
        public CrewListCollectionViewModel(INavigationContext navigationContext, string vesselId, string jobId,
            Action raiseExternalChange) : base(navigationContext)
        {
            // The token is ID plus a suffix, so only this instance gets the crew sent back by the
            // add-crew view opened with ParentId = ID.
            Messenger.Default.Register<SpecialisedObservableCollection<JSACrewDetailViewModel>>(this, ID + "SelectedCrewMembers", CrewAdded);
            Messenger.Default.Register<SpecialisedObservableCollection<OnboardCrewSearchResponseViewModel>>(this, ID + "AlreadySelectedCrewMembers", NavigateToAlreadyAddedCrew);
            // Acknowledgement replies use the bare ID as token and are matched to the selected
            // crew in AcknowledgeCrewDetails.
            Messenger.Default.Register<AcknowledgeCrewDetailRequest>(this, ID, AcknowledgeCrewDetails);

            _vesselId = vesselId;
            _jobId = jobId;
            // This callback is invoked from RaiseCommandChanges. ExternalChanges is not set here
            // and stays null unless assigned from outside.
            RaiseExternalCommandChanges = raiseExternalChange;
            
        }
        /// <summary>
        /// This constructor registers no messages and leaves the vessel and job ids null.
        /// </summary>
        public CrewListCollectionViewModel(INavigationContext NavigationContext) : base(NavigationContext) { }
        /// <summary>
        /// CrewListCollectionViewModel()
        /// </summary>
        public CrewListCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {

        }

        #endregion

        #region Methods

        protected override void ExecuteAdd()
        {
            // The current items are shared so the add-crew view can see who is already chosen; an
            // empty or null list sends null instead.
            JSANavigationParameter navigationParameter = new JSANavigationParameter
            {
                vesselId = _vesselId,
                ParentId = ID,
                sharedObject = Items != null && Items.Any() ? Items : null
            };
            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateAddCrew(NavigationContext,navigationParameter);
        }
        protected override bool CanDelete()
        {
            // Removal is allowed only while the selected crew has at least one acknowledgement
            // answer unset.
            return SelectedItem != null && CheckAcknowledgeStatus(SelectedItem);
        }
        protected override async Task ExecuteDelete(JSACrewDetailViewModel SelectedItem)
        {
            // The removal runs inside the dialog callback, so it happens only after the user
            // answers and is not awaited by this method.
            VMService.DialogService.Confirm("Are you sure to remove the selected crew ?",
                new Action<bool?>((obj) =>
                {
                    if (obj.HasValue && obj.Value)
                    {
                        // Works on every item flagged IsSelected that is not deleted and not fully
                        // acknowledged, not just one item.
                        if (Items != null && Items.Any(x => x.IsSelected && !x.IsDeleted && CheckAcknowledgeStatus(x)))
                        {
                            // Copying the matches into a list lets Remove change Items while the
                            // loop goes on.
                            var removeList = new List<JSACrewDetailViewModel>(Items.Where(x => x.IsSelected && !x.IsDeleted && CheckAcknowledgeStatus(x)));
                            if(removeList!=null && removeList.Any())
                            foreach (var selectedCrew in removeList)
                            {
                                // With a job id, each crew is checked against the live non-deleted
                                // count. Example: crew A with a JclId and crew B without, both
                                // selected, count 2: A is flagged IsDeleted, the count drops to 1,
                                // and B gets the at-least-one alert.
                                if (!string.IsNullOrWhiteSpace(_jobId))
                                {
                                    /*
                                    * if the count is 1, that particular crew can't be deletable. minimum one crew is mandatory on any job.
                                     else, a saved crew gets the isdeleted property set to true and an unsaved crew is removed from the collection.
                                    */
                                    if (Items.Count(x => !x.IsDeleted) != 1)
                                    {
                                        // A crew with a JclId is only flagged, so it stays in
                                        // Items but drops out of CrewCount and the non-deleted
                                        // count.
                                        if (!string.IsNullOrWhiteSpace(selectedCrew.JclId))
                                        {
                                            selectedCrew.IsDeleted = true;
                                        }
                                        else
                                        {
                                            Remove(selectedCrew);
                                        }
                                        VMService.DialogService.AlertOnUI(MessageType.Confirmation, "Crew deleted successfully.");
                                    }
                                    else
                                    {
                                        VMService.DialogService.AlertOnUI(MessageType.Alert, "There should be at least one crew assigned for the job");
                                    }
                                }
                                else
                                {
                                    // Without a job id there is no minimum, so every matched crew
                                    // is removed, with one success alert each.
                                    Remove(selectedCrew);
                                    VMService.DialogService.AlertOnUI(MessageType.Confirmation, "Crew deleted successfully.");
                                }
                            }
                            // Runs once after the loop, even when every removal was refused.
                            AddIsDirty();
                        }
                      // Command states are refreshed on any confirmation, also when no item
                      // matched.
                      RaiseCommandChanges();
                    }
                }
            ));

            // Returns an already completed task; the work is left to the dialog callback.
            await Task.FromResult((object)null);
        }
        protected override List<MenuItem> InitialiseContextMenu()
        {
            return new List<MenuItem>
            {
                new MenuItem
                {
                    // Uses the DeleteCommand from the base class, so this entry goes through the
                    // same delete path as any other delete action.
                    Label = "Remove Crew",
                    Command = DeleteCommand,
                    Icon = new ResourceIcon("RemoveGeometry")
                },
            };
        }
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // The owner is told first, and CrewCount is raised because it is computed from Items
            // and has no setter to raise it.
            ExternalChanges?.Invoke();
            RaisePropertyChanged(() => CrewCount);
            base.OnCollectionChanged(e);
        }

        protected override void RaiseCommandChanges()
        {
            // Checks the backing field so that reading AcknowledgeCommand does not create a
            // command just to notify it; after Cleanup the field is null.
            if (_acknowledgeCommand != null)
            {
                AcknowledgeCommand.RaiseCanExecuteChanged();
            }
            RaiseExternalCommandChanges?.Invoke();
            RaisePropertyChanged(() => CrewCount);
            base.RaiseCommandChanges();
        }
        /// <summary>
        /// Crew sent back from the add-crew view are added as they arrive; a null or empty message
        /// changes nothing.
        /// </summary>
        private void CrewAdded(SpecialisedObservableCollection<JSACrewDetailViewModel> selectedCrew)
        {
            if (selectedCrew != null && selectedCrew.Any())
            {
                AddRange(selectedCrew);
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Opens the add-crew view again, this time seeded with the selection the message carried
        /// instead of the current items.
        /// </summary>
        private void NavigateToAlreadyAddedCrew(SpecialisedObservableCollection<OnboardCrewSearchResponseViewModel> selectedCrews)
        {
            JSANavigationParameter navigationParameter = new JSANavigationParameter
            {
                vesselId = _vesselId,
                ParentId = ID,
                sharedObject = selectedCrews
            };
            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateAddCrew(NavigationContext, navigationParameter);
        }

        private bool CanAcknowledge()
        {
            return SelectedItem != null;
        }
        /// <summary>
        /// Builds a request from the selected crew and opens the acknowledgement dialog; its answer
        /// comes back as a message handled by AcknowledgeCrewDetails.
        /// </summary>
        private void Acknowledge()
        {
            if (SelectedItem != null)
            {
                var crewDetail = GetAcknowledgeCrewDetailRequest();
                if (crewDetail != null)
                {
                    JSANavigationParameter navigationParameter = new JSANavigationParameter
                    {
                        SelectedCrew = crewDetail,
                        ParentId = ID,
                        vesselId = _vesselId
                    };
                    VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateToAcknowledgeCrewDetailsViewDialog(NavigationContext, navigationParameter);
                }
            }
        }

        private AcknowledgeCrewDetailRequest GetAcknowledgeCrewDetailRequest()
        {
            if (SelectedItem != null)
            {
                return new AcknowledgeCrewDetailRequest
                {
                    CrewId = SelectedItem.CrewId,
                    CrewIdTp = SelectedItem.CRW_ID_TP,
                    CrewFirstName = SelectedItem.FirstName,
                    CrewLastName = SelectedItem.LastName,
                    CrewRankId = SelectedItem.RankId,
                    CrewRank = SelectedItem.Rank
                };
            }
            return null;
        }
        /// <summary>
        /// The reply is applied only if the selected crew still matches by CrewId or by CRW_ID_TP;
        /// a blank id in the reply never counts as a match.
        /// </summary>
        private void AcknowledgeCrewDetails(AcknowledgeCrewDetailRequest crew)
        {
            if (crew != null && SelectedItem != null)
            {
                if ((!string.IsNullOrWhiteSpace(crew.CrewId) && SelectedItem.CrewId == crew.CrewId)
                    || (!string.IsNullOrWhiteSpace(crew.CrewIdTp) && SelectedItem.CRW_ID_TP == crew.CrewIdTp))

                {
                    SelectedItem.UpdateAcknowledgeDetails(crew);
                    RaiseCommandChanges();
                }
            }
        }
        /// <summary>
        /// True while any of the three answers is null, and also for a null crew. Example: meeting
        /// attended and precaution set but work instruction null gives true, so the crew can still
        /// be removed.
        /// </summary>
        private bool CheckAcknowledgeStatus(JSACrewDetailViewModel crew)
        {
            if (crew != null)
            {
                return !crew.HasMeetingAttended.HasValue || !crew.HasSatisfiedWithPrecaution.HasValue ||
                       !crew.HasWorkInstructionUnderstood.HasValue;
            }
            return true;
        }
        #endregion
        #region Cleanup
        /// <summary>
        /// Unregisters with the same message types, tokens and handlers used in the constructor,
        /// then drops the command and the callback so neither is used after cleanup.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<SpecialisedObservableCollection<JSACrewDetailViewModel>>(this, ID + "SelectedCrewMembers", CrewAdded);
            Messenger.Default.Unregister<SpecialisedObservableCollection<OnboardCrewSearchResponseViewModel>>(this, ID + "AlreadySelectedCrewMembers", NavigateToAlreadyAddedCrew);
            Messenger.Default.Unregister<AcknowledgeCrewDetailRequest>(this, ID, AcknowledgeCrewDetails);
            _acknowledgeCommand = null;
            RaiseExternalCommandChanges = null;
            base.Cleanup();
        }
        #endregion
    }
}
