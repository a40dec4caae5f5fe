/*
 * A wizard step view model that edits the crew, the other attendees and the ordered task breakdown
 * of a job safety analysis job, working on a JSAJobDetailViewModel shared with the other steps as
 * SharedData. The constructor fills the collections from one source: the saved job when
 * SharedData.JobId is set, otherwise adhoc job tasks, library tasks, or adhoc tasks followed by
 * library tasks. Each task is wrapped in a JSATaskBreakdownEntityWrapper with a 1-based SeqNo and
 * linked both ways to the task before it. CanGoNext gates navigation on having tasks, crew and
 * valid attendees. GoNext writes crew, attendees and tasks back into SharedData through
 * SetSharedData, and SetDataForFinish later merges the tasks into
 * SharedData.Entity.TaskBreakdownList.
 */
namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.AddJob
{
    using GalaSoft.MvvmLight.Command;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Contracts.Custom.JobSafetyAnalysis;
    using EvraTo.Contracts.Custom.Vessel;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Marine;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups;
    using EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis;
    using EvraTo.Framework.Common.Module.Patterns.Wizard;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data;
    using Microsoft.Practices.ObjectBuilder2;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// Step view model for crew and task breakdown details; every read and write goes through the
    /// base SharedData object, so changes made here are seen by the other wizard steps that hold
    /// the same instance.
    /// </summary>
    public class StaffAndTaskDetailsWizardStepViewModel : WizardStepViewModel<JSAJobDetailViewModel>
    {
        /// <summary>
        /// Wizard view model for Job Task Breakdown Details
        /// </summary>

        #region PrivateAttributes
        private string _vesselId;
        /// <summary>
        /// Backing field for IsValid; it is set only by Valid(), which stores its result here.
        /// </summary>
        private bool _isValid = false;
        private bool _isRemoveCheck;
        private TaskBreakdownCollectionViewModel _taskBreakdownItems;
        private CrewListCollectionViewModel _crewItems;
        private JsaCrewCollectionViewModel _otherAttendees;
        private RelayCommand _saveNotesCommand;
        private RelayCommand _addCrewCommand;
        private RelayCommand _deleteCrewCommand;
        #endregion

        #region PublicProperties
        /// <summary>
        /// Holds the result of the last Valid() call; it is not updated by CanGoNext or GoNext.
        /// </summary>
        public bool IsValid
        {
            get
            {
                return _isValid;
            }
            set
            {
                Set(() => IsValid, ref _isValid, value);
            }
        }

        public bool IsRemoveCheck
        {
            get
            {
                return _isRemoveCheck;
            }
            set
            {
                Set(() => IsRemoveCheck, ref _isRemoveCheck, value);
            }
        }

        /// <summary>
        /// Task wrappers in SeqNo order as built at load time; SeqNo drives the previous and next
        /// links and the ordering used by SetSharedData.
        /// </summary>
        public TaskBreakdownCollectionViewModel TaskBreakdownItems
        {
            get
            {
                return _taskBreakdownItems;
            }
            set
            {
                Set(() => TaskBreakdownItems, ref _taskBreakdownItems, value);
            }
        }

        /// <summary>
        /// Crew entries that carry a CrewId or a CRW_ID_TP; crew list entries with neither go to
        /// OtherAttendees instead.
        /// </summary>
        public CrewListCollectionViewModel CrewItems
        {
            get
            {
                return _crewItems;
            }
            set
            {
                Set(() => CrewItems, ref _crewItems, value);
            }
        }
        /// <summary>
        /// Attendees that have neither CrewId nor CRW_ID_TP; in SetSharedData they replace every
        /// id-less entry in the entity crew list.
        /// </summary>
        public JsaCrewCollectionViewModel OtherAttendees
        {
            get
            {
                return _otherAttendees;
            }
            set
            {
                Set(() => OtherAttendees, ref _otherAttendees, value);
            }
        }

        /// <summary>
        /// Each command is created on first access and cached in its backing field, so later reads
        /// return the same instance.
        /// </summary>
        public RelayCommand SaveNotesCommand
        {
            get
            {
                return _saveNotesCommand ??
                       (_saveNotesCommand = new RelayCommand(SaveNotes));
            }
        }

        public RelayCommand AddCrewCommand
        {
            get
            {
                return _addCrewCommand ??
                       (_addCrewCommand = new RelayCommand(AddCrew));
            }
        }

        /// <summary>
        /// CanDeleteCrew enables the command only while CrewItems has entries; RaiseCommandChange
        /// re-queries it when the crew collection reports a change.
        /// </summary>
        public RelayCommand DeleteCrewCommand
        {
            get
            {
                return _deleteCrewCommand ??
                       (_deleteCrewCommand = new RelayCommand(DeleteCrew, CanDeleteCrew));
            }
        }
        #endregion

        #region Constructor/Destructor
        /// <summary>
        /// Initializes a new instance of the StaffAndTaskDetailsWizardStepViewModel class.
        /// </summary>
        /// <param name="navigationContext">Navigation context</param>
        public StaffAndTaskDetailsWizardStepViewModel(INavigationContext navigationContext, Action raiseCommandChanges, JSAJobDetailViewModel sharedData)
            : base(navigationContext, "Staff & Task Details", raiseCommandChanges, sharedData, 2)
        {
            // Both collections are created before any branch below fills them, so the loaders can
            // add to them directly; IsInEditMode is copied from the shared data once at
            // construction.
            TaskBreakdownItems = new TaskBreakdownCollectionViewModel(NavigationContext, sharedData.VesselId, null, raiseCommandChanges)
            {
                IsInEditMode = SharedData.IsInEditMode
            };
            // ExternalChanges lets the crew collection call back into this step so the delete
            // command's enabled state is refreshed.
            CrewItems = new CrewListCollectionViewModel(NavigationContext, sharedData.VesselId, null, raiseCommandChanges)
            {
                ExternalChanges = new Action(RaiseCommandChange)
            };
            OtherAttendees = new JsaCrewCollectionViewModel(NavigationContext);
            // A set JobId means a saved job is being reopened; otherwise the tasks come from the
            // adhoc or library details carried in SharedData.
            if (!string.IsNullOrWhiteSpace(SharedData.JobId))
            {
                if (SharedData != null && SharedData.Entity.CrewList != null && SharedData.Entity.CrewList.Any())
                {
                    // In edit mode, non-deleted crew with either id go to CrewItems, and every
                    // entry without both ids is passed to OtherAttendees; entries with an id that
                    // are flagged deleted are not shown.
                    if (SharedData.IsInEditMode)
                    {
                        foreach (var crew in SharedData.Entity.CrewList.Where(x => !x.IsDeleted && (!string.IsNullOrWhiteSpace(x.CrewId) || !string.IsNullOrWhiteSpace(x.CRW_ID_TP))))
                        {
                            if (!string.IsNullOrWhiteSpace(crew.CrewId) || !string.IsNullOrWhiteSpace(crew.CRW_ID_TP))
                            {
                                CrewItems.Add(new JSACrewDetailViewModel(crew, NavigationContext));
                            }
                        }
                        if (SharedData.Entity.CrewList.Any(crew => string.IsNullOrWhiteSpace(crew.CrewId) && string.IsNullOrWhiteSpace(crew.CRW_ID_TP)))
                        {
                            OtherAttendees.AddAttendees(SharedData.Entity.CrewList.Where(crew => string.IsNullOrWhiteSpace(crew.CrewId) && string.IsNullOrWhiteSpace(crew.CRW_ID_TP)).ToList());
                        }
                    }
                    else
                    {
                        // Outside edit mode the saved crew list is emptied, so the user must add
                        // crew again; CanGoNext will not allow moving on until CrewItems has an
                        // entry.
                        SharedData.Entity.CrewList.Clear();
                    }
                }

                if (SharedData != null && SharedData.Entity.TaskBreakdownList != null && SharedData.Entity.TaskBreakdownList.Any())
                {
                    // Tasks are renumbered from 1 in the sorted order; a null TaskSequenceNo sorts
                    // as 0 and ties fall back to EstCompletionDateTime, so sequence numbers 2,
                    // null and 1 give SeqNo 1 to the null one, 2 to the one with 1, and 3 to the
                    // one with 2.
                    var _seqNum = 0;
                    foreach (var task in SharedData.Entity.TaskBreakdownList.Where(z => !z.IsDeleted).OrderBy(x => x.TaskSequenceNo.GetValueOrDefault()).ThenBy(y => y.EstCompletionDateTime))
                    {
                        _seqNum += 1;
                        var taskEntityWrapper = new JSATaskBreakdownEntityWrapper(NavigationContext, sharedData.VesselId) { SeqNo = _seqNum };
                        // The crew lookup is preselected only in edit mode and only when both
                        // forename and surname are present, with a display name built as "Last,
                        // Fore".
                        if (!string.IsNullOrWhiteSpace(task.CrewForeName) && !string.IsNullOrWhiteSpace(task.CrewLastName) && SharedData.IsInEditMode)
                        {
                            taskEntityWrapper.CrewLookup.SelectedItem = new BaseScrollItem<OnboardCrewSearchResponseViewModel>(
                                new OnboardCrewSearchResponseViewModel(new OnboardCrewSearchResponse { FirstName = task.CrewForeName, LastName = task.CrewLastName, CrewId = task.CrewId, CrewTempId = task.CrewIdTp, RankShortCode = task.Rank, RankId = task.RankId }, NavigationContext, false)
                                {
                                    FullName = task.CrewLastName + ", " + task.CrewForeName
                                });
                        };
                        // JtdId, descriptions and the estimated completion time are copied in
                        // every mode, but the crew and rank fields below are copied only in edit
                        // mode and left null otherwise.
                        taskEntityWrapper.Entity.JtdId = task.JtdId;
                        taskEntityWrapper.Entity.StepDescription = task.StepDescription;
                        taskEntityWrapper.Entity.TaskDescription = task.TaskDescription;
                        taskEntityWrapper.Entity.EstCompletionDateTime = task.EstCompletionDateTime;
                        taskEntityWrapper.Entity.CrewId = SharedData.IsInEditMode ? task.CrewId : null;
                        taskEntityWrapper.Entity.CrewIdTp = SharedData.IsInEditMode ? task.CrewIdTp : null;
                        taskEntityWrapper.ResponsiblePerson = SharedData.IsInEditMode ? task.CrewLastName + ", " + task.CrewForeName : null;
                        taskEntityWrapper.Entity.CrewForeName = SharedData.IsInEditMode ? task.CrewForeName : null;
                        taskEntityWrapper.Entity.CrewLastName = SharedData.IsInEditMode ? task.CrewLastName : null;
                        // NewCrewId is set even outside edit mode, preferring CrewIdTp and falling
                        // back to CrewId; when both are blank it stays null.
                        taskEntityWrapper.NewCrewId = !string.IsNullOrWhiteSpace(task.CrewIdTp) ? task.CrewIdTp : (!string.IsNullOrWhiteSpace(task.CrewId) ? task.CrewId : null);
                        taskEntityWrapper.Entity.RankId = SharedData.IsInEditMode ? task.RankId : null;
                        taskEntityWrapper.Entity.Rank = SharedData.IsInEditMode ? task.Rank : null;
                        // The wrapper's date check event is routed to the collection before the
                        // wrapper is added, so later date changes are validated at collection
                        // level.
                        taskEntityWrapper.CheckEstimationDateInValid += TaskBreakdownItems.CheckEstimationDateInValidOrNot;
                        TaskBreakdownItems.Add(taskEntityWrapper);
                        if (null != TaskBreakdownItems && TaskBreakdownItems.Any())
                        {
                            // Despite its name, nextTask is the wrapper with SeqNo one lower,
                            // which is the task added in the previous iteration; for SeqNo 1
                            // nothing matches, so the first task gets no previous link.
                            var nextTask = TaskBreakdownItems.FirstOrDefault(x => x.SeqNo == _seqNum - 1);
                            if (null != nextTask)
                            {
                                taskEntityWrapper.SetPreviousTask(nextTask);
                                nextTask.SetNextTask(taskEntityWrapper);
                            }
                        }
                    };
                    // Validation is raised only after the loop, so each wrapper already has both
                    // its previous and next neighbours set when its estimation date check runs.
                    if (null != TaskBreakdownItems && TaskBreakdownItems.Any()) { TaskBreakdownItems.ToList().ForEach(x => x.RaiseEstimationDateValidationChange()); };
                }



            }
            else if (SharedData != null && SharedData.JsaLibraryJobDetails != null && SharedData.AdhocJobDetails != null)
            {
                SetSharedDataFromAdhocJobAndLibrary();
            }
            else if (SharedData != null && SharedData.JsaLibraryJobDetails != null)
            {
                SetSharedDataFromLibrary();
            }
            else if (SharedData != null && SharedData.AdhocJobDetails != null)
            {
                SetSharedDataFromAdhocJob();
            }



        }


        /// <summary>
        /// Initializes a new instance of the StaffAndTaskDetailsWizardStepViewModel class that
        /// is used in design time.
        /// </summary>
#pragma warning disable CRRSP06 // A misspelled word has been found in your code.
        public StaffAndTaskDetailsWizardStepViewModel()
#pragma warning restore CRRSP06 // A misspelled word has been found in your code.
        {
            // The parameterless constructor exists for the designer; outside design mode it leaves
            // every collection null, and in design mode OtherAttendees stays null.
            if (IsInDesignMode)
            {
                TaskBreakdownItems = new TaskBreakdownCollectionViewModel(NavigationContext, "", "", null);
                CrewItems = new CrewListCollectionViewModel();
            }
        }



        #endregion

        #region PublicMethods
        /// <summary>
        /// Going back is always allowed, with no validation and without writing anything to
        /// SharedData.
        /// </summary>
        public override bool CanGoBack()
        {
            return true;
        }

        /// <summary>
        /// Requires at least one task and at least one crew entry; when those exist, each attendee
        /// must also pass its own Validate, and the loop stops at the first failure, so one bad
        /// attendee makes the result false. An empty OtherAttendees does not block.
        /// </summary>
        public override bool CanGoNext()
        {
            var isValid = false;
            // Copies the wizard's start and end dates onto the task collection before checking, so
            // the collection works with the current dates.
            setTaskDetails();
            if ( TaskBreakdownItems != null && CrewItems !=null)
            {
                isValid = TaskBreakdownItems.Any() && CrewItems.Any();
            }

            if (isValid && OtherAttendees != null && OtherAttendees.Any())
            {
                foreach (var attendee in OtherAttendees)
                {
                    isValid = attendee.Validate();
                    if (!isValid)
                    {
                        break;
                    }
                }
            }

            return isValid;

        }

        /// <summary>
        /// Before DeleteCrewCommand has been read the field is null and there is no command to
        /// notify, so the call does nothing.
        /// </summary>
        private void RaiseCommandChange()
        {
            if (_deleteCrewCommand != null)
            {
                _deleteCrewCommand.RaiseCanExecuteChanged();
            };
        }

        /// <summary>
        /// SharedData is written only when Validate passes, so a failed step leaves the shared job
        /// unchanged and the wizard stays on this step.
        /// </summary>
        public override void GoNext()
        {
            if (Validate())
            {
                SetSharedData();
                base.GoNext();
            }
        }

        /// <summary>
        /// Reapplies each task's current lookup selection through SelectedCrew, passing null when a
        /// wrapper has no lookup, so every wrapper's crew fields follow what the lookup shows.
        /// </summary>
        public void CheckCrewLookupNull()
        {
            if (TaskBreakdownItems != null && TaskBreakdownItems.Any())
            {
                TaskBreakdownItems.ToList().ForEach(x => { x.SelectedCrew(x.CrewLookup != null ? x.CrewLookup.SelectedItem : null); });
            }
        }

        /// <summary>
        /// Clears the dirty flag on every task and crew item before clearing the step's own flag
        /// through the base.
        /// </summary>
        public override void ClearStepIsDirty()
        {
            if (this.TaskBreakdownItems != null)
            {
                this.TaskBreakdownItems.ToList().ForEach(x => x.ClearIsDirty());
            }
            if (this.CrewItems != null)
            {
                this.CrewItems.ToList().ForEach(x => x.ClearIsDirty());
            }
            base.ClearStepIsDirty();
        }

        /// <summary>
        /// Enabled only while at least one crew entry exists; the selection itself is checked
        /// later, inside DeleteCrew.
        /// </summary>
        private bool CanDeleteCrew()
        {
            return (this.CrewItems != null && this.CrewItems.Any());
        }

        /// <summary>
        /// The work runs in the confirm callback, and only when the nullable answer is true; a null
        /// or false answer leaves the crew unchanged.
        /// </summary>
        private void DeleteCrew()
        {
            this.VMService.DialogService.Confirm("Are you sure to remove the selected crew ?", (obj) =>
            {
                if (obj.HasValue && obj.Value)
                {
                    if (CrewItems != null && CrewItems.SelectedItems != null && CrewItems.SelectedItems.Any())
                    {
                        // The selection is copied into a separate collection first, so RemoveRange
                        // works on a fixed snapshot rather than on CrewItems.SelectedItems.
                        var selectedItems = new SpecialisedObservableCollection<JSACrewDetailViewModel>();
                        selectedItems.AddRange(CrewItems.SelectedItems);
                        if (selectedItems != null && selectedItems.Any())
                        {
                            if (SharedData.IsInEditMode)
                            {
                                // In edit mode a job must keep at least one crew member: with 3
                                // crew and all 3 selected, only a warning is shown, while with 2
                                // of 3 selected both are removed.
                                if (CrewItems.Count() == selectedItems.Count())
                                {
                                    this.VMService.DialogService.AlertOnUI(MessageType.Warning, "There should be at least one crew assigned for the job");
                                }
                                else
                                {
                                    CrewItems.RemoveRange(selectedItems);
                                    this.VMService.DialogService.AlertOnUI(MessageType.Information, "Crew deleted successfully.");
                                }
                            }
                            else
                            {
                                CrewItems.RemoveRange(selectedItems);
                                this.VMService.DialogService.AlertOnUI(MessageType.Information, "Crew deleted successfully.");
                            }

                        }
                        // The step is marked dirty whenever there was a selection, including when
                        // the warning path removed nothing.
                        AddIsDirty();
                    }
                    // Raises the command refresh once the user has confirmed, whether or not
                    // anything was removed.
                    this.RaiseCommandChanges();
                }
            });
        }

        /// <summary>
        /// Navigates to the add-crew screen with the vessel, CrewItems.ID as the parent id and the
        /// current crew collection as the shared object, or null for that object when the
        /// collection is empty.
        /// </summary>
        private void AddCrew()
        {
            if (CrewItems != null && SharedData != null)
            {
                var message = new JSANavigationParameter
                {
                    vesselId = SharedData.VesselId,
                    ParentId = CrewItems.ID,
                    sharedObject = CrewItems.Any() ? (object)CrewItems : null
                };
                this.VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateAddCrew(this.NavigationContext, message);
            }

        }

        /// <summary>
        /// Pushes the job's start and end dates onto the task collection only when it has tasks;
        /// with no tasks the collection's dates are left as they were.
        /// </summary>
        private void setTaskDetails()
        {
            if (TaskBreakdownItems != null && TaskBreakdownItems.Any())
            {
                TaskBreakdownItems.EstimatedEndDate = SharedData.EndDateTime;
                TaskBreakdownItems.ProposedStartDate = SharedData.StartDateTime;
            }
        }

        private void SaveNotes()
        {

        }

        /// <summary>
        /// Every task must have an estimated completion within the job's start and end, with both
        /// ends inclusive: for a start of 08:00 and an end of 17:00, a task at 17:00 passes and a
        /// task at 17:01 fails. A task without a date fails. When either job date is missing, tasks
        /// are not checked and the result stays true, and an empty task list also gives true.
        /// </summary>
        public bool Valid()
        {
            IsValid = true;
            if (TaskBreakdownItems != null && TaskBreakdownItems.Any())
            {
                foreach (var task in TaskBreakdownItems)
                {
                    if (SharedData != null && SharedData.EndDateTime.HasValue && SharedData.StartDateTime.HasValue)
                    {
                        IsValid &= (task.EstCompletionDateTime.HasValue
                               && DateTime.Compare(task.EstCompletionDateTime.Value, SharedData.EndDateTime.Value) <= 0
                               && DateTime.Compare(task.EstCompletionDateTime.Value, SharedData.StartDateTime.Value) >= 0);
                    }
                }
            }
            return IsValid;
        }

        /// <summary>
        /// Merges CrewItems into the entity crew list, replaces id-less entries with
        /// OtherAttendees, then rebuilds SharedData.CrewList and SharedData.TaskBreakdownList;
        /// SharedData.CrewList is replaced with an empty collection even when there is no crew.
        /// </summary>
        private void SetSharedData()
        {
            if (SharedData.Entity.CrewList == null)
            {
                SharedData.Entity.CrewList = new List<JSACrewDetail>();
            }
            SharedData.CrewList = new SpecialisedObservableCollection<JSACrewDetailViewModel>(NavigationContext);
            if (CrewItems != null && CrewItems.Any())
            {
                foreach (var crew in CrewItems)
                {
                    // HasCrew matches on CrewId when the item has one and on CRW_ID_TP otherwise;
                    // an item with no non-deleted match is appended, and a matched entry has its
                    // fields overwritten in place.
                    if (!SharedData.Entity.CrewList.Where(x => HasCrew(x, crew.Entity) && !x.IsDeleted).Any())
                    {
                        SharedData.Entity.CrewList.Add(crew.Entity);
                    }
                    else
                    {
                        var savedcrewItem = SharedData.Entity.CrewList.Where(x => HasCrew(x, crew.Entity) && !x.IsDeleted).FirstOrDefault();
                        if (savedcrewItem != null)
                        {
                            savedcrewItem.Rank = crew.Rank;
                            savedcrewItem.RankShortCode = crew.RankShortCode;
                            savedcrewItem.RankId = crew.RankId;
                            savedcrewItem.RankSequenceNumber = crew.RankSequenceNumber;
                            savedcrewItem.IsDeleted = crew.IsDeleted;
                            savedcrewItem.Department = crew.Department;
                            savedcrewItem.DepartmentShortCode = crew.DepartmentShortCode;
                            savedcrewItem.DeptId = crew.DeptId;
                            savedcrewItem.FirstName = crew.FirstName;
                            savedcrewItem.LastName = crew.LastName;
                            savedcrewItem.JoinDate = crew.JoinDate;
                            savedcrewItem.Notes = crew.Notes;
                            savedcrewItem.Status = crew.Status;
                        }
                    }
                }
                // Saved entries with an id that no longer match a non-deleted crew item are
                // flagged IsDeleted rather than removed, so they stay in the entity list.
                if (SharedData.Entity.CrewList.Any())
                {
                    foreach (var crew in SharedData.Entity.CrewList.Where(x => !string.IsNullOrWhiteSpace(x.CrewId) || !string.IsNullOrWhiteSpace(x.CRW_ID_TP)).ToList())
                    {
                        if (!CrewItems.Any(x => HasCrew(crew, x.Entity) && !x.IsDeleted))
                        {
                            crew.IsDeleted = true;
                        }
                    }
                }
            }
            // Every id-less entry is removed first: count is taken once, and each pass removes the
            // first remaining one, so a count of 2 gives two removals.
            if (SharedData != null && SharedData.Entity != null && SharedData.Entity.CrewList != null && OtherAttendees != null && OtherAttendees.Any())
            {
                var count = SharedData.Entity.CrewList.Count(x => string.IsNullOrWhiteSpace(x.CrewId) && string.IsNullOrWhiteSpace(x.CRW_ID_TP));
                for (var i = 0; i < count; i++)
                {
                    if (SharedData.Entity.CrewList.Any(x => string.IsNullOrWhiteSpace(x.CrewId) && string.IsNullOrWhiteSpace(x.CRW_ID_TP)))
                    {
                        SharedData.Entity.CrewList.Remove(SharedData.Entity.CrewList.Where(x => string.IsNullOrWhiteSpace(x.CrewId) && string.IsNullOrWhiteSpace(x.CRW_ID_TP)).FirstOrDefault());
                    }
                }

                foreach (var attendee in OtherAttendees)
                {
                    // An attendee is added back when it has a JclId, even if it is flagged
                    // deleted, or when it is not deleted; only deleted attendees without a JclId
                    // are dropped.
                    if (!string.IsNullOrWhiteSpace(attendee.JclId) || !attendee.IsDeleted)
                    {
                        SharedData.Entity.CrewList.Add(attendee.Entity);
                    }
                }

            }

            // The view-model crew list gets every non-deleted entity entry, so it holds the crew
            // and the kept attendees together.
            if (SharedData != null && SharedData.Entity != null && SharedData.Entity.CrewList != null && SharedData.Entity.CrewList.Any())
            {
                foreach (var crew in SharedData.Entity.CrewList.Where(x => !x.IsDeleted))
                {
                    SharedData.CrewList.Add(new JSACrewDetailViewModel(crew, NavigationContext));
                }
            }
            // Tasks are written in SeqNo order and renumbered 1..n in both SeqNo and
            // TaskSequenceNo; when there are no tasks, SharedData.TaskBreakdownList is not
            // replaced.
            if (TaskBreakdownItems != null && TaskBreakdownItems.Any())
            {
                SharedData.TaskBreakdownList = new SpecialisedObservableCollection<JSATaskBreakdownDetailViewModel>(NavigationContext);
                var i = 1;
                foreach (var task in TaskBreakdownItems.OrderBy(y => y.SeqNo))
                {
                    SharedData.TaskBreakdownList.Add(new JSATaskBreakdownDetailViewModel(task.Entity, NavigationContext)
                    {
                        SeqNo = i,
                        TaskSequenceNo = i,
                        ResponsiblePerson = task.CrewLastName + ", " + task.CrewForeName
                    });
                    i += 1;
                }
            }
        }


        /// <summary>
        /// In edit mode, merges the task wrappers into the entity task list by JtdId; otherwise it
        /// replaces the list with the wrappers' entities in collection order.
        /// </summary>
        public void SetDataForFinish()
        {
            if (SharedData != null && SharedData.IsInEditMode)
            {
                if (SharedData.Entity.TaskBreakdownList == null)
                {
                    SharedData.Entity.TaskBreakdownList = new List<JSATaskBreakdownDetail>();
                }
                if (SharedData.Entity.TaskBreakdownList.Any())
                {
                    // Saved tasks whose JtdId matches no wrapper are flagged IsDeleted, which
                    // keeps them in the list.
                    foreach (var task in SharedData.Entity.TaskBreakdownList)
                    {
                        if (!TaskBreakdownItems.Any(x => x.JtdId == task.JtdId))
                        {
                            task.IsDeleted = true;
                        }
                    }
                }
                foreach (var task in TaskBreakdownItems)
                {
                    // A wrapper without a JtdId has not been saved before, so its entity is
                    // appended as a new task.
                    if (string.IsNullOrWhiteSpace(task.JtdId))
                    {
                        SharedData.Entity.TaskBreakdownList.Add(task.Entity);
                    }
                    else if (SharedData.Entity.TaskBreakdownList.Any(x => x.JtdId == task.JtdId && !x.IsDeleted))
                    {
                        // Each line below looks up the same first non-deleted task with this JtdId
                        // and copies one field onto it from the wrapper.
                        SharedData.Entity.TaskBreakdownList.Where(x => x.JtdId == task.JtdId && !x.IsDeleted).FirstOrDefault().StepDescription = task.StepDescription;
                        SharedData.Entity.TaskBreakdownList.Where(x => x.JtdId == task.JtdId && !x.IsDeleted).FirstOrDefault().TaskDescription = task.TaskDescription;
                        SharedData.Entity.TaskBreakdownList.Where(x => x.JtdId == task.JtdId && !x.IsDeleted).FirstOrDefault().EstCompletionDateTime = task.EstCompletionDateTime;
                        SharedData.Entity.TaskBreakdownList.Where(x => x.JtdId == task.JtdId && !x.IsDeleted).FirstOrDefault().CrewId = task.CrewId;
                        SharedData.Entity.TaskBreakdownList.Where(x => x.JtdId == task.JtdId && !x.IsDeleted).FirstOrDefault().CrewIdTp = task.CrewIdTp;
                        SharedData.Entity.TaskBreakdownList.Where(x => x.JtdId == task.JtdId && !x.IsDeleted).FirstOrDefault().CrewForeName = task.CrewForeName;
                        SharedData.Entity.TaskBreakdownList.Where(x => x.JtdId == task.JtdId && !x.IsDeleted).FirstOrDefault().CrewLastName = task.CrewLastName;
                        SharedData.Entity.TaskBreakdownList.Where(x => x.JtdId == task.JtdId && !x.IsDeleted).FirstOrDefault().RankId = task.RankId;
                        SharedData.Entity.TaskBreakdownList.Where(x => x.JtdId == task.JtdId && !x.IsDeleted).FirstOrDefault().Rank = task.Rank;
                        SharedData.Entity.TaskBreakdownList.Where(x => x.JtdId == task.JtdId && !x.IsDeleted).FirstOrDefault().TaskSequenceNo = task.TaskSequenceNo;
                    }
                }
            }
            else
            {
                SharedData.Entity.TaskBreakdownList = new List<JSATaskBreakdownDetail>();
                foreach (var task in TaskBreakdownItems)
                {
                    SharedData.Entity.TaskBreakdownList.Add(task.Entity);
                }
            }
        }
        #endregion

        #region PrivateMethods

        /// <summary>
        /// The match is chosen by the second argument: if it has a CrewId only CrewIds are
        /// compared, otherwise its CRW_ID_TP is compared, and with neither id, or with either
        /// argument null, the result is false.
        /// </summary>
        private bool HasCrew(JSACrewDetail savedCrew, JSACrewDetail sourceCrew)
        {
            if (savedCrew != null && sourceCrew != null)
            {
                return !string.IsNullOrWhiteSpace(sourceCrew.CrewId) ? savedCrew.CrewId == sourceCrew.CrewId : (!string.IsNullOrWhiteSpace(sourceCrew.CRW_ID_TP) ? savedCrew.CRW_ID_TP == sourceCrew.CRW_ID_TP : false);
            }
            return false;
        }

        /// <summary>
        /// Library tasks contribute only the step and task descriptions, in SequenceNo order, with
        /// no crew, rank or completion date.
        /// </summary>
        private void SetSharedDataFromLibrary()
        {
            if (SharedData.JsaLibraryJobDetails != null && SharedData.JsaLibraryJobDetails.Entity != null && SharedData.JsaLibraryJobDetails.Entity.TaskBreakdownList != null && SharedData.JsaLibraryJobDetails.Entity.TaskBreakdownList.Any())
            {
                var _seqNum = 0;
                foreach (var task in SharedData.JsaLibraryJobDetails.Entity.TaskBreakdownList.OrderBy(x => x.SequenceNo))
                {
                    _seqNum += 1;
                    var taskEntityWrapper = new JSATaskBreakdownEntityWrapper(NavigationContext, SharedData.VesselId) { SeqNo = _seqNum };
                    taskEntityWrapper.Entity.StepDescription = task.Step;
                    taskEntityWrapper.Entity.TaskDescription = task.TaskDescription;
                    taskEntityWrapper.CheckEstimationDateInValid += TaskBreakdownItems.CheckEstimationDateInValidOrNot;
                    TaskBreakdownItems.Add(taskEntityWrapper);
                    if (null != TaskBreakdownItems && TaskBreakdownItems.Any())
                    {
                        var nextTask = TaskBreakdownItems.FirstOrDefault(x => x.SeqNo == _seqNum - 1);
                        if (null != nextTask)
                        {
                            taskEntityWrapper.SetPreviousTask(nextTask);
                            nextTask.SetNextTask(taskEntityWrapper);
                        }
                    }
                };
                if (null != TaskBreakdownItems && TaskBreakdownItems.Any()) { TaskBreakdownItems.ToList().ForEach(x => x.RaiseEstimationDateValidationChange()); };
            }
        }

        /// <summary>
        /// Adhoc tasks are loaded first and library tasks are appended after them, with numbering
        /// continuing: 2 adhoc and 3 library tasks give SeqNo 1 to 5, and the first library task is
        /// linked to the last adhoc task.
        /// </summary>
        private void SetSharedDataFromAdhocJob()
        {
            var _seqNum = 0;

            if (SharedData.AdhocJobDetails.TaskBreakdownList != null && SharedData.AdhocJobDetails.TaskBreakdownList.Any())
            {
                foreach (var task in SharedData.AdhocJobDetails.TaskBreakdownList.OrderBy(x => x.SeqNo))
                {
                    _seqNum += 1;
                    var taskEntityWrapper = new JSATaskBreakdownEntityWrapper(NavigationContext, SharedData.VesselId) { SeqNo = _seqNum };
                    // The crew lookup is preselected only when both the forename and the surname
                    // are present; the crew fields below are copied either way.
                    if (!string.IsNullOrWhiteSpace(task.ResponsiblePersonForename) && !string.IsNullOrWhiteSpace(task.ResponsiblePersonSurname))
                    {
                        taskEntityWrapper.CrewLookup.SelectedItem = new BaseScrollItem<OnboardCrewSearchResponseViewModel>(
                            new OnboardCrewSearchResponseViewModel(new OnboardCrewSearchResponse { FirstName = task.ResponsiblePersonForename, LastName = task.ResponsiblePersonSurname, CrewId = task.CrewId, CrewTempId = task.CrewIdTp, RankShortCode = task.Rank, RankId = task.RankId }, NavigationContext, false)
                            {
                                FullName = task.ResponsiblePersonSurname + ", " + task.ResponsiblePersonForename
                            });
                    };
                    taskEntityWrapper.Entity.StepDescription = task.StepDescription;
                    taskEntityWrapper.Entity.TaskDescription = task.TaskDescription;
                    taskEntityWrapper.Entity.CrewId = task.CrewId;
                    taskEntityWrapper.Entity.CrewIdTp = task.CrewIdTp;
                    // ResponsiblePerson is built as "Surname, Forename" with no check for blank
                    // names.
                    taskEntityWrapper.ResponsiblePerson = task.ResponsiblePersonSurname + ", " + task.ResponsiblePersonForename;
                    taskEntityWrapper.Entity.CrewForeName = task.ResponsiblePersonForename;
                    taskEntityWrapper.Entity.CrewLastName = task.ResponsiblePersonSurname;
                    taskEntityWrapper.NewCrewId = !string.IsNullOrWhiteSpace(task.CrewIdTp) ? task.CrewIdTp : (!string.IsNullOrWhiteSpace(task.CrewId) ? task.CrewId : null);
                    taskEntityWrapper.Entity.RankId = task.RankId;
                    taskEntityWrapper.Entity.Rank = task.Rank;

                    taskEntityWrapper.CheckEstimationDateInValid += TaskBreakdownItems.CheckEstimationDateInValidOrNot;
                    TaskBreakdownItems.Add(taskEntityWrapper);
                    if (null != TaskBreakdownItems && TaskBreakdownItems.Any())
                    {
                        var nextTask = TaskBreakdownItems.FirstOrDefault(x => x.SeqNo == _seqNum - 1);
                        if (null != nextTask)
                        {
                            taskEntityWrapper.SetPreviousTask(nextTask);
                            nextTask.SetNextTask(taskEntityWrapper);
                        }
                    }
                };
            }

            if (SharedData.JsaLibraryJobDetails != null && SharedData.JsaLibraryJobDetails.Entity != null && SharedData.JsaLibraryJobDetails.Entity.TaskBreakdownList != null && SharedData.JsaLibraryJobDetails.Entity.TaskBreakdownList.Any())
            {
                foreach (var task in SharedData.JsaLibraryJobDetails.Entity.TaskBreakdownList.OrderBy(x => x.SequenceNo))
                {
                    _seqNum += 1;
                    var taskEntityWrapper = new JSATaskBreakdownEntityWrapper(NavigationContext, SharedData.VesselId) { SeqNo = _seqNum };
                    taskEntityWrapper.Entity.StepDescription = task.Step;
                    taskEntityWrapper.Entity.TaskDescription = task.TaskDescription;
                    taskEntityWrapper.CheckEstimationDateInValid += TaskBreakdownItems.CheckEstimationDateInValidOrNot;
                    TaskBreakdownItems.Add(taskEntityWrapper);
                    if (null != TaskBreakdownItems && TaskBreakdownItems.Any())
                    {
                        var nextTask = TaskBreakdownItems.FirstOrDefault(x => x.SeqNo == _seqNum - 1);
                        if (null != nextTask)
                        {
                            taskEntityWrapper.SetPreviousTask(nextTask);
                            nextTask.SetNextTask(taskEntityWrapper);
                        }
                    }
                };
            }
            // Validation is raised once, after the tasks from both sources have been linked.
            if (null != TaskBreakdownItems && TaskBreakdownItems.Any()) { TaskBreakdownItems.ToList().ForEach(x => x.RaiseEstimationDateValidationChange()); };
        }

        /// <summary>
        /// Any existing tasks are cleared first, so the combined adhoc and library load starts from
        /// an empty collection.
        /// </summary>
        private void SetSharedDataFromAdhocJobAndLibrary()
        {
            if (TaskBreakdownItems != null && TaskBreakdownItems.Any())
            {
                TaskBreakdownItems.Clear();
            }
            SetSharedDataFromAdhocJob();
        }
        #endregion

        /// <summary>
        /// Each child collection is cleaned up and released before the base cleanup; OtherAttendees
        /// is cleared through its field, so no change notification is raised for it, unlike the two
        /// properties set through Set.
        /// </summary>
        public override void Cleanup()
        {
            if (this.TaskBreakdownItems != null)
            {
                this.TaskBreakdownItems.Cleanup();
                this.TaskBreakdownItems = null;
            }
            if (this.CrewItems != null)
            {
                this.CrewItems.Cleanup();
                this.CrewItems = null;
            }
            if (this._otherAttendees != null)
            {
                this._otherAttendees.Cleanup();
                this._otherAttendees = null;
            }
            base.Cleanup();
        }
    }
}
