/*
 * Holds the maintenance job list for a component being added or edited, and merges the edited jobs
 * into the shared component entity's ScheduleTask list. The constructor stores the vessel and
 * component context, registers for string messages keyed by this tab's ID, and builds the job list
 * through Refresh, which routes the list's change callback to ValuesChanged. Validate has to run
 * before SetSave, because SetSave merges jobs only when the IsValidJob flag set by Validate is
 * true. Cleanup unregisters the message handler and tears down the job list and the shared object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent.SubTabViewModel.CBMJobs;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using System.Windows;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent.SubTabViewModel.NonCBMJobs;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;
using DefaultNavigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent.SubTabViewModel
{
   public class MaintainanceSubTabViewModel : TabItemViewModel
    {
        private string _vesselParticularGroupId;
        private string _componentId;
        private string _vesselId;
        /// <summary>
        /// Last string received through the messenger under this tab's ID; written only by
        /// SetJobId.
        /// </summary>
        private string _jobId;

        private MappedJobList _componentMaintenanceDetails;
        public MappedJobList ComponentMaintenanceDetails
        {
            get { return _componentMaintenanceDetails; }
            set { Set(() => ComponentMaintenanceDetails, ref _componentMaintenanceDetails, value); }
        }

        private ComponentMainViewModel _sharedObject;
        public ComponentMainViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }

        /// <summary>
        /// Raised through RaiseValuesChanged whenever the job list reports an external change.
        /// </summary>
        public Action ValuesChanged;

        /// <summary>
        /// Set by Validate and read by SetSave to decide whether edited jobs are merged into the
        /// entity.
        /// </summary>
        private bool _isValidJob;
        public bool IsValidJob
        {
            get { return _isValidJob; }
            set { Set(() => IsValidJob, ref _isValidJob, value); }
        }

        private bool _isInViewMode;
        public bool IsInViewMode
        {
            get { return _isInViewMode; }
            set { Set(() => IsInViewMode, ref _isInViewMode, value); }
        }

        private UserMenuItem _selectedVessel;

        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set { Set(() => SelectedVessel, ref _selectedVessel, value); }
        }

        public MaintainanceSubTabViewModel
            (INavigationContext context, string vesselParticularGroupId, string componentId, ComponentMainViewModel sharedObject, UserMenuItem selectedVessel, bool isInViewMode)
            : base(context,"DETAILS",true,true)
        {
            // The same token and handler are unregistered in Cleanup.
            Messenger.Default.Register<string>(this, ID, SetJobId);
            _selectedVessel = selectedVessel;
            // The vessel id stays null when no vessel is passed.
            _vesselId = selectedVessel?.Identifier;
            _vesselParticularGroupId = vesselParticularGroupId;
            _componentId = componentId;
            SharedObject = sharedObject;
            IsInViewMode = isInViewMode;
            // Called last so that SharedObject, the vessel and IsInViewMode are already set when
            // the job list is built from them.
            Refresh(null);
        }

        /// <summary>
        /// Designer-only constructor; the empty list is created only in design mode.
        /// </summary>
        public MaintainanceSubTabViewModel() : base(DefaultNavigationContext.DesignContext(), "DETAILS",true)
        {
            if (IsInDesignMode)
            {
                ComponentMaintenanceDetails = new MappedJobList();
            }
        }

        public override void Refresh(object parameter)
        {
            // Builds a new job list each time, so item state held by the previous list instance is
            // not carried over.
            ComponentMaintenanceDetails = new MappedJobList(NavigationContext, SharedObject, _selectedVessel, IsInViewMode) { RaiseExternalChange = RaiseValuesChanged };
        }

        public override bool Validate()
        {
            // The job list is validated before base.Validate runs, so IsValidJob is refreshed even
            // when base validation fails.
            IsValidJob = ComponentMaintenanceDetails.Validate();
            return base.Validate() && IsValidJob;
        }

        public void SetSave()
        {
            if (SharedObject.Entity.ScheduleTask == null)
            {
                SharedObject.Entity.ScheduleTask = new List<ComponentScheduleTask>();
            }

            if (IsValidJob)
            {
                foreach (var item in ComponentMaintenanceDetails)
                {
                    // Only items with a chosen job type that are dirty or new are pushed into the
                    // entity.
                    if (item.SelectedJobType != null && (item.IsDirty || item.IsNew))
                    {
                        // Each detail type writes its edits through its own SetSave before
                        // item.Entity is taken below.
                        if (item.SelectedJobType is ThermographicDetailsViewModel)
                        {
                            ((ThermographicDetailsViewModel)item.SelectedJobType).SetSave();
                        }
                        else if (item.SelectedJobType is VibrationDetailsViewModel)
                        {
                           ((VibrationDetailsViewModel)item.SelectedJobType).SetSave();
                        }

                        if (item.SelectedJobType is FuelOilDetailsViewModel)
                        {
                            ((FuelOilDetailsViewModel)item.SelectedJobType).SetSave();
                        }

                        if (item.SelectedJobType is LubeOilDetailsViewModel)
                        {
                            ((LubeOilDetailsViewModel)item.SelectedJobType).SetSave();
                        }
                        else if (item.SelectedJobType is NonCBMDetailsViewModel)
                        {
                            ((NonCBMDetailsViewModel)item.SelectedJobType).SetSave();
                        }
                        else if (item.SelectedJobType is ParameterAnalysisDetailViewModel)
                        {
                            ((ParameterAnalysisDetailViewModel)item.SelectedJobType).SetSave();
                        }
     
                        // An existing non-deleted task with the same PjbId is swapped for the
                        // item's entity. For example, a live task with PjbId "A" is removed and
                        // the item's entity is appended. A deleted task with PjbId "A" is left in
                        // place, and the entity is added beside it.
                        var scheduleTask = SharedObject.Entity.ScheduleTask.FirstOrDefault(x => x.PjbId == item.PjbId && !x.IsDeleted);
                        if (scheduleTask != null)
                        {
                            SharedObject.Entity.ScheduleTask.Remove(scheduleTask);
                            SharedObject.Entity.ScheduleTask.Add(item.Entity);
                        }
                        else
                        {
                            SharedObject.Entity.ScheduleTask.Add(item.Entity);
                        }
                    }
                }
            }

            // Collects the PstId of every item that is dirty, deleted or not yet saved; unsaved
            // items contribute a null or blank id.
            var scheduleTaskIds = ComponentMaintenanceDetails.Where(x => x.IsDirty || x.IsDeleted || string.IsNullOrWhiteSpace(x.PstId)).Select(x => x.PstId).ToList();
            if (SharedObject.Entity.ScheduleTask != null && SharedObject.Entity.ScheduleTask.Any() && scheduleTaskIds != null)
            {
                if (scheduleTaskIds.Any())
                {
                    // Keeps tasks that are changed, deleted or unsaved and drops unchanged
                    // persisted ones. For example, with tasks "1", "2" and a new blank-id task
                    // where only "1" is dirty, the ids are ["1"] and tasks "1" and the new one
                    // remain.
                    SharedObject.Entity.ScheduleTask = SharedObject.Entity.ScheduleTask.Where(x => scheduleTaskIds.Contains(x.PstId) || x.IsDeleted || string.IsNullOrWhiteSpace(x.PstId)).ToList();
                }
                else if (SharedObject.Entity.ScheduleTask.Any(x => x.IsDeleted))
                {
                    // No item qualified, so only tasks already marked deleted are kept.
                    SharedObject.Entity.ScheduleTask = SharedObject.Entity.ScheduleTask.Where(x => x.IsDeleted).ToList();
                }
                else
                {
                    // Nothing changed or deleted, so the list is set to null rather than left
                    // empty.
                    SharedObject.Entity.ScheduleTask = null;
                }
            }
            else
            {
                SharedObject.Entity.ScheduleTask = null;
            }
        }

        /// <summary>
        /// Handed to the job list as RaiseExternalChange; does nothing when no handler is attached.
        /// </summary>
        private void RaiseValuesChanged()
        {
            if (ValuesChanged != null)
            {
                ValuesChanged();
            }
        }

        private void SetJobId(string jobId)
        {
            _jobId = jobId;
        }

        public void DisableViewMode()
        {
            IsInViewMode = false;
            if (ComponentMaintenanceDetails != null)
            {
                ComponentMaintenanceDetails.IsInViewMode = false;
                if (ComponentMaintenanceDetails.Any())
                {
                    // SetEditMode is called only when the list has items.
                    ComponentMaintenanceDetails.SetEditMode();
                }
            }
        }

        public override void Cleanup()
        {
            // Unregistered first so that SetJobId cannot run while the rest is being torn down.
            Messenger.Default.Unregister<string>(this, ID, SetJobId);
            if (ComponentMaintenanceDetails != null)
            {
                // Items are cleaned up before the list is cleared, because clearing removes the
                // references needed to reach them.
                ComponentMaintenanceDetails.CleanupItems();
                ComponentMaintenanceDetails.Clear();
                ComponentMaintenanceDetails.Cleanup();
                ComponentMaintenanceDetails = null;
            }

            if (SharedObject != null)
            {
                // Cleans up the ComponentMainViewModel passed in by the caller, not only this
                // tab's reference to it.
                SharedObject.Cleanup();
                SharedObject = null;
            }
            if (ValuesChanged != null)
            {
                ValuesChanged = null;
            }

            if (_selectedVessel != null)
            {
                _selectedVessel = null;
            }

            // Base cleanup runs last, after this tab's own references are released.
            base.Cleanup();
        }
    }
}
