/*
 * Edits the staff and spare-part resources of one scheduled task, presented as two tabs. Refresh
 * reads a parameter dictionary, wraps the task in ResourceDetails, builds both tabs around that
 * same object and passes the dictionary on to them. ResourceDetails property changes and each
 * tab's OnPropertiesChanged call RaiseCommandChanges, which makes AddCommand re-evaluate CanAdd.
 * Add validates the tabs, calls SetSave on each, sends results through the MVVM Light Messenger
 * under the _parentId token, then closes. Add iterates Items, so Refresh must have run first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddJobs
{
    /// <summary>
    /// Navigation page titled "Resource Details"; outside design mode it holds no data until
    /// Refresh is called.
    /// </summary>
    public class JobResourceViewModel : BaseNavigationViewModel
    {
        #region Fields
        private bool _isCompletionDateChanged;
        /// <summary>
        /// Read in Refresh; used as the Messenger token in Add and passed to the staff tab's
        /// SetSave.
        /// </summary>
        private string _parentId;
        /// <summary>
        /// Kept across Refresh calls so a later Refresh can detect a changed interval type; Cleanup
        /// clears it.
        /// </summary>
        private MaintenanceAttributeLookup _selectedJobIntervalType;
        private bool _hasHodApproved;
        /// <summary>
        /// Sent as a string message in Add, but only when _isComponentJob is true.
        /// </summary>
        private string _jobId;
        private bool _isComponentJob;
        /// <summary>
        /// Rebuilt on every Refresh; both tabs are given this same instance.
        /// </summary>
        private ScheduleTaskViewModel _resourceDetails;
        private TabCollectionViewModel _items;
        private string _componentName;
        private RelayCommand _addCommand;
        #endregion Fields

        #region Properties

        public ScheduleTaskViewModel ResourceDetails
        {
            get { return _resourceDetails; }
            set { Set(() => ResourceDetails, ref _resourceDetails, value); }
        }

        #region item (Observable Property) [TabCollectionViewModel]

        public TabCollectionViewModel Items
        {
            get { return _items; }
            private set { Set(() => Items, ref _items, value); }
        }
        #endregion item (Observable Property) [TabCollectionViewModel]

        #region Component Name
        public string ComponentName
        {
            get { return _componentName; }
            set
            {
                Set(() => ComponentName, ref _componentName, value);
            }
        }
        #endregion Component Name

        #region AddCommand
        public RelayCommand AddCommand
        {
            // Created lazily on first read, so the getter never returns null; Cleanup drops the
            // field and the next read builds a new command.
            get
            { return _addCommand ?? (_addCommand = new RelayCommand(Add, CanAdd)); }
        }
        #endregion AddCommand

        #endregion Properties

        #region Constructor

        public JobResourceViewModel()
            : base("Resource Details", "Resource Details", null)
        {
            // Sample data for the designer only; at runtime ResourceDetails and Items stay null
            // until Refresh.
            if (IsInDesignMode)
            {
                INavigationContext designContext = NavigationContext.DesignContext();
                ResourceDetails = new ScheduleTaskViewModel(
                    new ScheduleTask()
                    , designContext, false
                    , null);

                ComponentName = "Main Engine";

                Items = new TabCollectionViewModel(designContext, new TabItemViewModel[]{
                        new JobResourceRequiredStaffTabViewModel(designContext,true,ResourceDetails,null,false,false,false,false,false,false,0,false,"",""),
                        new JobResourceRequiredSpareTabViewModel(designContext,true,"","",ResourceDetails)});

            }
        }
        #endregion Constructor

        #region Command handlers

        private void Cancel()
        {
            // Closes only when CanClose allows it.
            if (CanClose())
                Close();
        }

        /// <summary>
        /// Enabled when not busy and either the task or any tab is dirty. Example: IsBusy false,
        /// ResourceDetails not dirty, staff tab dirty gives true. Once isTabsDirty is true, the ||
        /// stops reading IsDirty on the remaining tabs.
        /// </summary>
        private bool CanAdd()
        {
            bool isTabsDirty = false;
            if (Items != null && Items.Any())
            {
                foreach (var tabnav in Items)
                {
                    isTabsDirty = isTabsDirty || tabnav.IsDirty;
                }
            }
            return !IsBusy && ResourceDetails != null
                    && (ResourceDetails.IsDirty
                        || isTabsDirty);
        }

        private void Add()
        {
            bool isValid = true;
            foreach (var tab in Items)
            {
                // The exact type comparison means a subclass of either tab falls through to the
                // generic Validate branch.
                if (tab.GetType() == typeof(JobResourceRequiredStaffTabViewModel))
                {
                    isValid = isValid && ((JobResourceRequiredStaffTabViewModel)tab).Validate();

                    if (((JobResourceRequiredStaffTabViewModel)tab).MappedResourceRequiredList.Any())
                    {
                        if (((JobResourceRequiredStaffTabViewModel)tab).MappedResourceRequiredList.Any(x => (x.ManHours <= 0 || x.Cost <= 0)))
                        {
                            isValid = !((JobResourceRequiredStaffTabViewModel)tab).MappedResourceRequiredList.Any(x => (x.ManHours <= 0 || x.Cost <= 0)) && isValid;
                            this.VMService.DialogService.AlertOnUI(MessageType.Warning, "Select/Enter all mandatory details.");
                            break;
                        }
                    }
                }
                else if (tab.GetType() == typeof(JobResourceRequiredSpareTabViewModel))
                {
                    // A required spare with a null or non-positive QuantityRequired fails the form
                    // the same way: the warning is shown and the loop stops.
                    if (((JobResourceRequiredSpareTabViewModel)tab).RequiredSpareList.Any() && ((JobResourceRequiredSpareTabViewModel)tab).RequiredSpareList.Any(x => (x.QuantityRequired == null || x.QuantityRequired <= 0)))
                    {
                        isValid = !((JobResourceRequiredSpareTabViewModel)tab).RequiredSpareList.Any(x => (x.QuantityRequired == null || x.QuantityRequired <= 0)) && isValid;
                        this.VMService.DialogService.AlertOnUI(MessageType.Warning, "Select/Enter all mandatory details.");
                        break;
                    }
                }
                else
                {
                    // Single & evaluates tab.Validate() even when isValid is already false, so
                    // each remaining tab still runs its validation.
                    isValid = tab.Validate() & isValid;
                }
            }


            if (isValid)
            {

                // While busy, CanAdd returns false.
                AddIsBusy();
                foreach (var tab in Items)
                {
                    if (tab.GetType() == typeof(JobResourceRequiredStaffTabViewModel))
                    {
                        ((JobResourceRequiredStaffTabViewModel)tab).SetSave(_parentId);
                    }
                    else if (tab.GetType() == typeof(JobResourceRequiredSpareTabViewModel))
                    {
                        ((JobResourceRequiredSpareTabViewModel)tab).SetSave();
                    }
                }
                // If CanClose refuses, SetSave has already been called on the tabs, no messages
                // are sent and the view stays open; RemoveIsBusy still runs.
                if (CanClose())
                {
                    if (_isComponentJob)
                    {
                        // Messenger delivers by message type and token, so recipients registered
                        // for a string under _parentId receive the job id before the entity below.
                        Messenger.Default.Send(_jobId, _parentId);
                    }
                    // Recipients registered for the ScheduleTask type under the same token receive
                    // the edited entity.
                    Messenger.Default.Send(ResourceDetails.Entity, _parentId);
                    CloseAfterSave();
                }
                RemoveIsBusy();
            }
        }
        #endregion Command handlers

        #region Change tracking handlers (Only if voilent save is required)

        /// <summary>
        /// Subscribed in Refresh, so every property change on ResourceDetails re-evaluates
        /// AddCommand.
        /// </summary>
        private void ResourceDetails_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }

        #endregion Change tracking handlers (Only if voilent save is required)

        #region Core member overrides

        protected override void Refresh(object parameter)
        {
            MaintenanceAttributeLookup lastSelectedJobIntervalType = null;
            // A parameter that is not this dictionary type leaves all defaults in place, including
            // a null JobResources.
            var inputParameters = parameter as Dictionary<string, object>;
            var startVesselID = string.Empty;
            ScheduleTask JobResources = null;
            bool isRunningHours = false;
            bool isRevolutions = false;
            bool isEvents = false;
            bool isCalendar = false;
            int maxvalue = 0;
            string calendarType = null;
            string calendarTypeID = null;
            string startComponentID = string.Empty;

            if (inputParameters != null)
            {
                // Indexing throws if a key is missing. The Convert calls turn a null value into an
                // empty string, false or 0, while the direct (bool) and ScheduleTask casts need
                // the stored value to be of that type.
                startVesselID = System.Convert.ToString(inputParameters["VesselId"]);
                startComponentID = System.Convert.ToString(inputParameters["ComponentId"]);
                JobResources = (ScheduleTask)inputParameters["JobResourceDetailsKey"];

                if (JobResources != null)
                {
                    ComponentName = JobResources.ComponentName;
                }
                _hasHodApproved = System.Convert.ToBoolean(inputParameters["HasHodApproved"]);
                _parentId = System.Convert.ToString(inputParameters["ParentId"]);
                _isCompletionDateChanged = (bool)inputParameters["IsCompletionDateChangedKey"];
                maxvalue = System.Convert.ToInt32(inputParameters["MaxValueKey"]);

                if (inputParameters["SelectedJobKeyIntervalKey"] != null)
                {
                    lastSelectedJobIntervalType = (MaintenanceAttributeLookup)inputParameters["SelectedJobKeyIntervalKey"];
                }
                isCalendar = (bool)inputParameters["IsCalendarKey"];

                isRunningHours = (bool)inputParameters["IsRunningHoursKey"];

                isRevolutions = (bool)inputParameters["IsRevolutionsKey"];

                isEvents = (bool)inputParameters["IsEventsKey"];

                calendarType = System.Convert.ToString(inputParameters["CalendarTypeKey"]);
                calendarTypeID = System.Convert.ToString(inputParameters["CalendarTypeIdKey"]);

                _jobId = System.Convert.ToString(inputParameters["JobId"]);
                _isComponentJob = (bool)inputParameters["IsComponentJobKey"];

            }

            bool isJobIntervalTypeChanged = false;

            // On a repeat Refresh the interval type is compared with the newly passed one; a
            // difference sets isJobIntervalTypeChanged for the staff tab. If the current type is
            // set but no new one is passed, the current type is kept.
            if (_selectedJobIntervalType != null)
            {
                if (lastSelectedJobIntervalType != null
                    && _selectedJobIntervalType.AttributeId != lastSelectedJobIntervalType.AttributeId)
                {
                    isJobIntervalTypeChanged = true;
                    _selectedJobIntervalType = lastSelectedJobIntervalType;
                }
            }
            else
            {
                _selectedJobIntervalType = lastSelectedJobIntervalType;
            }

            // With JobResources present and a blank PstId, a fresh ScheduleTask copies only PtrId
            // and the three counter flags. Otherwise JobResources itself is wrapped, which is null
            // when no parameters were passed. Example: PstId "" gives a new task; any non-blank
            // PstId edits the passed task directly.
            ResourceDetails = JobResources != null
                && string.IsNullOrWhiteSpace(JobResources.PstId)
                ? new ScheduleTaskViewModel(new ScheduleTask()
                {
                    PtrId = JobResources.PtrId,
                    IsEventCounter = JobResources.IsEventCounter,
                    IsRevolutionCounter = JobResources.IsRevolutionCounter ,
                    IsRunningHoursCounter = JobResources.IsRunningHoursCounter},
                NavigationContext, false, null)
                : new ScheduleTaskViewModel(JobResources,
                NavigationContext, false, null);
            ResourceDetails.SetPreviousState();
            // Gives the entity a non-null TaskSparePart list before the tabs receive
            // ResourceDetails.
            if (ResourceDetails != null && ResourceDetails.Entity != null)
            {
                ResourceDetails.Entity.TaskSparePart = ResourceDetails.Entity.TaskSparePart ?? new List<TaskSparePart>();
            }

            ResourceDetails.PropertyChanged += ResourceDetails_PropertyChanged;

            // Both tabs share ResourceDetails. Their OnPropertiesChanged callback re-queries
            // AddCommand, so edits inside a tab can enable Add. The staff tab also receives the
            // interval flags, counter flags, max value and calendar values read above.
            Items = new TabCollectionViewModel(NavigationContext,
                new JobResourceRequiredStaffTabViewModel(NavigationContext, true, ResourceDetails,
                _selectedJobIntervalType, isJobIntervalTypeChanged, isCalendar, isRunningHours,
                isRevolutions, isEvents, _isCompletionDateChanged, maxvalue, _hasHodApproved, calendarType, calendarTypeID)
                {
                    OnPropertiesChanged = this.RaiseCommandChanges,
                },
                new JobResourceRequiredSpareTabViewModel(NavigationContext, true, startVesselID, startComponentID, ResourceDetails)
                {
                    OnPropertiesChanged = this.RaiseCommandChanges,
                });
            if (Items != null && Items.Any())
            {
                // The tabs receive the same parameter dictionary this method read.
                Items.Refresh(parameter);
            }
        }
        public override void RaiseCommandChanges()
        {
            // Reading AddCommand creates the command if needed, so this check never skips the
            // requery.
            if (AddCommand != null)
            {
                AddCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            // Clearing the interval type makes the next Refresh treat the passed one as the first,
            // so isJobIntervalTypeChanged stays false.
            if (_selectedJobIntervalType != null)
            {
                _selectedJobIntervalType = null;
            }
            if (_addCommand != null)
            {
                _addCommand = null;
            }
            if (Items != null)
            {
                // The tabs are cleaned up before Items is dropped; Add would throw on a null Items
                // until Refresh runs again.
                Items.Cleanup();
                Items = null;
            }
            base.Cleanup();
        }

        #endregion Core member overrides
    }
}
