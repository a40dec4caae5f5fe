/*
 * Backs the task-details tab of a work-done report, holding an editable crew list and a task
 * breakdown list, both seeded from the shared work-order entity at construction. New crew arrive
 * through a messenger message with the "SelectedCrewMembers" token after OpenCrewDialog is used,
 * and removal goes through a confirmation dialog. Any edit marks the tab dirty and notifies the
 * owner through ExternalChanges. CrewCount counts only crew not flagged as deleted. Cleanup
 * unregisters from the messenger and releases the lists and the shared object.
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

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.ReportWorkDone
{
    public class ReportWorkDoneTaskDetailsTabViewModel: TabItemViewModel
    {
        #region Properties
        private string _vesselId;
        public Action ExternalChanges;
        private HotelDefectReportWorkOrderViewModel _sharedObject;
        public HotelDefectReportWorkOrderViewModel SharedObject 
        {
            get => _sharedObject;
            set => Set(() => SharedObject, ref _sharedObject, value);
        }

        //Crew Members
        private SpecialisedObservableCollection<HotelDefectWorkOrderCrewListViewModel> _crewList;
        public SpecialisedObservableCollection<HotelDefectWorkOrderCrewListViewModel> CrewList
        {
            get => _crewList;
            set => Set(() => CrewList, ref _crewList, value);
        }

        private int _crewCount;
        public int CrewCount
        {
            get => _crewCount;
            set => Set(() => CrewCount, ref _crewCount, value);
        }

        private TaskBreakdownEditableCollectionViewModel _taskBreakdownItems;
        public TaskBreakdownEditableCollectionViewModel TaskBreakdownItems
        {
            get => _taskBreakdownItems;
            set => Set(() => TaskBreakdownItems, ref _taskBreakdownItems, value);
        }

        #endregion

        #region Command
        private RelayCommand _addCrewCommand;
        public RelayCommand AddCrewCommand
        {
            // Each command is created on first access and then reused; Cleanup drops both cached
            // commands.
            get { return _addCrewCommand ?? (_addCrewCommand = new RelayCommand(OpenCrewDialog)); }
        }
        private RelayCommand _deleteCrewCommand;
        public RelayCommand DeleteCrewCommand
        {
            get { return _deleteCrewCommand ?? (_deleteCrewCommand = new RelayCommand(DeleteCrew, CanDeleteCrew)); }
        }
        #endregion
        #region Constructor and Initialisation
        public ReportWorkDoneTaskDetailsTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), null, false)
        {
            if(IsInDesignMode)
            {
                
            }
        }

        public ReportWorkDoneTaskDetailsTabViewModel(INavigationContext navigationContext, HotelDefectReportWorkOrderViewModel sharedObject, string vesselId) : base(navigationContext, "TASK DETAILS", true, false)
        {
            // Registered here and undone in Cleanup, so messages sent with this token after
            // Cleanup no longer reach this instance.
            Messenger.Default.Register<SpecialisedObservableCollection<HotelDefectWorkOrderCrewList>>(this, "SelectedCrewMembers", AddSelectedCrew);

            // SharedObject and the vessel id must be set before OnInitialised runs, because it
            // reads both to seed the lists.
            SharedObject = sharedObject;
            _vesselId = vesselId;
            OnInitialised();
        }

        /// <summary>
        /// A non-null parameter replaces the vessel id passed to later crew dialogs. A parameter
        /// that is not a string sets the id to null through the as cast. The task breakdown list
        /// and its rows were given the earlier id at creation and are not updated here.
        /// </summary>
        public override void Refresh(object parameter)
        {
            if(parameter != null)
            {
                _vesselId = parameter as string;
            }
            base.Refresh(parameter);
        }
        private void OnInitialised()
        {
            CrewList = new SpecialisedObservableCollection<HotelDefectWorkOrderCrewListViewModel>(NavigationContext);
            // Each selection change re-evaluates whether DeleteCrewCommand can run.
            CrewList.OnSelectedItemsChanged = () => RaiseDeleteCommandChanges();

            TaskBreakdownItems = new TaskBreakdownEditableCollectionViewModel(NavigationContext, _vesselId)
            {
                ExternalCommandChanges = () => MakeTabDirty()
            };

            // Without a shared object or entity, both lists stay empty and CrewCount comes out as
            // zero.
            if (_sharedObject != null && _sharedObject.Entity != null)
            {
                if (_sharedObject.Entity.CrewList != null && _sharedObject.Entity.CrewList.Any())
                {
                    // Each crew entity is wrapped with IsReportWorkDone set and an edit hook that
                    // marks this tab dirty.
                    CrewList.AddRange(_sharedObject.Entity.CrewList.Select(crew => new HotelDefectWorkOrderCrewListViewModel(crew, NavigationContext)
                    {
                        IsReportWorkDone = true,
                        ExternalChanges = () => MakeTabDirty()
                    }));
                }

                if (_sharedObject.Entity.TaskList != null && _sharedObject.Entity.TaskList.Any())
                {
                    _sharedObject.Entity.TaskList.ForEach(task => TaskBreakdownItems.Add(new HotelDefectWorkOrderTaskBreakdownViewModel(task, NavigationContext)
                    {
                        ExternalChanges = () => MakeTabDirty(),
                        VesselId = _vesselId,
                    }));
                }
            }

            // Counts and sequence numbers are computed after all tasks have been added, so they
            // reflect the whole seeded list.
            UpdateCrewCount();
            TaskBreakdownItems.UpdateTaskCount();
            TaskBreakdownItems.SetSequenceNumber();
        }

        /// <summary>
        /// Appends crew received through the messenger. A null or empty selection adds nothing and
        /// leaves the tab clean, but the count is still recomputed.
        /// </summary>
        private void AddSelectedCrew(SpecialisedObservableCollection<HotelDefectWorkOrderCrewList> selectedCrewList)
        {
            if (selectedCrewList != null && selectedCrewList.Any())
            {
                selectedCrewList.ToList().ForEach(crew => CrewList.Add(new HotelDefectWorkOrderCrewListViewModel(crew, NavigationContext) 
                { 
                    IsReportWorkDone = true,
                    ExternalChanges = () => MakeTabDirty()
                }));

                MakeTabDirty();
            }

            UpdateCrewCount();
        }

        #endregion

        #region Crew
        private void OpenCrewDialog()
        {
            SpecialisedObservableCollection<HotelDefectWorkOrderCrewListViewModel> crewList = null;

            // Only crew not flagged as deleted are passed to the dialog. When there are none, null
            // is passed instead of an empty collection.
            if (CrewList != null && CrewList.Any(crew => !crew.IsDeleted))
            {
                crewList = new SpecialisedObservableCollection<HotelDefectWorkOrderCrewListViewModel>(NavigationContext, CrewList.Where(crew => !crew.IsDeleted));
            }

            VMService.ModuleNavigationService.HotelDefectManager.NavigateSelectCrewDialog(NavigationContext, _vesselId, crewList);
        }
        private bool CanDeleteCrew()
        {
            // Deletion is enabled only while at least one crew row is selected.
            return CrewList != null && CrewList.SelectedItems != null && CrewList.SelectedItems.Any();
        }

        private void DeleteCrew()
        {
            VMService.DialogService.Confirm("Are you sure to remove the selected crew ?", OnConfirmationClose);
        }
        /// <summary>
        /// A false or null answer from the dialog changes nothing, not even the count.
        /// </summary>
        private void OnConfirmationClose(bool? shouldDelete)
        {
            if(shouldDelete.HasValue && shouldDelete.Value)
            {
                if(CrewList != null && CrewList.SelectedItems.Any())
                {
                    // Selected crew without an HdcId are removed from the list outright. Crew that
                    // have one stay in the list, deselected and flagged IsDeleted.
                    List<HotelDefectWorkOrderCrewListViewModel> crewToRemove = CrewList.SelectedItems.Where(item => string.IsNullOrWhiteSpace(item.HdcId)).ToList();

                    CrewList.SelectedItems.Where(item => !string.IsNullOrWhiteSpace(item.HdcId)).ToList().ForEach(item =>
                    {
                        item.IsSelected = false;
                        item.IsDeleted = true;
                    });

                    crewToRemove.ForEach(item => CrewList.Remove(item));
                    MakeTabDirty();
                }

                UpdateCrewCount();
            }
        }
        private void RaiseDeleteCommandChanges()
        {
            // Checks the backing field so that raising the change never creates the command
            // through its getter.
            if (_deleteCrewCommand != null)
                DeleteCrewCommand.RaiseCanExecuteChanged();
        }
        private void UpdateCrewCount()
        {
            // Flagged rows remain in the list but are not counted: with three rows, one flagged
            // IsDeleted, CrewCount becomes 2. A null or empty list gives 0.
            CrewCount = CrewList != null && CrewList.Any() ? CrewList.Count(crew => !crew.IsDeleted) : 0;
        }
        #endregion
        /// <summary>
        /// Sets the dirty flag first, then notifies the owner.
        /// </summary>
        private void MakeTabDirty()
        {
            AddIsDirty();
            RaiseExternalChanges();
        }
        private void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
                ExternalChanges.Invoke();
        }

        public override void Cleanup()
        {
            // Unregisters with the same message type, token and handler used in the constructor.
            Messenger.Default.Unregister<SpecialisedObservableCollection<HotelDefectWorkOrderCrewList>>(this, "SelectedCrewMembers", AddSelectedCrew);
            _deleteCrewCommand = null;
            _addCrewCommand = null;

            if(_crewList != null)
            {
                _crewList.Cleanup();
                _crewList = null;
            }

            // SharedObject was supplied by the caller, yet it is cleaned up and cleared here along
            // with this tab's own lists.
            if(SharedObject != null)
            {
                SharedObject.Cleanup();
                SharedObject = null;
            }

            if(_taskBreakdownItems != null)
            {
                _taskBreakdownItems.Cleanup();
                _taskBreakdownItems = null;
            }

            ExternalChanges = null;
            base.Cleanup();
        }
    }
}
