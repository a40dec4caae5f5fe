/*
 * Backs a task-details tab that lists the crew and the task breakdown of a work order whose work
 * is being reported as done. The constructor stores the vessel id and the shared work-order
 * object, then builds both lists from that object's entity. Crew added through the selection
 * dialog comes back as a collection sent under the "SelectedCrewMembers" messenger token. Every
 * edit goes through MakeTabDirty, which marks the tab dirty and calls the owner's ExternalChanges
 * callback. Crew that was already saved is flagged as deleted rather than removed, and CrewCount
 * counts only rows that are not flagged.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.HotelDefectManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.HotelDefectManager.ViewModel.Data;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.EditReportWorkDone
{
    public class EditReportWorkDoneTaskDetailsTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// Owner callback run after every edit through MakeTabDirty; it may be left null and is
        /// cleared in Cleanup.
        /// </summary>
        public Action ExternalChanges;
        string _vesselId;

        #region Properties

        bool _isInViewMode;
        public bool IsInViewMode
        {
            get { return _isInViewMode; }
            set { Set(() => IsInViewMode, ref _isInViewMode, value); }
        }

        SpecialisedObservableCollection<HotelDefectWorkOrderCrewListViewModel> _crewList;
        public SpecialisedObservableCollection<HotelDefectWorkOrderCrewListViewModel> CrewList
        {
            get { return _crewList; }
            set { Set(() => CrewList, ref _crewList, value); }
        }

        HotelDefectReportWorkOrderViewModel _sharedObject;
        public HotelDefectReportWorkOrderViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }

        /// <summary>
        /// Counts only crew rows not flagged IsDeleted. UpdateCrewCount sets it after loading,
        /// adding and deleting, not on every collection change.
        /// </summary>
        int _crewCount;
        public int CrewCount
        {
            get { return _crewCount; }
            set { Set(() => CrewCount, ref _crewCount, value); }
        }

        TaskBreakdownEditableCollectionViewModel _taskBreakdownItems;
        public TaskBreakdownEditableCollectionViewModel TaskBreakdownItems
        {
            get { return _taskBreakdownItems; }
            set { Set(() => TaskBreakdownItems, ref _taskBreakdownItems, value); }
        }

        #endregion

        #region Commands

        RelayCommand _addCrewCommand;
        public RelayCommand AddCrewCommand
        {
            get { return _addCrewCommand ?? (_addCrewCommand = new RelayCommand(OpenCrewDialog)); }
        }

        RelayCommand _deleteCrewCommand;
        public RelayCommand DeleteCrewCommand
        {
            // The command is enabled only while CanDeleteCrew sees at least one selected row.
            // RaiseDeleteCommandChanges asks it to check again whenever the selection changes.
            get { return _deleteCrewCommand ?? (_deleteCrewCommand = new RelayCommand(DeleteCrew, CanDeleteCrew)); }
        }

        #endregion

        public EditReportWorkDoneTaskDetailsTabViewModel() { }

        public EditReportWorkDoneTaskDetailsTabViewModel(INavigationContext navigationContext, string vesselId, HotelDefectReportWorkOrderViewModel sharedObject, bool isInViewMode)
            : base(navigationContext, "TASK DETAILS", closeable: true, isSaveVisible: false)
        {
            // Paired with the Unregister in Cleanup, which uses the same message type and token.
            // Each collection sent under this token is appended to CrewList.
            Messenger.Default.Register<SpecialisedObservableCollection<HotelDefectWorkOrderCrewList>>(this, "SelectedCrewMembers", AddSelectedCrew);

            _vesselId = vesselId;
            SharedObject = sharedObject;
            IsInViewMode = isInViewMode;
            // Runs last because it reads _vesselId and SharedObject, which must already be set.
            OnInitialised();
        }

        private void OnInitialised()
        {
            CrewList = new SpecialisedObservableCollection<HotelDefectWorkOrderCrewListViewModel>(NavigationContext);
            CrewList.OnSelectedItemsChanged = RaiseDeleteCommandChanges;

            // Edits inside the task breakdown mark this tab dirty as well.
            TaskBreakdownItems = new TaskBreakdownEditableCollectionViewModel(NavigationContext, _vesselId) { ExternalCommandChanges = MakeTabDirty };

            if (_sharedObject != null && _sharedObject.Entity != null)
            {
                // Existing crew gets the same wrapper settings as newly added crew. Loading does
                // not call MakeTabDirty, so a freshly opened tab starts clean.
                if (_sharedObject.Entity.CrewList != null && _sharedObject.Entity.CrewList.Any())
                    CrewList.AddRange(_sharedObject.Entity.CrewList.Select(crew => new HotelDefectWorkOrderCrewListViewModel(crew, NavigationContext)
                        {
                            IsReportWorkDone = true,
                            ExternalChanges = MakeTabDirty,
                        }));

                if (_sharedObject.Entity.TaskList != null && _sharedObject.Entity.TaskList.Any())
                    _sharedObject.Entity.TaskList.ForEach(task => TaskBreakdownItems.Add(new HotelDefectWorkOrderTaskBreakdownViewModel(task, NavigationContext)
                    {
                        ExternalChanges = MakeTabDirty,
                        VesselId = _vesselId
                    }));
            }

            // Runs even when there is no shared entity, which leaves CrewCount at 0 and the task
            // count and sequence numbers reflecting an empty breakdown.
            UpdateCrewCount();
            TaskBreakdownItems.UpdateTaskCount();
            TaskBreakdownItems.SetSequenceNumber();
        }

        void AddSelectedCrew(SpecialisedObservableCollection<HotelDefectWorkOrderCrewList> selectedCrewList)
        {
            // A null or empty selection neither adds rows nor dirties the tab, but the count is
            // still recalculated.
            if (selectedCrewList != null && selectedCrewList.Any())
            {
                selectedCrewList.ToList().ForEach(crew => CrewList.Add(new HotelDefectWorkOrderCrewListViewModel(crew, NavigationContext)
                {
                    IsReportWorkDone = true,
                    ExternalChanges = MakeTabDirty,
                }));

                MakeTabDirty();
            }

            UpdateCrewCount();
        }

        void RaiseDeleteCommandChanges()
        {
            // Checks the field rather than the property, so the getter does not build the command
            // only to raise an event before anything has bound to it.
            if (_deleteCrewCommand != null)
                DeleteCrewCommand.RaiseCanExecuteChanged();
        }

        bool CanDeleteCrew()
        {
            return CrewList != null && CrewList.SelectedItems != null && CrewList.SelectedItems.Any();
        }

        void OnConfirmationClose(bool? shouldDelete)
        {
            // Only an explicit true continues. A false answer or a null (dismissed) result leaves
            // the list untouched.
            if (shouldDelete.HasValue && shouldDelete.Value)
            {
                if (CrewList != null && CrewList.SelectedItems.Any())
                {
                    // Rows without an HdcId have never been saved, so they are removed outright.
                    // Saved rows stay in the list, deselected and flagged IsDeleted. For example,
                    // three selected rows, two with an HdcId, give two flagged rows and one
                    // removal, and CrewCount drops by 3. The unsaved rows are copied to a list
                    // before the flagging loop changes their selection state.
                    var newItems = CrewList.SelectedItems.Where(item => string.IsNullOrWhiteSpace(item.HdcId)).ToList();
                    
                    foreach (var item in CrewList.SelectedItems.Where(item => !string.IsNullOrWhiteSpace(item.HdcId)))
                    {
                        item.IsSelected = false;
                        item.IsDeleted = true;
                    }

                    foreach (var item in newItems)
                    {
                        CrewList.Remove(item);
                    }

                    MakeTabDirty();
                }

                UpdateCrewCount();
            }
        }

        void UpdateCrewCount()
        {
            // Example: 5 rows with 2 flagged IsDeleted gives a CrewCount of 3.
            CrewCount = (CrewList != null && CrewList.Any()) ? CrewList.Count(crew => !crew.IsDeleted) : 0;
        }

        void DeleteCrew()
        {
            // The confirmation returns its answer to OnConfirmationClose, which does the actual
            // deletion.
            VMService.DialogService.Confirm("Are you sure to remove the selected crew ?", OnConfirmationClose);
        }

        void OpenCrewDialog()
        {
            SpecialisedObservableCollection<HotelDefectWorkOrderCrewListViewModel> currentSelectedCrewList = null;
            // The dialog receives only crew that is not flagged as deleted as its current
            // selection, or null when no such crew exists.
            if (CrewList != null && CrewList.Any(crew => !crew.IsDeleted))
                currentSelectedCrewList = new SpecialisedObservableCollection<HotelDefectWorkOrderCrewListViewModel>(NavigationContext, CrewList.Where(crew => !crew.IsDeleted));

            VMService.ModuleNavigationService.HotelDefectManager.NavigateSelectCrewDialog(NavigationContext, _vesselId, currentSelectedCrewList);
        }

        HotelDefectWorkOrderCrewListViewModel GetAssignedCrew()
        {
            return new HotelDefectWorkOrderCrewListViewModel(new HotelDefectWorkOrderCrewList
            {
                CrewFirstName = _sharedObject.CrewFirstName,
                CrewId = _sharedObject.CrwId,
                CrewLastName = _sharedObject.CrewSurname,
                DepartmentName = _sharedObject.DepartmentName,
                DepartmentShortCode = _sharedObject.DepartmentShortCode,
                DepId = _sharedObject.DepId,
                HdwId = _sharedObject.HdwId,
                ResponsibleRank = _sharedObject.RankDescription,
                ResponsibleRankId = _sharedObject.RnkId,
                ResponsibleRankShortCode = _sharedObject.RankShortCode,
            }, NavigationContext);
        }

        /// <summary>
        /// The single path for recording an edit: it marks this tab dirty and then notifies the
        /// owner.
        /// </summary>
        void MakeTabDirty()
        {
            AddIsDirty();
            RaiseExternalChanges();
        }

        void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
                ExternalChanges();
        }

        public override void Cleanup()
        {
            // Uses the same type, token and handler as the registration in the constructor.
            Messenger.Default.Unregister<SpecialisedObservableCollection<HotelDefectWorkOrderCrewList>>(this, "SelectedCrewMembers", AddSelectedCrew);

            if (_sharedObject != null)
            {
                _sharedObject.Cleanup();
                _sharedObject = null;
            }

            if (_taskBreakdownItems != null)
            {
                _taskBreakdownItems.Cleanup();
                _taskBreakdownItems = null;
            }

            // Each owned object is cleaned up and its field set to null before base.Cleanup runs.
            if (_crewList != null)
            {
                _crewList.Cleanup();
                _crewList = null;
            }

            ExternalChanges = null;
            _deleteCrewCommand = null;
            _addCrewCommand = null;
            base.Cleanup();
        }
    }
}
