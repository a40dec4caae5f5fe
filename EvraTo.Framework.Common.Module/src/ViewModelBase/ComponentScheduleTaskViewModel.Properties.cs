/*
 * Holds the bindable state of a component schedule task view model: interval choices, counter and
 * calendar values, approvers, departments, ranks, attachments and condition-monitoring images.
 * Each setter stores its value through MvvmLight's Set, which raises PropertyChanged and returns
 * true only when the new value differs from the stored one. Most side effects are gated on that
 * result, so assigning an equal value runs no hook. Edits reach the rest of the view model through
 * On...Changed hooks. Some selection setters also copy a chosen lookup's identifier or description
 * into entity-facing properties such as ResponsibleDepartmentId, ApproverRankId and
 * ResponsibleRankId. Three setters also refresh extra info and mark the wrapper conditionally
 * dirty.
 */
#region Imports

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Data.PropertyGrid;
using Telerik.Windows.Controls.DataVisualization.Charting;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Documents.FormatProviders.Html;
using VershipContracts = EvraTo.Contracts;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
using EvraTo.Contracts.Custom.Vessel;

using CefSharp;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ComponentScheduleTaskViewModel : BaseEntityWrapper<ComponentScheduleTask>
    {

        #region Events
        #endregion
        #region Variables
        #endregion

        #region Properties

        /// <summary>
        /// Get/Set the JobSurveyCode
        /// </summary>
        public string JobSurveyCode
        {
            get
            {
                return _jobSurveyCode;
            }
            set
            {
                // Set returns true only when the code really changes, so SetExtraInfoValue and
                // AddConditionalIsDirty run once per real edit. Reassigning the same string, or
                // null over null, refreshes nothing and leaves the dirty state as it was. Extra
                // info is refreshed first, so it already reflects the new code when the dirty step
                // runs.
                if (Set(() => JobSurveyCode, ref _jobSurveyCode, value) == true)
                {
                    SetExtraInfoValue();
                    AddConditionalIsDirty();
                }
            }
        }

        /// <summary>
        /// Get/Set the ExternalContractorRequired
        /// </summary>
        public bool ExternalContractorRequired
        {
            get
            {
                return _externalContractorRequired;
            }
            set
            {
                // This setter gates extra info and the dirty step the same way JobSurveyCode does.
                // It does not touch ExternalContractorNotRequired, so whoever sets these flags
                // must keep the pair consistent. Here both can be true at once.
                if (Set(() => ExternalContractorRequired, ref _externalContractorRequired, value) == true)
                {
                    SetExtraInfoValue();
                    AddConditionalIsDirty();
                }
            }
        }

        /// <summary>
        /// Get/Set the ExternalContractorNotRequired
        /// </summary>
        public bool ExternalContractorNotRequired
        {
            get
            {
                return _externalContractorNotRequired;
            }
            set
            {
                // Mirror of ExternalContractorRequired with its own field. Flipping it from false
                // to true runs SetExtraInfoValue and then AddConditionalIsDirty. Setting true
                // again runs neither.
                if (Set(() => ExternalContractorNotRequired, ref _externalContractorNotRequired, value) == true)
                {
                    SetExtraInfoValue();
                    AddConditionalIsDirty();
                }
            }
        }

        /// <summary>
        ///For Next interval Type RadComboBox Visibility
        /// </summary>
        public bool IsNextIntervalTypeVisible
        {
            get
            {
                return _isNextIntervalTypeVisible;
            }
            set
            {
                // Plain notifying storage for the combo box visibility. No other property in this
                // class part reads or writes it, so bindings see it change only when a caller
                // assigns it.
                Set(() => IsNextIntervalTypeVisible, ref _isNextIntervalTypeVisible, value);
            }
        }

        /// <summary>
        /// Get/Set the IsLoaded
        /// </summary>
        public bool IsLoaded
        {
            get
            {
                return _isLoaded;
            }
            set
            {
                // Only stores the value and notifies. Assigning true does not start any loading by
                // itself.
                Set(() => IsLoaded, ref _isLoaded, value);
            }
        }

        /// <summary>
        /// Get the IsApproversListLoaded
        /// </summary>
        public bool IsApproversListLoaded
        {
            // Has no setter, so bindings can only read it. This property raises no change
            // notification of its own.
            get
            {
                return _isApproversListLoaded;
            }
        }

        /// <summary>
        /// Get/Set the CanUpdateIntervalType
        /// </summary>
        public bool CanUpdateIntervalType
        {
            get
            {
                return _canUpdateIntervalType;
            }
            set
            {
                // Only gates editing of the interval type. It does not reset SelectedJobInterval
                // or JobIntervalTypeList when it changes.
                Set(() => CanUpdateIntervalType, ref _canUpdateIntervalType, value);
            }
        }

        /// <summary>
        /// Get/Set the CalendarType
        /// </summary>
        public string CalendarType
        {
            get
            {
                return _calendarType;
            }
            set
            {
                // CalendarType and CalendarTypeId are stored independently, so setting one never
                // updates the other.
                Set(() => CalendarType, ref _calendarType, value);
            }
        }

        /// <summary>
        /// Get/Set the CalendarTypeId
        /// </summary>
        public string CalendarTypeId
        {
            get
            {
                return _calendarTypeId;
            }
            set
            {
                Set(() => CalendarTypeId, ref _calendarTypeId, value);
            }
        }

        /// <summary>
        /// Get/Set the MaxIntervalValue
        /// </summary>
        public int MaxIntervalValue
        {
            get
            {
                return _maxIntervalValue;
            }
            set
            {
                // Stored and notified only. None of these setters clamp Calendar, Counter or the
                // running-hours values against it.
                Set(() => MaxIntervalValue, ref _maxIntervalValue, value);
            }
        }

        /// <summary>
        /// Running hours from value.
        /// </summary>
        public int? RunningHoursForm
        {
            get
            {
                return _runningHoursForm;
            }
            set
            {
                // Unlike RunningHoursFromValue, this nullable value runs no change hook. Nullable
                // values compare by value, so null over null, or 5 over 5, raises nothing.
                Set(() => RunningHoursForm, ref _runningHoursForm, value);
            }
        }

        /// <summary>
        /// Running hours to value.
        /// </summary>
        public int? RunningHoursTo
        {
            get
            {
                return _runningHoursTo;
            }
            set
            {
                // Counterpart of RunningHoursForm with the same plain storage. Nothing here keeps
                // it at or above RunningHoursForm.
                Set(() => RunningHoursTo, ref _runningHoursTo, value);
            }
        }

        /// <summary>
        /// Get/Set the Revolution
        /// </summary>
        public int? Revolution
        {
            get
            {
                return _revolution;
            }
            set
            {
                // Plain nullable storage, kept apart from RevolutionValue, which is the property
                // that carries a change hook.
                Set(() => Revolution, ref _revolution, value);
            }
        }

        /// <summary>
        /// Get/Set the Events
        /// </summary>
        public int? Events
        {
            get
            {
                return _events;
            }
            set
            {
                // Plain nullable storage, kept apart from EventsValue, which is the property that
                // calls OnEventsValueChanged.
                Set(() => Events, ref _events, value);
            }
        }

        /// <summary>
        /// Get/Set the IsMappedToMountingComponent
        /// </summary>
        public bool IsMappedToMountingComponent
        {
            get
            {
                return _isMappedToMountingComponent;
            }
            set
            {
                Set(() => IsMappedToMountingComponent, ref _isMappedToMountingComponent, value);
            }
        }

        /// <summary>
        /// Get/Set the IsApproverRequired
        /// </summary>
        public bool IsApproverRequired
        {
            get
            {
                return _isApproverRequired;
            }
            set
            {
                // Stored flag only. Setting it to false does not clear SelectedApprover or
                // ApproverRankId.
                Set(() => IsApproverRequired, ref _isApproverRequired, value);
            }
        }

        /// <summary>
        /// Get/Set the CalenderValue
        /// </summary>
        public int? CalenderValue
        {
            get
            {
                return _calenderValue;
            }
            set
            {
                // CalenderValue, spelled as it stands, is separate from Calendar. Only Calendar's
                // setter calls OnCalendarChanged.
                Set(() => CalenderValue, ref _calenderValue, value);
            }
        }

        /// <summary>
        /// Get/Set the CounterValue
        /// </summary>
        public int? CounterValue
        {
            get
            {
                return _counterValue;
            }
            set
            {
                // Separate from Counter, whose setter alone calls OnCounterChanged.
                Set(() => CounterValue, ref _counterValue, value);
            }
        }

        /// <summary>
        /// Get/Set the IsCounterBased
        /// </summary>
        public bool IsCounterBased
        {
            get
            {
                return _isCounterBased;
            }
            set
            {
                // The mode flags IsCounterBased, IsCalendarBased, IsCalendarVsSingleCounter,
                // IsMultipleCounter and IsRunningHoursRange are set independently. No setter here
                // clears the others, so several can be true together unless callers set them as a
                // group.
                Set(() => IsCounterBased, ref _isCounterBased, value);
            }
        }

        /// <summary>
        /// Get/Set the IsCalendarBased
        /// </summary>
        public bool IsCalendarBased
        {
            get
            {
                return _isCalendarBased;
            }
            set
            {
                Set(() => IsCalendarBased, ref _isCalendarBased, value);
            }
        }

        /// <summary>
        /// Get/Set the IsCalendarVsSingleCounter
        /// </summary>
        public bool IsCalendarVsSingleCounter
        {
            get
            {
                return _isCalendarVsSingleCounter;
            }
            set
            {
                Set(() => IsCalendarVsSingleCounter, ref _isCalendarVsSingleCounter, value);
            }
        }

        /// <summary>
        /// Get/Set the IsMultipleCounter
        /// </summary>
        public bool IsMultipleCounter
        {
            get
            {
                return _isMultipleCounter;
            }
            set
            {
                Set(() => IsMultipleCounter, ref _isMultipleCounter, value);
            }
        }

        /// <summary>
        /// Get/Set the IsRunningHoursRange
        /// </summary>
        public bool IsRunningHoursRange
        {
            get
            {
                return _isRunningHoursRange;
            }
            set
            {
                Set(() => IsRunningHoursRange, ref _isRunningHoursRange, value);
            }
        }

        /// <summary>
        /// Get/Set the ApproversList
        /// </summary>
        public SpecialisedObservableCollection<Lookup> ApproversList
        {
            get
            {
                return _approversList;
            }
            set
            {
                // Only replacing the collection reference passes through this setter and notifies.
                // Adding or removing items in the current collection does not.
                Set(() => ApproversList, ref _approversList, value);
            }
        }

        /// <summary>
        /// Get/Set the JobsList
        /// </summary>
        public SpecialisedObservableCollection<JobsToTriggerViewModel> JobsList
        {
            get
            {
                return _jobsList;
            }
            set
            {
                // As with ApproversList, only assigning a new collection instance runs Set.
                Set(() => JobsList, ref _jobsList, value);
            }
        }

        /// <summary>
        /// Get/Set the CBMStandardList
        /// </summary>
        public SpecialisedObservableCollection<CBMTaskConditionViewModel> CBMStandardList
        {
            get
            {
                return _cBMStandardList;
            }
            set
            {
                // Reference-level notification only. Changes to items inside the collection do not
                // pass through here.
                Set(() => CBMStandardList, ref _cBMStandardList, value);
            }
        }

        /// <summary>
        /// Get/Set the PtrId
        /// </summary>
        public string PtrId
        {
            get
            {
                return _ptrId;
            }
            set
            {
                Set(() => PtrId, ref _ptrId, value);
            }
        }

        /// <summary>
        /// Get/Set the SelectedJobType
        /// </summary>
        public BaseViewModel SelectedJobType
        {
            get
            {
                return _selectedJobType;
            }
            set
            {
                // Typed as BaseViewModel, so any view model can be held here. No cast or check is
                // made on assignment.
                Set(() => SelectedJobType, ref _selectedJobType, value);
            }
        }

        /// <summary>
        /// Get/Set the DepartmentList
        /// </summary>
        public List<Lookup> DepartmentList
        {
            get
            {
                return _departmentList;
            }
            set
            {
                // A List<T> raises no collection events, so bindings see new departments only when
                // a new list is assigned, not when items are added to the current one.
                Set(() => DepartmentList, ref _departmentList, value);
            }
        }

        /// <summary>
        /// Get/Set the RankLookup
        /// </summary>
        public MarineRankLookupControlViewModel RankLookup
        {
            get
            {
                return _rankLookup;
            }
            set
            {
                Set(() => RankLookup, ref _rankLookup, value);
            }
        }

        /// <summary>
        /// Get/Set the SelectedStandardId
        /// </summary>
        public string SelectedStandardId
        {
            get
            {
                return _selectedStandardId;
            }
            set
            {
                // The changing hook runs before Set with the incoming value, even when it equals
                // the current one, so it can still read the old _selectedStandardId.
                // OnSelectedStandardIdChanged then runs only after a real change has been stored.
                OnSelectedStandardIdChanging(value);

                if (Set(() => SelectedStandardId, ref _selectedStandardId, value) == true)
                {
                    OnSelectedStandardIdChanged();
                }
            }
        }

        /// <summary>
        /// Get/Set the Items
        /// </summary>
        public object Items
        {
            get
            {
                return _items;
            }
            set
            {
                // Typed as object, so any items source can be bound. Reassigning the same
                // reference raises nothing.
                Set(() => Items, ref _items, value);
            }
        }

        /// <summary>
        /// Get/Set the Attachments
        /// </summary>
        public DocumentDetailCollectionViewModel Attachments
        {
            get
            {
                return _attachments;
            }
            set
            {
                // Swapping the whole attachments view model notifies bindings. Edits inside the
                // current instance do not go through this setter.
                Set(() => Attachments, ref _attachments, value);
            }
        }

        /// <summary>
        /// Get/Set the IsItemsAdded
        /// </summary>
        public bool IsItemsAdded
        {
            get
            {
                return _isItemsAdded;
            }
            set
            {
                Set(() => IsItemsAdded, ref _isItemsAdded, value);
            }
        }

        /// <summary>
        /// Get/Set the VibrationImage
        /// </summary>
        public object VibrationImage
        {
            get
            {
                return _vibrationImage;
            }
            set
            {
                // Typed as object, so the image source kind is not checked here.
                Set(() => VibrationImage, ref _vibrationImage, value);
            }
        }

        /// <summary>
        /// Get/Set the IsImageChanged
        /// </summary>
        public bool IsImageChanged
        {
            get
            {
                return _isImageChanged;
            }
            set
            {
                // ImagePath sets this to true whenever the path changes. Nothing in this class
                // part sets it back to false.
                Set(() => IsImageChanged, ref _isImageChanged, value);
            }
        }

        /// <summary>
        /// Get/Set the ImagePath
        /// </summary>
        public string ImagePath
        {
            get
            {
                return _imagePath;
            }
            set
            {
                // Any change of path, including to null, raises IsImageChanged. For example, "a"
                // to "b" sets the flag, and assigning "b" again leaves it untouched because Set
                // reports no change.
                if (Set(() => ImagePath, ref _imagePath, value) == true)
                {
                    IsImageChanged = true;
                }
            }
        }

        /// <summary>
        /// Get/Set the PreviousImageId
        /// </summary>
        public string PreviousImageId
        {
            get
            {
                return _previousImageId;
            }
            set
            {
                // Stored as given. ImagePath does not update it when a new path is chosen.
                Set(() => PreviousImageId, ref _previousImageId, value);
            }
        }


        /// <summary>
        /// Get/Set the PreviousImageEttId
        /// </summary>
        public string PreviousImageEttId
        {
            get
            {
                return _previousImageEttId;
            }
            set
            {
                // Stored alongside PreviousImageId and likewise not touched by ImagePath.
                Set(() => PreviousImageEttId, ref _previousImageEttId, value);
            }
        }

        /// <summary>
        /// Get/Set the ThermographicImages
        /// </summary>
        public object ThermographicImages
        {
            get
            {
                return _thermographicImages;
            }
            set
            {
                // Held as object, like VibrationImage. Swapping it only notifies bindings.
                Set(() => ThermographicImages, ref _thermographicImages, value);
            }
        }

        /// <summary>
        /// Get/Set the Counter
        /// </summary>
        public int? Counter
        {
            get
            {
                return _counter;
            }
            set
            {
                // OnCounterChanged runs only on a real change. For example, null to 5 calls it,
                // and 5 to 5 does not.
                if (Set(() => Counter, ref _counter, value) == true)
                {
                    OnCounterChanged();
                }
            }
        }

        /// <summary>
        /// Get/Set the Calendar
        /// </summary>
        public int? Calendar
        {
            get
            {
                return _calendar;
            }
            set
            {
                // OnCalendarChanged follows the same rule: it runs for null to 30 or 30 to 60, but
                // not for 30 to 30.
                if (Set(() => Calendar, ref _calendar, value) == true)
                {
                    OnCalendarChanged();
                }
            }
        }

        /// <summary>
        /// Get/Set the RunningHoursFromValue
        /// </summary>
        public int? RunningHoursFromValue
        {
            get
            {
                return _runningHoursFromValue;
            }
            set
            {
                if (Set(() => RunningHoursFromValue, ref _runningHoursFromValue, value) == true)
                {
                    // OnRunningHoursFromValueChanged runs only when the lower bound actually
                    // changes, including when it is cleared to null.
                    OnRunningHoursFromValueChanged();
                }
            }
        }

        /// <summary>
        /// Get/Set the RunningHoursToValue
        /// </summary>
        public int? RunningHoursToValue
        {
            get
            {
                return _runningHoursToValue;
            }
            set
            {
                if (Set(() => RunningHoursToValue, ref _runningHoursToValue, value) == true)
                {
                    // OnRunningHoursToValueChanged runs only when the upper bound actually
                    // changes. No ordering against the lower bound is enforced in this setter.
                    OnRunningHoursToValueChanged();
                }
            }
        }

        /// <summary>
        /// Get/Set the RunningHoursValue
        /// </summary>
        public int? RunningHoursValue
        {
            get
            {
                return _runningHoursValue;
            }
            set
            {
                if (Set(() => RunningHoursValue, ref _runningHoursValue, value) == true)
                {
                    // OnRunningHoursValueChanged runs only when the single running-hours value
                    // changes.
                    OnRunningHoursValueChanged();
                }
            }
        }

        /// <summary>
        /// Get/Set the RevolutionValue
        /// </summary>
        public int? RevolutionValue
        {
            get
            {
                return _revolutionValue;
            }
            set
            {
                if (Set(() => RevolutionValue, ref _revolutionValue, value) == true)
                {
                    // OnRevolutionValueChanged runs only on a real change. The separate Revolution
                    // property is not touched here.
                    OnRevolutionValueChanged();
                }
            }
        }

        /// <summary>
        /// Get/Set the EventsValue
        /// </summary>
        public int? EventsValue
        {
            get
            {
                return _eventsValue;
            }
            set
            {
                if (Set(() => EventsValue, ref _eventsValue, value) == true)
                {
                    // OnEventsValueChanged runs only on a real change. The separate Events
                    // property is not touched here.
                    OnEventsValueChanged();
                }
            }
        }

        /// <summary>
        /// Get/Set the CounterBasedList
        /// </summary>
        public List<Lookup> CounterBasedList
        {
            get
            {
                return _counterBasedList;
            }
            set
            {
                // A plain List, so bindings see new counter options only when a new list is
                // assigned.
                Set(() => CounterBasedList, ref _counterBasedList, value);
            }
        }

        /// <summary>
        /// Get/Set the CalendarBasedList
        /// </summary>
        public List<Lookup> CalendarBasedList
        {
            get
            {
                return _calendarBasedList;
            }
            set
            {
                Set(() => CalendarBasedList, ref _calendarBasedList, value);
            }
        }

        /// <summary>
        /// Get/Set the SelectedCounter
        /// </summary>
        public Lookup SelectedCounter
        {
            get
            {
                return _selectedCounter;
            }
            set
            {
                if (Set(() => SelectedCounter, ref _selectedCounter, value) == true)
                {
                    // Selecting the same lookup reference again does not call
                    // OnSelectedCounterChanged.
                    OnSelectedCounterChanged();
                }
            }
        }
        /// <summary>
        /// Event description text. OnEventDescriptionChanged runs only when the text differs, so
        /// re-entering the same text raises nothing. Whether the field is shown is controlled by
        /// the separate IsDecriptionOfEventVisible flag.
        /// </summary>
        public string DescriptionOfEvent
        {
            get
            {
                return _descriptionOfEvent;
            }
            set
            {
                if (Set(() => DescriptionOfEvent, ref _descriptionOfEvent, value) == true)
                {
                    OnEventDescriptionChanged();
                }
            }
        }

        /// <summary>
        /// Get/Set the SelectedCalendar
        /// </summary>
        public Lookup SelectedCalendar
        {
            get
            {
                return _selectedCalendar;
            }
            set
            {
                if (Set(() => SelectedCalendar, ref _selectedCalendar, value) == true)
                {
                    // OnSelectedCalendarChanged runs only when a different lookup, or null, is
                    // selected.
                    OnSelectedCalendarChanged();
                }
            }
        }

        /// <summary>
        /// Collection of job interval types
        /// </summary>
        public SpecialisedObservableCollection<MaintenanceAttributeLookup> JobIntervalTypeList
        {
            get
            {
                return _jobIntervalTypeList;
            }
            set
            {
                // Reassigning the list notifies. It does not reset SelectedJobInterval.
                Set(() => JobIntervalTypeList, ref _jobIntervalTypeList, value);
            }
        }

        /// <summary>
        /// Get IsInViewMode
        /// </summary>
        public bool IsInViewMode
        {
            get
            {
                return this._isInViewMode;
            }
            set
            {
                // OnIsInViewModeChanged runs only when the mode actually flips, so setting the
                // same mode twice runs the hook once.
                if (Set(() => IsInViewMode, ref _isInViewMode, value) == true)
                {
                    OnIsInViewModeChanged();
                }
            }
        }

        /// <summary>
        /// Get/Set the CanUpdateIntervalValues
        /// </summary>
        public bool CanUpdateIntervalValues
        {
            get
            {
                return _canUpdateIntervalValues;
            }
            set
            {
                // Edit-permission flag for the interval values. It only notifies and does not
                // reset any value.
                Set(() => CanUpdateIntervalValues, ref _canUpdateIntervalValues, value);
            }
        }

        #region IsValidJob

        /// <summary>
        /// Holds the latest validity result for the job as plain storage. IsCorrectData copies it
        /// only when CheckCorrectData is called.
        /// </summary>
        public bool IsValidJob
        {
            get
            {
                return _isValidJob;
            }
            set
            {
                Set(() => IsValidJob, ref _isValidJob, value);
            }
        }

        #endregion

        /// <summary>
        /// Get/Set the IsCorrectData
        /// </summary>
        public bool IsCorrectData
        {
            get
            {
                return _isCorrectData;
            }
            set
            {
                Set(() => IsCorrectData, ref _isCorrectData, value);
            }
        }

        /// <summary>
        /// Sets IsCorrectData from the job's last validation result.
        /// </summary>
        public void CheckCorrectData()
        {
            // Takes a one-time snapshot, so later changes to IsValidJob do not reach IsCorrectData
            // until this runs again. If both already match, Set sees an equal value and raises
            // nothing.
            IsCorrectData = IsValidJob;
        }

        /// <summary>
        /// Get/Set the SelectedResponsibleDepartment
        /// </summary>
        public Lookup SelectedResponsibleDepartment
        {
            get
            {
                return _selectedResponsibleDepartment;
            }
            set
            {
                if (Set(() => SelectedResponsibleDepartment, ref _selectedResponsibleDepartment, value) == true)
                {
                    // A null selection is skipped, so clearing the selection leaves
                    // ResponsibleDepartmentId and ResponsibleDepartment at their previous values.
                    if (_selectedResponsibleDepartment != null)
                    {
                        this.ResponsibleDepartmentId = this._selectedResponsibleDepartment.Identifier;
                        this.ResponsibleDepartment = this._selectedResponsibleDepartment.Description;
                        // Called after both the id and the description are assigned, so the hook
                        // sees the new pair together.
                        this.OnResponsibleDepartmentIdChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Get/Set the SelectedJobInterval
        /// </summary>
        public MaintenanceAttributeLookup SelectedJobInterval
        {
            get
            {
                return _selectedJobInterval;
            }
            set
            {
                if (Set(() => SelectedJobInterval, ref _selectedJobInterval, value) == true)
                {
                    // OnSelectedJobIntervalChanged runs only when a different interval lookup, or
                    // null, is chosen.
                    OnSelectedJobIntervalChanged();
                }
            }
        }

        /// <summary>
        /// Get/Set the SelectedApprover
        /// </summary>
        public Lookup SelectedApprover
        {
            get
            {
                return _selectedApprover;
            }
            set
            {
                if (Set(() => SelectedApprover, ref _selectedApprover, value) == true)
                {
                    // As with the department, a null approver leaves ApproverRankId at its
                    // previous value instead of clearing it.
                    if (_selectedApprover != null)
                    {
                        this.ApproverRankId = this._selectedApprover.Identifier;
                    }
                }
            }
        }

        /// <summary>
        /// Get/Set the IsEvents
        /// </summary>
        public bool IsEvents
        {
            get
            {
                return _isEvents;
            }
            set
            {
                // Plain flag, independent of Events and EventsValue.
                Set(() => IsEvents, ref _isEvents, value);
            }
        }

        /// <summary>
        /// Get/Set the IsRevolution
        /// </summary>
        public bool IsRevolution
        {
            get
            {
                return _isRevolution;
            }
            set
            {
                // Plain flag, independent of Revolution and RevolutionValue.
                Set(() => IsRevolution, ref _isRevolution, value);
            }
        }

        /// <summary>
        /// Get/Set the IsRunningHours
        /// </summary>
        public bool IsRunningHours
        {
            get
            {
                return _isRunningHours;
            }
            set
            {
                // Plain flag, independent of RunningHoursValue and the running-hours range values.
                Set(() => IsRunningHours, ref _isRunningHours, value);
            }
        }

        #region IsScheduleTaskCritical

        /// <summary>
        /// Get/Set the IsScheduleTaskCritical
        /// </summary>
        public bool IsScheduleTaskCritical
        {
            get
            {
                return _isScheduleTaskCritical;
            }
            set
            {
                // Mirrors the new value into IsCritical only on a real change. An assignment to
                // IsCritical elsewhere does not flow back here.
                if (Set(() => IsScheduleTaskCritical, ref _isScheduleTaskCritical, value) == true)
                {
                    this.IsCritical = value;
                }
            }
        }

        #endregion

        /// <summary>
        /// Get/Set the IsMessengerRegistered
        /// </summary>
        public bool IsMessengerRegistered
        {
            get
            {
                return _isMessengerRegistered;
            }
            set
            {
                // Only records the state. It does not register or unregister any messenger
                // recipient itself.
                Set(() => IsMessengerRegistered, ref _isMessengerRegistered, value);
            }
        }

        /// <summary>
        /// Get/Set the OilSourceId
        /// </summary>
        public string OilSourceId
        {
            get
            {
                return _oilSourceId;
            }
            set
            {
                if (Set(() => OilSourceId, ref _oilSourceId, value) == true)
                {
                    // OnOilSourceIdChanged runs only when the source id differs, including when it
                    // is cleared to null.
                    OnOilSourceIdChanged();
                }
            }
        }

        /// <summary>
        /// Get/Set the SelectedOilGrade
        /// </summary>
        public BaseScrollItem<Lookup> SelectedOilGrade
        {
            get
            {
                return _selectedOilGrade;
            }
            set
            {
                if (Set(() => SelectedOilGrade, ref _selectedOilGrade, value) == true)
                {
                    // OnSelectedOilGradeChanged runs only when a different scroll item, or null,
                    // is selected.
                    OnSelectedOilGradeChanged();
                }
            }
        }

        /// <summary>
        /// Get/Set the AnalyseCompanyId
        /// </summary>
        public string AnalyseCompanyId
        {
            get
            {
                return _analyseCompanyId;
            }
            set
            {
                if (Set(() => AnalyseCompanyId, ref _analyseCompanyId, value) == true)
                {
                    // OnAnalyseCompanyIdChanged runs only when the company id actually changes.
                    OnAnalyseCompanyIdChanged();
                }
            }
        }

        /// <summary>
        /// Get/Set the ParametersList
        /// </summary>
        public object ParametersList
        {
            get
            {
                return _parametersList;
            }
            set
            {
                // Held as object, so the parameter source type is not checked on assignment.
                Set(() => ParametersList, ref _parametersList, value);
            }
        }

        /// <summary>
        /// Get/Set the IsTriggeredJob
        /// </summary>
        public bool IsTriggeredJob
        {
            get
            {
                return _isTriggeredJob;
            }
            set
            {
                // Plain flag. Setting it does not change JobsList.
                Set(() => IsTriggeredJob, ref _isTriggeredJob, value);
            }
        }

        /// <summary>
        /// Get/Set the SelectedResponsibility
        /// </summary>
        public BaseScrollItem<SearchCrewRankResponse> SelectedResponsibility
        {
            get
            {
                return _selectedResponsibility;
            }
            set
            {
                if (Set(() => SelectedResponsibility, ref _selectedResponsibility, value) == true)
                {
                    // Both the rank description and the rank id come from the selected item's
                    // entity, so they always change together.
                    if (value != null && value.Entity != null)
                    {
                        this.ResponsibleRank = value.Entity.RankDescription;
                        this.ResponsibleRankId = value.Entity.RankId;
                    }
                    else
                    {
                        // Unlike the department and approver setters, a null item or a null entity
                        // clears both rank fields. This keeps a stale rank from surviving a
                        // cleared selection.
                        this.ResponsibleRank = null;
                        this.ResponsibleRankId = null;
                    }
                }
            }
        }

        /// <summary>
        /// Get/Set the IsDecriptionOfEventVisible
        /// </summary>
        public bool IsDecriptionOfEventVisible
        {
            get
            {
                return _isDecriptionOfEventVisible;
            }
            set
            {
                // Visibility flag for the event description, spelled as it stands. It is
                // independent of DescriptionOfEvent.
                Set(() => IsDecriptionOfEventVisible, ref _isDecriptionOfEventVisible, value);
            }
        }

        #endregion
    }
}
