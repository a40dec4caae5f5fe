/*
 * Drives the component-mapping tab of a rounds maintenance job. Construction starts an
 * asynchronous load of marine departments, then builds the mapped-component list bound to the
 * shared job view model and derives whether the next due date can be shown. Edits in the list
 * reach the host through ValueChanged, and the view mode flag is pushed down into the list. The
 * host checks Validate and CheckForDirtyScheduleTasks, and SetSave copies changed schedule tasks
 * into the job entity and trims that entity's list to what needs saving.
 */
using GalaSoft.MvvmLight.Ioc;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditJob.Rounds
{
    public class RoundsComponentMappingTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// Raised by RaiseValuesChanged when the list reports a value change or its collection
        /// changes; it stays silent while no handler is attached.
        /// </summary>
        public Action ValueChanged;

        private string _vesselId;
        private string _vesselName;
        private MaintenanceJobViewModel _sharedObject;
        private List<Lookup> _departmentList;
        private bool _isInViewMode;
        private MappedComponentListViewModel _componentMappedList;
        private bool _showNextDueDate;

        public MaintenanceJobViewModel SharedObject
        {
            get
            {
                return _sharedObject;
            }
            set
            {
                Set(() => SharedObject, ref _sharedObject, value);
            }
        }

        public List<Lookup> DepartmentList
        {
            get
            {
                return _departmentList;
            }
            set
            {
                Set(() => DepartmentList, ref _departmentList, value);
            }
        }

        public bool IsInViewMode
        {
            get
            {
                return _isInViewMode;
            }
            set
            {
                // Set returns true only when the value really changed, so the list is updated only
                // on an actual change.
                if (Set(() => IsInViewMode, ref _isInViewMode, value))
                {
                    OnIsInViewModeChanged();
                }
            }
        }

        public MappedComponentListViewModel ComponentMappedList
        {
            get
            {
                return _componentMappedList;
            }
            set
            {
                Set(() => ComponentMappedList, ref _componentMappedList, value);
            }
        }

        /// <summary>
        /// Has no setter; its field is computed in InitialiseComponentMappedList, which then raises
        /// the change notification by hand.
        /// </summary>
        public bool ShowNextDueDate
        {
            get
            {
                return _showNextDueDate;
            }
        }

        public RoundsComponentMappingTabViewModel(INavigationContext navigationContext, string vesselId, string vesselName) : base(navigationContext, "COMPONENT MAPPING", true, false)
        {
            _vesselId = vesselId;
            _vesselName = vesselName;
            // The returned task is not awaited, so the constructor returns before departments load
            // and the component list exists; ComponentMappedList stays null until then.
            OnInitialised();
        }

        public RoundsComponentMappingTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "COMPONENT MAPPING", true, false)
        {
            if (IsInDesignMode)
            {
            }
        }

        public override void Refresh(object parameter)
        {
            base.Refresh(parameter);
        }

        public override bool Validate()
        {
            // The item's Validate call comes before the && so that every task is validated and
            // shows its errors even after one has failed.
            var isValid = true;
            if (ComponentMappedList != null && ComponentMappedList.Any())
                ComponentMappedList.ToList().ForEach(
                            scheduleTask =>
                            {
                                isValid = scheduleTask.Validate() && isValid;
                            }
                        );
            return isValid;
        }

        private async Task OnInitialised()
        {
            // InitialiseComponentMappedList reads SharedObject, so it must be assigned by the time
            // the department request finishes.
            await GetDepartments();
            InitialiseComponentMappedList();
        }



        private void InitialiseComponentMappedList()
        {
            // The list starts with the current view mode, so a mode set before the list existed is
            // carried over here.
            ComponentMappedList = new MappedComponentListViewModel(NavigationContext, _vesselId, _vesselName, SharedObject)
            {
                OnValueChanged = RaiseValuesChanged,
                IsInViewMode = IsInViewMode
            };

            ComponentMappedList.CollectionChanged += ComponentMappedList_CollectionChanged;

            ComponentMappedList.Refresh();
            // Deleted components are ignored, so a job whose mapped components are all deleted
            // counts as unmapped.
            SharedObject.IsComponentMapped = ComponentMappedList != null ? ComponentMappedList.Any(component => component.IsDeleted == false) : false;

            // True only when the job has a PjbId, its request status is blank or NotRequested, and
            // at least one mapped component already has a PstId; a job without a PjbId gives
            // false.
            _showNextDueDate = !string.IsNullOrWhiteSpace(SharedObject.PjbId) && (string.IsNullOrWhiteSpace(SharedObject.RequestStatus) || SharedObject.RequestStatus == EnumsHelper.GetKeyValue(PMSRequestStatus.NotRequested)) && ComponentMappedList != null ? ComponentMappedList.Any(comp => !string.IsNullOrWhiteSpace(comp.PstId)) : false;
            RaisePropertyChanged(() => ShowNextDueDate);
        }



        private void ComponentMappedList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            RaiseValuesChanged();
        }

        private void RaiseValuesChanged()
        {
            if (ValueChanged != null)
            {
                ValueChanged();
            }
        }

        public bool CheckForDirtyScheduleTasks()
        {
            // The list's own flag covers adding or removing rows; the loop adds task and column
            // changes, where a new column also counts as dirty.
            var isDirty = ComponentMappedList != null && ComponentMappedList.IsDirty;

            if (ComponentMappedList != null && ComponentMappedList.Any())
            {
                foreach (var sch in ComponentMappedList)
                {
                    isDirty = sch.IsDirty || isDirty || (sch.Columns != null && sch.Columns.Any(x => x.IsNew || x.IsDirty));
                }
            }

            return isDirty;
        }

        private async Task GetDepartments()
        {
            AddIsBusy();

            // Drops any earlier token before creating a new one, so a repeated load cannot share a
            // token with an older request.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            List<Lookup> departments = null;

            var deptFilter = new DepartmentFilter
            {
                IsUsedInMarine = true,
            };

            try
            {
                departments = await VMService.DataService.SSSharedAPI.GetDepartmentList(deptFilter, true, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Runs on every path, so each AddIsBusy is matched even when the request throws
                // something other than cancellation.
                RemoveIsBusy();
            }

            if (departments != null && departments.Any())
                DepartmentList = new List<Lookup>(departments);
        }

        private void OnIsInViewModeChanged()
        {
            if (_componentMappedList != null)
            {
                _componentMappedList.IsInViewMode = IsInViewMode;
            }
        }

        public void SetSave()
        {
            if (SharedObject != null && SharedObject.Entity != null)
            {
                if (SharedObject.Entity.ScheduleTask == null)
                {
                    SharedObject.Entity.ScheduleTask = new List<Contracts.Custom.PlannedMaintenance.ScheduleTask>();
                }

                // A task is saved when it or any of its columns is dirty, or when a column is new;
                // only tasks without a PstId are appended, because they are not yet in the
                // entity's list.
                if (ComponentMappedList != null && ComponentMappedList.Any(x => x.IsDirty || (x.Columns != null && x.Columns.Any(y => y.IsDirty || y.IsNew))))
                {
                    var dirtyTasks = ComponentMappedList.Where(x => x.IsDirty || (x.Columns != null && x.Columns.Any(y => y.IsDirty || y.IsNew)));
                    foreach (var sch in dirtyTasks)
                    {
                        if (string.IsNullOrWhiteSpace(sch.PstId))
                        {
                            SharedObject.Entity.ScheduleTask.Add(sch.Entity);
                        }
                        sch.SetSave();
                    }
                }
            }
            if (SharedObject == null || SharedObject.Entity == null)
            {
                return;
            }

            // Holds the PstId of each dirty, deleted or unsaved component; unsaved ones add a null
            // or blank id.
            var scheduleTaskIds = ComponentMappedList != null ? ComponentMappedList.Where(x => x.IsDirty || x.IsDeleted || string.IsNullOrWhiteSpace(x.PstId)).Select(x => x.PstId).ToList() : null;

            if (SharedObject.Entity.ScheduleTask != null && SharedObject.Entity.ScheduleTask.Any() && scheduleTaskIds != null)
            {
                if (scheduleTaskIds.Any())
                {
                    // Keeps entity tasks whose id is in that list, plus deleted and unsaved ones.
                    // For example, with components A dirty and B unchanged, only A's task and any
                    // new tasks remain.
                    SharedObject.Entity.ScheduleTask = SharedObject.Entity.ScheduleTask.Where(x => scheduleTaskIds.Contains(x.PstId) || x.IsDeleted || string.IsNullOrWhiteSpace(x.PstId)).ToList();
                }
                else if (SharedObject.Entity.ScheduleTask.Any(x => x.IsDeleted))
                {
                    // With no ids to keep, only deletions are left to send.
                    SharedObject.Entity.ScheduleTask = SharedObject.Entity.ScheduleTask.Where(x => x.IsDeleted).ToList();
                }
                else
                {
                    // A null list tells the save that there are no schedule task changes.
                    SharedObject.Entity.ScheduleTask = null;
                }
            }
            else
            {
                SharedObject.Entity.ScheduleTask = null;
            }
        }

        public override void Cleanup()
        {
            // The list is cleaned before SharedObject because it was built with a reference to it.
            if (ComponentMappedList != null)
            {
                ComponentMappedList.Cleanup();
                ComponentMappedList = null;
            }

            if (SharedObject != null)
            {
                SharedObject.Cleanup();
                SharedObject = null;
            }

            if (DepartmentList != null)
            {
                DepartmentList.Clear();
                DepartmentList = null;
            }

            base.Cleanup();
        }
    }
}
