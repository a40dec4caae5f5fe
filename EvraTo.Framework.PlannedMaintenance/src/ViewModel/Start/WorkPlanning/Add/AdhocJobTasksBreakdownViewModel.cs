/*
 * Drives the task breakdown step of an ad hoc work plan. It holds the editable task rows, the JSA
 * requirement links, validation and save preparation. The constructor stores the saved task lists
 * and a change callback. Refresh then takes the shared detail object, decides view mode from its
 * status and builds and refreshes the task collection. SetTaskBreakdownList appends tasks from a
 * mapped JSA and relies on Refresh having run, because it reads SharedObject, TaskBreakdownItems
 * and _vesselId. SetSave copies new or dirty rows into the shared entity, and ClearViewDirty and
 * Cleanup reset or release state afterwards.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Linq;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.Add
{
    public class AdhocJobTasksBreakdownViewModel : BaseViewModel
    {
        #region Action
        /// <summary>
        /// Callback supplied by the constructor and handed to the task collection each time Refresh
        /// builds it; Cleanup sets it to null.
        /// </summary>
        Action RaiseExternalChanges;
        /// <summary>
        /// Copied onto the task collection when Refresh creates it, so assigning it after Refresh
        /// does not reach the collection already built.
        /// </summary>
        public Action CheckBookmarkSectionIsValid;
        #endregion

        #region Private Variables
        /// <summary>
        /// Set from SharedObject.VesselId in Refresh and passed to every row created in
        /// SetTaskBreakdownList; it stays null until Refresh sees a non-null shared object.
        /// </summary>
        string _vesselId;
        List<WorkPlanningTaskBreakdownResponse> _savedTaskBreakdownList;
        /// <summary>
        /// Passed to the task collection only when the shared status is ChangeOfWork; otherwise the
        /// collection receives null.
        /// </summary>
        List<WorkPlanningTaskBreakdownResponse> _previousCOWTaskBreakdownList;
        private bool _isInViewMode;
        private WorkPlanningDetailResponseViewModel _sharedObject;
        private TaskBreakdownEditableCollectionViewModel _taskBreakdownItems;
        private SpecialisedObservableCollection<WorkPlanningRequirementLinkSummary> _requirementLinksToAdd;
        private SpecialisedObservableCollection<WorkPlanningRequirementLinkSummary> _requirementLinksToLink;
        private bool _isAddOrLinkJSAVisible;
        private bool _showTaskBreakdownNote;
        private bool _isLinkJsaEnable;
        private int _stepNumber;
        #endregion

        #region PublicProperties

        /// <summary>
        /// Read-only to callers: the constructor sets the first value, and Refresh may recompute it
        /// and raises the change itself because there is no setter to do so.
        /// </summary>
        public bool IsInViewMode
        {
            get
            {
                return _isInViewMode;
            }
        }

        public WorkPlanningDetailResponseViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }

        public TaskBreakdownEditableCollectionViewModel TaskBreakdownItems
        {
            get { return _taskBreakdownItems; }
            set { Set(() => TaskBreakdownItems, ref _taskBreakdownItems, value); }
        }

        public SpecialisedObservableCollection<WorkPlanningRequirementLinkSummary> RequirementLinksToAdd
        {
            get { return _requirementLinksToAdd; }
            set { Set(() => RequirementLinksToAdd, ref _requirementLinksToAdd, value); }
        }

        public SpecialisedObservableCollection<WorkPlanningRequirementLinkSummary> RequirementLinksToLink
        {
            get { return _requirementLinksToLink; }
            set { Set(() => RequirementLinksToLink, ref _requirementLinksToLink, value); }
        }

        public bool IsAddOrLinkJSAVisible
        {
            get { return _isAddOrLinkJSAVisible; }
            set { Set(() => IsAddOrLinkJSAVisible, ref _isAddOrLinkJSAVisible, value); }
        }

        public bool ShowTaskBreakdownNote
        {
            get { return _showTaskBreakdownNote; }
            set { Set(() => ShowTaskBreakdownNote, ref _showTaskBreakdownNote, value); }
        }

        public bool IsLinkJsaEnable
        {
            get { return _isLinkJsaEnable; }
            set { Set(() => IsLinkJsaEnable, ref _isLinkJsaEnable, value); }
        }

        public int StepNumber
        {
            get { return _stepNumber; }
            set { Set(() => StepNumber, ref _stepNumber, value); }
        }

        private RelayCommand _linkJSACommand;
        public RelayCommand LinkJSACommand
        {
            get
            {
                return _linkJSACommand
                    ?? (_linkJSACommand = new RelayCommand(LinkJSA)); ;
            }
        }

        private void LinkJSA()
        {
            // Only the first link that has an action is run.
            if (RequirementLinksToLink != null && RequirementLinksToLink.Any(x => x.CommandAction != null))
            {
                // Cannot be null here, since the Any check above already found a link with an
                // action; the action is invoked with a null argument.
                var item = RequirementLinksToLink.FirstOrDefault(x => x.CommandAction != null);
                item.CommandAction(null);
            }
        }
        #endregion


        #region Constructor
        /// <summary>
        /// The note is shown only when sourceTypeId equals the key of the StandAloneAdhoc source.
        /// The task collection is not built here but in Refresh.
        /// </summary>
        public AdhocJobTasksBreakdownViewModel(INavigationContext navigationContext, bool isInViewMode, Action raiseCommandChanges,
            List<WorkPlanningTaskBreakdownResponse> savedTaskBreakdownList, List<WorkPlanningTaskBreakdownResponse> previousCOWTaskBreakdownList = null, string sourceTypeId = null) : base(navigationContext)
        {
            _isInViewMode = isInViewMode;
            RaisePropertyChanged(() => IsInViewMode);
            _savedTaskBreakdownList = savedTaskBreakdownList;
            _previousCOWTaskBreakdownList = previousCOWTaskBreakdownList;
            RaiseExternalChanges = raiseCommandChanges;
            ShowTaskBreakdownNote = sourceTypeId == EnumsHelper.GetKeyValue(WorkPlanningSource.StandAloneAdhoc);
        }

        /// <summary>
        /// Parameterless constructor for the designer; it uses the design navigation context and
        /// does nothing in design mode.
        /// </summary>
        public AdhocJobTasksBreakdownViewModel() : base(NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Adds the "at least one task" message only when both SharedObject and its ErrorList
        /// exist, but fails on an empty or all-deleted list whenever SharedObject is set. The final
        /// result also requires base validation to pass.
        /// </summary>
        public override bool Validate()
        {
            bool isValid = true;

            if (SharedObject != null)
            {
                if (SharedObject.ErrorList != null)
                {
                    if (TaskBreakdownItems == null || !TaskBreakdownItems.Any(x => !x.IsDeleted))
                    {
                        SharedObject.ErrorList.Add("At least one task should be added in Task Breakdown.");
                        isValid = false;
                    }
                }
            }

            if (TaskBreakdownItems != null && TaskBreakdownItems.Any(x => !x.IsDeleted))
            {
                // Writing x.Validate() before && isValid makes every non-deleted row run its own
                // validation even after an earlier row failed, so each row can show its errors.
                TaskBreakdownItems.Where(x => !x.IsDeleted).ToList().ForEach(x => { isValid = x.Validate() && isValid; });
            }
            return base.Validate() && isValid;
        }

        /// <summary>
        /// Same checks as Validate but adds no message and calls each row's section check instead.
        /// With no SharedObject, an empty list fails only if base validation fails.
        /// </summary>
        public bool ValidateTaskBreakdownSection()
        {
            bool isValid = true;

            if (SharedObject != null)
            {
                if (TaskBreakdownItems == null || !TaskBreakdownItems.Any(x => !x.IsDeleted))
                {
                    isValid = false;
                }
            }

            if (TaskBreakdownItems != null && TaskBreakdownItems.Any(x => !x.IsDeleted))
            {
                TaskBreakdownItems.Where(x => !x.IsDeleted).ToList().ForEach(x => { isValid = x.ValidateTaskBreakdownSection() && isValid; });
            }
            return base.Validate() && isValid;
        }

        /// <summary>
        /// Replaces both collections with new ones holding only links whose RequiredLinkName
        /// contains "JSA", using case-sensitive matching. Both arguments and every name must be
        /// non-null, since Where and Contains are called on them.
        /// </summary>
        public void SetRequiredLinks(SpecialisedObservableCollection<WorkPlanningRequirementLinkSummary> requirementLinksToAdd
            , SpecialisedObservableCollection<WorkPlanningRequirementLinkSummary> requirementLinksToLink)
        {
            RequirementLinksToAdd = new SpecialisedObservableCollection<WorkPlanningRequirementLinkSummary>(NavigationContext);
            RequirementLinksToAdd.AddRange(requirementLinksToAdd.Where(x => x.RequiredLinkName.Contains("JSA")));

            RequirementLinksToLink = new SpecialisedObservableCollection<WorkPlanningRequirementLinkSummary>(NavigationContext);
            RequirementLinksToLink.AddRange(requirementLinksToLink.Where(x => x.RequiredLinkName.Contains("JSA")));

            // The null checks always pass because both collections were just created, so this is
            // true only when each filtered list has at least one link.
            IsAddOrLinkJSAVisible = (RequirementLinksToAdd != null && RequirementLinksToAdd.Count > 0 &&
                (RequirementLinksToLink != null && RequirementLinksToLink.Count > 0));

            // Enabled when there is something to link and none is mapped yet; for example, two JSA
            // links with one already mapped leave it disabled.
            IsLinkJsaEnable = RequirementLinksToLink != null && RequirementLinksToLink.Count > 0 &&
                !RequirementLinksToLink.Any(x => x.IsMapped);
        }

        /// <summary>
        /// Appends tasks from a mapped JSA only when the caller allows updates, or when the plan is
        /// NotStarted and has no rows yet. Null or empty input does nothing.
        /// </summary>
        public void SetTaskBreakdownList(List<JSATaskBreakdownDetail> taskBreakdownListFromMappedJSA, bool canUpdateTaskList)
        {
            if (taskBreakdownListFromMappedJSA != null && taskBreakdownListFromMappedJSA.Any())
            {               
                if (TaskBreakdownItems != null && (canUpdateTaskList || (SharedObject.StatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.NotStarted)
                    && TaskBreakdownItems.ItemsCount == 0)))
                {
                    // Numbering continues from the current row count: with 3 rows and 2 incoming
                    // tasks, they get sequence numbers 4 and 5. The incoming items' TaskSequenceNo
                    // is overwritten as well.
                    int stepNo = TaskBreakdownItems.ItemsCount;
                    foreach (var item in taskBreakdownListFromMappedJSA)
                    {
                        ++stepNo;
                        item.TaskSequenceNo = stepNo;

                        var taskBreakdownResponse = new WorkPlanningTaskBreakdownResponse()
                        {
                            SeqNo = item.TaskSequenceNo.GetValueOrDefault(),
                            StepDescription = item.StepDescription,
                            TaskDescription = item.TaskDescription,
                            CrewId = item.CrewId,
                            CrewIdTp = item.CrewIdTp,
                            RankId = item.RankId,
                            EstimatedCompletionDate = item.EstCompletionDateTime,
                            IsDeleted = item.IsDeleted,
                            ResponsiblePersonForename = item.CrewForeName,
                            ResponsiblePersonSurname = item.CrewLastName,
                            Rank = item.Rank
                        };
                        TaskBreakdownItems.Add(new WorkPlanningTaskBreakdownResponseViewModel(taskBreakdownResponse, NavigationContext, _vesselId));
                    }
                }
            }
        }

        /// <summary>
        /// Must run before SetTaskBreakdownList and SetSave can act, since it sets SharedObject,
        /// the vessel id and the task collection; a null parameter leaves the existing collection
        /// untouched.
        /// </summary>
        public void Refresh(WorkPlanningDetailResponseViewModel parameter)
        {
            SharedObject = parameter;
            if (SharedObject != null)
            {
                _vesselId = SharedObject.VesselId;

                // A model built in view mode stays there regardless of status; otherwise rows are
                // editable only for a blank, NotStarted or ChangeOfWork status.
                if (!IsInViewMode)
                {
                    if (string.IsNullOrWhiteSpace(SharedObject.StatusId) ||
                        SharedObject.StatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.NotStarted) ||
                        SharedObject.StatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.ChangeOfWork))
                    {
                        _isInViewMode = false;
                    }
                    else
                    {
                        _isInViewMode = true;
                    }
                    RaisePropertyChanged(() => IsInViewMode);
                }
                // Each call builds a new collection from the saved list, so rows added since the
                // last Refresh are not carried over unless they are in that list.
                TaskBreakdownItems = new TaskBreakdownEditableCollectionViewModel(NavigationContext, _vesselId
                    , SharedObject.PpwId, RaiseExternalChanges, _savedTaskBreakdownList
                    , SharedObject.StatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.ChangeOfWork) ? _previousCOWTaskBreakdownList : null)
                { CheckBookmarkSectionIsValid = this.CheckBookmarkSectionIsValid };
                TaskBreakdownItems.Refresh();
            }
        }

        /// <summary>
        /// Sends only rows with no WtbId or with unsaved changes. If no such row exists, the entity
        /// gets null rather than an empty list, so 5 rows with one edited send one row.
        /// </summary>
        public void SetSave()
        {
            if (SharedObject != null && SharedObject.Entity != null)
            {
                if (TaskBreakdownItems != null && TaskBreakdownItems.Any(x => string.IsNullOrWhiteSpace(x.WtbId) || x.IsDirty))
                {
                    SharedObject.Entity.TaskBreakdownList = TaskBreakdownItems.Where(x => string.IsNullOrWhiteSpace(x.WtbId) || x.IsDirty).Select(x => x.Entity).ToList();
                }
                else
                {
                    SharedObject.Entity.TaskBreakdownList = null;
                }
            }
        }

        /// <summary>
        /// Clears the dirty flag at three levels: this model, the collection itself and each row,
        /// so none still reports changes after a save.
        /// </summary>
        public void ClearViewDirty()
        {
            if (IsDirty)
            {
                ClearIsDirty();
            }

            if (_taskBreakdownItems != null)
            {
                _taskBreakdownItems.ClearIsDirty();
                if (_taskBreakdownItems.Any())
                {
                    _taskBreakdownItems.ToList().ForEach(x => x.ClearIsDirty());
                }
            }
        }
        #endregion

        #region Clean up
        /// <summary>
        /// The saved list is the same object passed to the constructor, so clearing it here also
        /// empties it for the caller that supplied it.
        /// </summary>
        public override void Cleanup()
        {
            RaiseExternalChanges = null;
            if (_taskBreakdownItems != null)
            {
                _taskBreakdownItems.Cleanup();
                _taskBreakdownItems = null;
            }

            if (_savedTaskBreakdownList != null)
            {
                _savedTaskBreakdownList.Clear();
                _savedTaskBreakdownList = null;
            }
            base.Cleanup();
        }

        #endregion

    }
}
