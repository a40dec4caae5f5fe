/*
 * Holds the state and commands for one step of a wizard that records completed work, sharing a
 * ReportWorkOrderViewModel (SharedData) with the wizard's other steps. The view binds to its
 * properties: counter-reading collections for the component and its parent, lookup lists, selected
 * symptoms, work-done date and visibility flags. Several setters keep derived state in step, for
 * example recomputing ShowOtherGroupBox or clearing the timeline reason on SharedData. Commands
 * are created lazily on first read. The constructor registers two messenger handlers, builds
 * DetailsView and SelectedSymptoms, sets the edit flags, and then starts loading the step's data
 * without waiting for it to finish.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.View;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportWorkDone
{
    public partial class JobDescriptionWizardStepViewModel : WizardStepViewModel<ReportWorkOrderViewModel>
    {
        #region Fields
        private string _parentComponentId;
        private bool _showAmberInfoIcon;
        private bool _isReadingAvailable;
        private CounterReadingCollectionViewModel _hoursList;
        private CounterReadingCollectionViewModel _revolutionList;
        private CounterReadingCollectionViewModel _eventsList;
        private JobDescriptionDetailViewModel _detailsView;
        private UserMenuItem _selectedVessel;
        private List<Lookup> _conditionsList;
        private List<Lookup> _symptomsList;
        private List<Lookup> _reasonsList;
        private JobHoursDetailCollectionViewModel _hoursDetailCollection;
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        private ComponentSearchResponseViewModel _componentDetail;
        private DateTime? _workDoneDate;
        private bool _showChangeInTimeline;
        private bool _isReadOnly;
        private bool _isEdit;
        private SpecialisedObservableCollection<SymptomsWrapper<Lookup>> _symptoms;
        private SpecialisedObservableCollection<Lookup> _selectedSymptoms;
        private bool _showOtherSymptoms;
        private string _otherSymptoms;
        private string _officeJobDescription;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private bool _isChangeInTimelineRequired;
        private bool _isAssociatedJobAvailable;
        /// <summary>
        /// Cached result of IsReadingAvailable OR IsAssociatedJobAvailable; only those two setters
        /// recompute it, and ShowOtherGroupBox has no setter of its own.
        /// </summary>
        private bool _showOtherGroupBox;
        private WorkPlanningHeaderDetailResponse _workPlanningHeaderDetail;
        private bool _captureWorkDoneTime;
        /// <summary>
        /// These display flags, _hasMultipleCounter, _parentComponentName and
        /// _showChildComponentReadings are exposed through getter-only properties, so only code
        /// inside the class can change them, and whatever assigns them must also raise
        /// PropertyChanged.
        /// </summary>
        private bool _showRunningHours;
        private bool _showRevolution;
        private bool _showEvents;
        private bool _hasMultipleCounter;
        private string _parentComponentName;
        private bool _showChildComponentReadings;
        /// <summary>
        /// The parent lists sit beside HoursList, RevolutionList and EventsList so the parent
        /// component's readings can be bound separately from the component's own.
        /// </summary>
        private CounterReadingCollectionViewModel _parentHoursList;
        private CounterReadingCollectionViewModel _parentRevolutionList;
        private CounterReadingCollectionViewModel _parentEventsList;

        /// <summary>
        /// Each command field stays null until its property is first read and is then reused, so
        /// the view and any CanExecute refresh always act on one instance.
        /// </summary>
        private RelayCommand<string> _removeSymptomCommand;
        private RelayCommand _updateOfficeJobDescriptionCommand;
        public RelayCommand _navigateComponentDetailCommand;
        private RelayCommand _viewHistoryOfRemarksAndFindingsCommand;
        private RelayCommand _viewWorkPlanningJobDetailsCommand;
        private RelayCommand _mapJsaCommand;
        private RelayCommand _toggleRunningHoursCommand;
        private RelayCommand _toggleRevolutionCommand;
        private RelayCommand _toggleEventsCommand;
        #endregion

        #region Properties
        public bool ShowAmberInfoIcon
        {
            get { return _showAmberInfoIcon; }
            set { Set(() => ShowAmberInfoIcon, ref _showAmberInfoIcon, value); }
        }

        public bool IsReadingAvailable
        {
            get { return _isReadingAvailable; }
            set
            {
                // Set returns true only when the value actually changed, so assigning the current
                // value neither recomputes nor re-raises ShowOtherGroupBox.
                if (Set(() => IsReadingAvailable, ref _isReadingAvailable, value))
                {
                    // Example: readings false and associated job true gives true; setting
                    // IsAssociatedJobAvailable to false afterwards gives false and notifies the
                    // view.
                    _showOtherGroupBox = IsReadingAvailable || IsAssociatedJobAvailable;
                    RaisePropertyChanged(() => ShowOtherGroupBox);
                }
            }
        }

        public CounterReadingCollectionViewModel HoursList
        {
            get { return _hoursList; }
            set { Set(() => HoursList, ref _hoursList, value); }
        }

        public CounterReadingCollectionViewModel RevolutionList
        {
            get { return _revolutionList; }
            set { Set(() => RevolutionList, ref _revolutionList, value); }
        }

        public CounterReadingCollectionViewModel EventsList
        {
            get { return _eventsList; }
            set { Set(() => EventsList, ref _eventsList, value); }
        }

        /// <summary>
        /// Assigned once in the constructor before any data loading starts, so bindings to it find
        /// an object from the start.
        /// </summary>
        public JobDescriptionDetailViewModel DetailsView
        {
            get { return _detailsView; }
            set { Set(() => DetailsView, ref _detailsView, value); }
        }

        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set { Set(() => SelectedVessel, ref _selectedVessel, value); }
        }

        /// <summary>
        /// These are plain List instances, so only replacing the whole list notifies the view;
        /// adding or removing items in place does not refresh bindings.
        /// </summary>
        public List<Lookup> ConditionsList
        {
            get { return _conditionsList; }
            set { Set(() => ConditionsList, ref _conditionsList, value); }
        }

        public List<Lookup> SymptomsList
        {
            get { return _symptomsList; }
            set { Set(() => SymptomsList, ref _symptomsList, value); }
        }

        public List<Lookup> ReasonsList
        {
            get { return _reasonsList; }
            set { Set(() => ReasonsList, ref _reasonsList, value); }
        }

        public JobHoursDetailCollectionViewModel HoursDetailCollection
        {
            get { return _hoursDetailCollection; }
            set { Set(() => HoursDetailCollection, ref _hoursDetailCollection, value); }
        }

        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get { return _componentHierarchy; }
            set { Set(() => ComponentHierarchy, ref _componentHierarchy, value); }
        }

        public ComponentSearchResponseViewModel ComponentDetail
        {
            get { return _componentDetail; }
            set { Set(() => ComponentDetail, ref _componentDetail, value); }
        }

        public DateTime? WorkDoneDate
        {
            get { return _workDoneDate; }
            set
            {
                // OnWorkDoneDateChange runs only on a real change, so setting the same date twice
                // triggers it once.
                if (Set(() => WorkDoneDate, ref _workDoneDate, value))
                {
                    OnWorkDoneDateChange();
                }
            }
        }

        public bool ShowChangeInTimeline
        {
            get { return _showChangeInTimeline; }
            set
            {
                if (Set(() => ShowChangeInTimeline, ref _showChangeInTimeline, value))
                {
                    // Turning the timeline change off clears the reason and its comment on the
                    // shared model, so a reason chosen earlier is not kept. The null check covers
                    // a step built without shared data.
                    if (!ShowChangeInTimeline && SharedData != null)
                    {
                        SharedData.SelectedReason = null;
                        SharedData.CommentForReason = null;
                    }
                }
            }
        }

        /// <summary>
        /// Starts equal to the constructor's isEdit argument, so an edit session opens read-only.
        /// </summary>
        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set { Set(() => IsReadOnly, ref _isReadOnly, value); }
        }

        public bool IsEdit
        {
            get { return _isEdit; }
            set { Set(() => IsEdit, ref _isEdit, value); }
        }

        /// <summary>
        /// Symptoms holds wrapped lookups for display, while SelectedSymptoms holds plain Lookup
        /// items; the constructor creates only SelectedSymptoms.
        /// </summary>
        public SpecialisedObservableCollection<SymptomsWrapper<Lookup>> Symptoms
        {
            get { return _symptoms; }
            set { Set(() => Symptoms, ref _symptoms, value); }
        }

        public SpecialisedObservableCollection<Lookup> SelectedSymptoms
        {
            get { return _selectedSymptoms; }
            set { Set(() => SelectedSymptoms, ref _selectedSymptoms, value); }
        }

        public bool ShowOtherSymptoms
        {
            get { return _showOtherSymptoms; }
            set { Set(() => ShowOtherSymptoms, ref _showOtherSymptoms, value); }
        }

        public string OtherSymptoms
        {
            get { return _otherSymptoms; }
            // A changed text calls RaiseCommandChanges so command states can be re-evaluated;
            // assigning the same text does nothing.
            set { if (Set(() => OtherSymptoms, ref _otherSymptoms, value)) { RaiseCommandChanges(); } }
        }

        public string OfficeJobDescription
        {
            get { return _officeJobDescription; }
            set { Set(() => OfficeJobDescription, ref _officeJobDescription, value); }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        public bool IsChangeInTimelineRequired
        {
            get { return _isChangeInTimelineRequired; }
            set { Set(() => IsChangeInTimelineRequired, ref _isChangeInTimelineRequired, value); }
        }

        public bool IsAssociatedJobAvailable
        {
            get { return _isAssociatedJobAvailable; }
            set
            {
                // Mirrors the IsReadingAvailable setter so that whichever flag changes,
                // ShowOtherGroupBox reflects both.
                if (Set(() => IsAssociatedJobAvailable, ref _isAssociatedJobAvailable, value))
                {
                    _showOtherGroupBox = IsReadingAvailable || IsAssociatedJobAvailable;
                    RaisePropertyChanged(() => ShowOtherGroupBox);
                }
            }
        }

        /// <summary>
        /// Read-only; its value comes only from the two setters above and starts false until one of
        /// them changes.
        /// </summary>
        public bool ShowOtherGroupBox
        {
            get { return _showOtherGroupBox; }
        }

        public WorkPlanningHeaderDetailResponse WorkPlanningHeaderDetail
        {
            get { return _workPlanningHeaderDetail; }
            set { Set(() => WorkPlanningHeaderDetail, ref _workPlanningHeaderDetail, value); }
        }

        public bool CaptureWorkDoneTime
        {
            get { return _captureWorkDoneTime; }
            set { Set(() => CaptureWorkDoneTime, ref _captureWorkDoneTime, value); }
        }

        /// <summary>
        /// Getter-only, like the flags after it; the toggle commands below are the visible entry
        /// points for changing these sections.
        /// </summary>
        public bool ShowRunningHours
        {
            get { return _showRunningHours; }
        }

        public bool ShowRevolution
        {
            get { return _showRevolution; }
        }

        public bool ShowEvents
        {
            get { return _showEvents; }
        }

        public bool HasMultipleCounter
        {
            get { return _hasMultipleCounter; }
        }

        public string ParentComponentName
        {
            get { return _parentComponentName; }
        }

        public bool ShowChildComponentReadings
        {
            get { return _showChildComponentReadings; }
        }

        /// <summary>
        /// Unlike the parent name and visibility flag, these collections have public setters with
        /// change notification, so a whole list can be swapped in.
        /// </summary>
        public CounterReadingCollectionViewModel ParentHoursList
        {
            get { return _parentHoursList; }
            set { Set(() => ParentHoursList, ref _parentHoursList, value); }
        }

        public CounterReadingCollectionViewModel ParentRevolutionList
        {
            get { return _parentRevolutionList; }
            set { Set(() => ParentRevolutionList, ref _parentRevolutionList, value); }
        }

        public CounterReadingCollectionViewModel ParentEventsList
        {
            get { return _parentEventsList; }
            set { Set(() => ParentEventsList, ref _parentEventsList, value); }
        }

        public RelayCommand<string> RemoveSymptomCommand
        {
            // RemoveSymptomCommand takes a string parameter from the view, and its enabled state
            // is decided by CanRemoveSelectedSymptom.
            get { return _removeSymptomCommand ?? (_removeSymptomCommand = new RelayCommand<string>(RemoveSelectedSymptom, CanRemoveSelectedSymptom)); }
        }

        public RelayCommand UpdateOfficeJobDescriptionCommand
        {
            // Has a can-execute predicate, so its enabled state changes only when the command's
            // CanExecuteChanged is raised.
            get { return _updateOfficeJobDescriptionCommand ?? (_updateOfficeJobDescriptionCommand = new RelayCommand(NavigateUpdateOfficeJobDescription, CanNavigateUpdateOfficeJobDescription)); }
        }

        public RelayCommand NavigateComponentDetailCommand
        {
            // Created without a can-execute predicate, so MvvmLight treats it as always enabled;
            // the same holds for the history, job-details and toggle commands.
            get { return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail)); }
        }

        public RelayCommand ViewHistoryOfRemarksAndFindingsCommand
        {
            get { return _viewHistoryOfRemarksAndFindingsCommand ?? (_viewHistoryOfRemarksAndFindingsCommand = new RelayCommand(ViewHistoryOfRemarksAndFindings)); }
        }

        public RelayCommand ViewWorkPlanningJobDetailsCommand
        {
            get { return _viewWorkPlanningJobDetailsCommand ?? (_viewWorkPlanningJobDetailsCommand = new RelayCommand(ViewWorkPlanningJobDetails)); }
        }

        public RelayCommand MapJsaCommand
        {
            // Gated by CanMapJsa; the selected job safety item arrives later through the "LinkJSA"
            // message registered in the constructor.
            get { return _mapJsaCommand ?? (_mapJsaCommand = new RelayCommand(MapJsa, CanMapJsa)); }
        }

        public RelayCommand ToggleRunningHoursCommand
        {
            get { return _toggleRunningHoursCommand ?? (_toggleRunningHoursCommand = new RelayCommand(ToggleRunningHours)); }
        }

        public RelayCommand ToggleRevolutionCommand
        {
            get { return _toggleRevolutionCommand ?? (_toggleRevolutionCommand = new RelayCommand(ToggleRevolutions)); }
        }

        public RelayCommand ToggleEventsCommand
        {
            get { return _toggleEventsCommand ?? (_toggleEventsCommand = new RelayCommand(ToggleEvents)); }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Passes the fixed title "RWD Details" and the page ID to the base wizard step, which also
        /// receives the shared report model and the action used to refresh commands.
        /// </summary>
        public JobDescriptionWizardStepViewModel(INavigationContext context, Action raiseCommandChangesAction, ReportWorkOrderViewModel sharedData, UserMenuItem selectedVessel, bool isEdit)
            : base(context, "RWD Details", raiseCommandChangesAction, sharedData, WizardPageID.ReportWorkDone_JobDescription)
        {
            // Only WorkOrderHistoryLogViewModel messages sent with this step's ID as token reach
            // OnCopyRemarksAndFindings, keeping other instances' messages apart.
            Messenger.Default.Register<WorkOrderHistoryLogViewModel>(this, ID, OnCopyRemarksAndFindings);
            // A separate token, ID plus "LinkJSA", routes job-detail messages to AddJsaItem so
            // they never reach the remarks handler above.
            Messenger.Default.Register<JsaJobDetailResponseViewModel>(this, ID + "LinkJSA", AddJsaItem);

            // DetailsView is built here, before IsEdit is assigned, so it takes the isEdit
            // argument rather than the property.
            DetailsView = new JobDescriptionDetailViewModel(NavigationContext, true, isEdit);
            // Created before loading starts, so symptom selections have a collection to go into
            // even before the data arrives.
            SelectedSymptoms = new SpecialisedObservableCollection<Lookup>(context);
            SelectedVessel = selectedVessel;
            IsEdit = isEdit;
            // IsReadOnly takes the same value as IsEdit here; the two can diverge later because
            // each has its own setter.
            IsReadOnly = isEdit;
            // The task is kept in a local and not awaited, so the constructor returns while
            // loading may still be running, and callers cannot observe its completion or its
            // exceptions through this object.
            Task details = GetStepDetails();
        }
        #endregion
    }
}
