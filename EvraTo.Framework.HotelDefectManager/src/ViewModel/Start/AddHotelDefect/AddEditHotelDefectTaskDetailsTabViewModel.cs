/*
 * Backs the task-details tab of a hotel defect work order, holding the crew assigned to the work
 * and its task breakdown items. The constructor subscribes to "SelectedCrewMembers" messages and
 * then builds CrewList and TaskBreakdownItems from the shared work order's entity. Crew chosen
 * elsewhere arrives as a message and is appended, while crew removal waits on a confirmation
 * dialog. Every crew or task change marks the tab dirty and invokes ExternalChanges. Cleanup drops
 * the message registration and tears down the collections and the shared object.
 */
#region using Directives

using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Linq;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.HotelDefectManager.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.HotelDefectManager;
using EvraTo.Contracts.Custom.HotelDefectManager;
using System.Collections.Generic;

#endregion using Directives

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddHotelDefect
{
    public class AddEditHotelDefectTaskDetailsTabViewModel : TabItemViewModel<HotelDefectWorkOrderViewModel>
    {
        #region [Constructor]

        public AddEditHotelDefectTaskDetailsTabViewModel(INavigationContext navigationContext, HotelDefectWorkOrderViewModel sharedObject, string vesselId, bool isViewMode)
            : base(navigationContext, "TASK DETAILS", true, false)
        {
            // Messages of this collection type sent with the "SelectedCrewMembers" token reach
            // AddSelectedCrew until Cleanup removes this exact registration.
            Messenger.Default.Register<SpecialisedObservableCollection<HotelDefectWorkOrderCrewList>>(this, "SelectedCrewMembers", AddSelectedCrew);
            SharedObject = sharedObject;
            // SharedObject and _vesselId must be assigned before OnInitialised, which reads both.
            _vesselId = vesselId;
            IsViewMode = isViewMode;

            OnInitialised();
        }

        /// <summary>
        /// Design-time constructor: only in design mode does it create an empty CrewList, and
        /// SharedObject and TaskBreakdownItems stay null.
        /// </summary>
        public AddEditHotelDefectTaskDetailsTabViewModel() : base(NavigationContext.DesignContext(), null, false)
        {
            if (IsInDesignMode)
            {
                CrewList = new SpecialisedObservableCollection<HotelDefectWorkOrderCrewListViewModel>(NavigationContext.DesignContext());
            }
        }

        /// <summary>
        /// Optional callback run by RaiseExternalChanges on every MakeTabDirty call, so the owner
        /// can react to edits on this tab.
        /// </summary>
        public Action ExternalChanges;

        #endregion [Constructor]

        #region [Properties]

        /// <summary>
        /// Passed to the task breakdown collection and to the crew selection dialog.
        /// </summary>
        private string _vesselId;

        private HotelDefectWorkOrderViewModel _sharedObject;
        public HotelDefectWorkOrderViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }


        #region Crew Related

        private SpecialisedObservableCollection<HotelDefectWorkOrderCrewListViewModel> _crewList;
        public SpecialisedObservableCollection<HotelDefectWorkOrderCrewListViewModel> CrewList
        {
            get { return _crewList; }
            set { Set(() => CrewList, ref _crewList, value); }
        }

        private int _crewCount;
        /// <summary>
        /// Count of crew entries not flagged IsDeleted, recomputed by UpdateCrewCount after each
        /// change rather than tracking the list.
        /// </summary>
        public int CrewCount
        {
            get { return _crewCount; }
            set { Set(() => CrewCount, ref _crewCount, value); }
        }
        #endregion [Crew Related]

        #region Task Breakdown Related
        private TaskBreakdownEditableCollectionViewModel _taskBreakdownItems;
        public TaskBreakdownEditableCollectionViewModel TaskBreakdownItems
        {
            get { return _taskBreakdownItems; }
            set { Set(() => TaskBreakdownItems, ref _taskBreakdownItems, value); }
        }
        #endregion [Task Breakdown Related]

        #region IsViewMode
        private bool _isViewMode;
        public bool IsViewMode
        {
            get { return _isViewMode; }
            set { Set(() => IsViewMode, ref _isViewMode, value); }
        }
        #endregion [IsViewMode]

        #endregion [Properties]

        #region [Commands]

        #region Crew Related
        private RelayCommand _addCrewCommand;
        public RelayCommand AddCrewCommand
        {
            get
            {
                return _addCrewCommand ?? (_addCrewCommand = new RelayCommand(OpenCrewDialog));
            }
        }

        private RelayCommand _deleteCrewCommand;
        public RelayCommand DeleteCrewCommand
        {
            get
            {
                // The command's enabled state comes from CanDeleteCrew and is refreshed through
                // RaiseDeleteCommandChanges when the selection changes.
                return _deleteCrewCommand ?? (_deleteCrewCommand = new RelayCommand(DeleteCrew, CanDeleteCrew));
            }
        }
        #endregion [Crew Related]

        #endregion [Commands]

        #region [Methods]
        /// <summary>
        /// Validates every non-deleted task even after one fails, because task.Validate() is
        /// evaluated before &amp;&amp; IsTabValid; tasks valid, invalid, valid give IsTabValid
        /// true, false, false. With no tasks, only base.Validate() decides.
        /// </summary>
        public override bool Validate()
        {
            IsTabValid = true;

            if (TaskBreakdownItems != null)
                if (TaskBreakdownItems.Any(task => !task.IsDeleted))
                    TaskBreakdownItems.Where(task => !task.IsDeleted).ToList().ForEach(task =>
                    {
                        IsTabValid = task.Validate() && IsTabValid;
                    });

            return base.Validate() && IsTabValid;
        }
        #region [Init Functions]
        private void OnInitialised()
        {
            //CrewList
            CrewList = new SpecialisedObservableCollection<HotelDefectWorkOrderCrewListViewModel>(NavigationContext) { OnSelectedItemsChanged = RaiseDeleteCommandChanges };
            // Edits inside the breakdown collection call MakeTabDirty, so they dirty this tab as
            // crew edits do.
            TaskBreakdownItems = new TaskBreakdownEditableCollectionViewModel(NavigationContext, _vesselId) { ExternalCommandChanges = MakeTabDirty };
            if (SharedObject != null && SharedObject.Entity != null)
            {
                if (SharedObject.Entity.CrewList != null && SharedObject.Entity.CrewList.Any())
                {
                    // CrewCount is only recomputed when crew exist; otherwise it keeps its default
                    // of 0.
                    CrewList.AddRange(SharedObject.Entity.CrewList.Select(x => new HotelDefectWorkOrderCrewListViewModel(x, NavigationContext)));
                    UpdateCrewCount();
                }

                if (SharedObject.Entity.TaskList != null && SharedObject.Entity.TaskList.Any())
                {
                    // The lambda captures seqNumber and increments it per item, so three stored
                    // tasks get SeqNo 1, 2 and 3 in list order.
                    var seqNumber = 1;
                    TaskBreakdownItems.AddRange(SharedObject.Entity.TaskList.Select(x => new HotelDefectWorkOrderTaskBreakdownViewModel(x, NavigationContext) { SeqNo = seqNumber++ }));
                }
            }
        }
        #endregion

        #region Crew Related
        /// <summary>
        /// Every received crew entry is wrapped and appended, with no comparison against entries
        /// already in CrewList. Only a non-empty selection dirties the tab, but the count is
        /// recomputed either way.
        /// </summary>
        private void AddSelectedCrew(SpecialisedObservableCollection<HotelDefectWorkOrderCrewList> selectedCrewList)
        {
            if (selectedCrewList != null && selectedCrewList.Any())
            {
                selectedCrewList.ToList().ForEach(crew => CrewList.Add(new HotelDefectWorkOrderCrewListViewModel(crew, NavigationContext)));
                
                MakeTabDirty();
            }
            UpdateCrewCount();
        }

        private void OnSelectedCrewChanged()
        {
            RaiseDeleteCommandChanges();
        }

        /// <summary>
        /// The dialog gets only the non-deleted crew, or null when there are none.
        /// </summary>
        private void OpenCrewDialog()
        {
            SpecialisedObservableCollection<HotelDefectWorkOrderCrewListViewModel> crewList = null;

            if (CrewList != null && CrewList.Any(crew => !crew.IsDeleted))
            {
                crewList = new SpecialisedObservableCollection<HotelDefectWorkOrderCrewListViewModel>(NavigationContext, CrewList.Where(crew => !crew.IsDeleted));
            }

            VMService.ModuleNavigationService.HotelDefectManager.NavigateSelectCrewDialog(NavigationContext, _vesselId, crewList);
        }

        private bool CanDeleteCrew()
        {
            // Enabled only when at least one selected entry is not flagged IsDeleted.
            return CrewList != null && CrewList.SelectedItems != null && CrewList.SelectedItems.Any(x => !x.IsDeleted);
        }

        private void DeleteCrew()
        {
            // The confirmation answer arrives later in OnConfirmationClose.
            VMService.DialogService.Confirm($"Are you sure to remove the selected crew ?", OnConfirmationClose);
        }

        private void OnConfirmationClose(bool? shouldDelete)
        {
            // Only an explicit true deletes; false or null leaves the crew untouched.
            if (shouldDelete.HasValue && shouldDelete.Value)
            {
                if (CrewList != null && CrewList.SelectedItems.Any())
                {
                    // The selection is copied first so RemoveRange works from a snapshot rather
                    // than from SelectedItems, which the removal may change.
                    var selectedCrewList = new SpecialisedObservableCollection<HotelDefectWorkOrderCrewListViewModel>();
                    selectedCrewList.AddRange(CrewList.SelectedItems);

                    if (selectedCrewList != null && selectedCrewList.Any())
                    {
                        CrewList.RemoveRange(selectedCrewList);
                    }

                    // After removal the selection no longer holds those entries, so the delete
                    // command must re-check whether it can run.
                    RaiseDeleteCommandChanges();
                    MakeTabDirty();
                }
                UpdateCrewCount();
            }
        }

        void RaiseDeleteCommandChanges()
        {
            // Avoids creating the lazy command just to raise the event; until it exists nothing is
            // bound to it.
            if (_deleteCrewCommand != null)
            {
                DeleteCrewCommand.RaiseCanExecuteChanged();
            }
        }

        void UpdateCrewCount()
        {
            // Example: five entries with two flagged IsDeleted give a CrewCount of 3.
            CrewCount = CrewList != null && CrewList.Any() ? CrewList.Count(crew => !crew.IsDeleted) : 0;
        }

        #endregion [Crew Related]

        #region Task Breakdown Related
        private void MakeTabDirty()
        {
            // AddIsDirty runs only on the first change, while ExternalChanges is raised on every
            // call.
            if (!IsDirty)
                AddIsDirty();

            RaiseExternalChanges();
        }

        private void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
                ExternalChanges();
        }
        #endregion

        #region [Cleanup]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public override void Cleanup()
        {
            // Token and handler must match the constructor's registration for it to be removed.
            Messenger.Default.Unregister<SpecialisedObservableCollection<HotelDefectWorkOrderCrewList>>(this, "SelectedCrewMembers", AddSelectedCrew);

            _deleteCrewCommand = null;
            _addCrewCommand = null;
            if (_crewList != null)
            {
                _crewList.Cleanup();
                _crewList = null;
            }
            if (SharedObject != null)
            {
                // The shared work order passed to the constructor is cleaned up here as well, and
                // this tab drops its reference to it.
                SharedObject.Cleanup();
                SharedObject = null;
            }
            if (_taskBreakdownItems != null)
            {
                _taskBreakdownItems.Cleanup();
                _taskBreakdownItems = null;
            }
            ExternalChanges = null;
            // Base cleanup runs last, after this tab's own state has been released.
            base.Cleanup();
        }
        #endregion

        #endregion [Methods]
    }
}
