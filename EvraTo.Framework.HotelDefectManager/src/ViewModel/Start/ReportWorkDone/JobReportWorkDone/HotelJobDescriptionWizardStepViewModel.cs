/*
 * Runs one page of the wizard for reporting work done on a hotel job. The page collects the done
 * date, remark, before and after conditions, observed symptoms, rank man-hours and counter
 * readings, plus a reason when the done date is far from the due date. The constructor takes the
 * work order view model as SharedData, restores edit-mode values, starts loading the condition,
 * symptom and reason lookups without awaiting them, and sends a selection message. Setting
 * WorkDoneDate runs OnWorkDoneDateChange, which starts a counter reading fetch for new reports
 * and, whenever shared data exists, recomputes ShowChangeInTimeline from global settings.
 * CanGoNext folds every field rule into one flag, Validate adds minimum-length alerts, and GoNext
 * writes the page's state back into SharedData and its entity. Symptom wrappers report each toggle
 * to SetNumberOfSymptomsSelected, which rebuilds SelectedSymptoms, and Cleanup releases every
 * child view model.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.HotelDefectManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Converters;
using EvraTo.Framework.HotelDefectManager.ViewModel.Data;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.ReportWorkDone.JobReportWorkDone
{
    /// <summary>
    /// Passes "Description &amp; Details" and the caller's HDMReportWorkOrderViewModel to the
    /// wizard step base. Most rules here read and write that shared object, exposed as SharedData,
    /// rather than local state.
    /// </summary>
    [Obsolete]
    public class HotelJobDescriptionWizardStepViewModel : WizardStepViewModel<HDMReportWorkOrderViewModel>
    {
        /// <summary>
        /// Goes false when a counter fetch starts. It becomes true only when that fetch returns
        /// rows and at least one counter type is shown on the work order.
        /// </summary>
        private bool _isReadingAvailable;
        /// <summary>
        /// Holds the running-hours rows for the current done date as Most Recent, Present and
        /// Previous entries sorted by SortOrder. A new collection is built after each successful
        /// fetch.
        /// </summary>
        private HotelCounterReadingCollectionViewModel _hoursList;
        /// <summary>
        /// Holds the revolutions rows, built the same way as the running-hours rows.
        /// </summary>
        private HotelCounterReadingCollectionViewModel _revolutionList;
        /// <summary>
        /// Holds the events rows, built the same way as the running-hours rows.
        /// </summary>
        private HotelCounterReadingCollectionViewModel _eventsList;
        /// <summary>
        /// A child detail view whose VesselGuidelines GoNext copies into SharedData. In design mode
        /// it is replaced by a parameterless instance.
        /// </summary>
        private HotelJobDescriptionDetailViewModel _detailsView;
        private UserMenuItem _selectedVessel;
        /// <summary>
        /// The three lookup lists arrive asynchronously from the vessel service. Each stays null
        /// until its request finishes, and stays unchanged if the request is cancelled.
        /// </summary>
        private List<Lookup> _conditionsList;
        private List<Lookup> _symptomsList;
        private List<Lookup> _reasonsList;
        /// <summary>
        /// Holds the per-rank man-hour rows. The collection is given RaiseValuesChanged as its
        /// change callback, which keeps SharedData.TotalManHours in step with the rows.
        /// </summary>
        private HotelJobHoursDetailCollectionViewModel _hoursDetailCollection;
        /// <summary>
        /// Within this class, only the design-time constructor fills the hierarchy and the
        /// component detail.
        /// </summary>
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        private ComponentSearchResponseViewModel _componentDetail;
        /// <summary>
        /// Null means no date has been chosen, which blocks Next. New reports start with null, and
        /// edit mode copies the stored date in the constructor.
        /// </summary>
        private DateTime? _workDoneDate;
        private bool _showChangeInTimeline;
        /// <summary>
        /// Starts equal to the isEdit argument and drops to false when a counter fetch begins.
        /// </summary>
        private bool _isReadOnly;
        private bool _isEdit;
        /// <summary>
        /// Selectable wrappers built from SymptomsList. SelectedSymptoms, below, is derived from
        /// the ticked wrappers rather than set from outside this class.
        /// </summary>
        private SpecialisedObservableCollection<SymptomsWrapper<Lookup>> _symptoms;
        private SpecialisedObservableCollection<Lookup> _selectedSymptoms;
        /// <summary>
        /// True while the "Other" wrapper is ticked. While it is true, CanGoNext needs non-blank
        /// OtherSymptoms text.
        /// </summary>
        private bool _showOtherSymptoms;
        /// <summary>
        /// Free text for the "Other" symptom. It is set to null when "Other" is unticked.
        /// </summary>
        private string _otherSymptoms;
        /// <summary>
        /// The job guideline and description joined for display. NavigateUpdateOfficeJobDescription
        /// hands this text to the planned maintenance navigation.
        /// </summary>
        private string _officeJobDescription;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        /// <summary>
        /// False in edit mode. A shown timeline prompt then no longer makes the reason and its
        /// comment mandatory.
        /// </summary>
        private bool _isChangeInTimelineRequired;

        /// <summary>
        /// The command fields below are filled lazily on first read of their properties. Cleanup
        /// resets the update-description and component-detail commands but not the remove-symptom
        /// command.
        /// </summary>
        private RelayCommand<string> _removeSymptomCommand;
        private RelayCommand _updateOfficeJobDescriptionCommand;

        public bool IsReadingAvailable
        {
            // MvvmLight's Set assigns the field and raises PropertyChanged only when the value
            // differs, and it returns whether it did. The plain properties in this class rely on
            // that for binding.
            get => _isReadingAvailable;
            set => Set(() => IsReadingAvailable, ref _isReadingAvailable, value);
        }

        /// <summary>
        /// Cleared in place when a new counter fetch starts, then replaced by a new collection once
        /// the fetch returns rows.
        /// </summary>
        public HotelCounterReadingCollectionViewModel HoursList
        {
            get => _hoursList;
            set => Set(() => HoursList, ref _hoursList, value);
        }

        public HotelCounterReadingCollectionViewModel RevolutionList
        {
            get => _revolutionList;
            set => Set(() => RevolutionList, ref _revolutionList, value);
        }

        public HotelCounterReadingCollectionViewModel EventsList
        {
            get => _eventsList;
            set => Set(() => EventsList, ref _eventsList, value);
        }

        /// <summary>
        /// Set in the constructor with the isEdit argument. Cleanup calls its Cleanup and then sets
        /// it to null.
        /// </summary>
        public HotelJobDescriptionDetailViewModel DetailsView
        {
            get => _detailsView;
            set => Set(() => DetailsView, ref _detailsView, value);
        }

        /// <summary>
        /// The vessel menu item given to the constructor. It is passed on to component navigation
        /// and cleared in Cleanup.
        /// </summary>
        public UserMenuItem SelectedVessel
        {
            get => _selectedVessel;
            set => Set(() => SelectedVessel, ref _selectedVessel, value);
        }

        /// <summary>
        /// Filled by GetWorkOrderConditions. CanGoNext checks the chosen values on SharedData, not
        /// this list.
        /// </summary>
        public List<Lookup> ConditionsList
        {
            get => _conditionsList;
            set => Set(() => ConditionsList, ref _conditionsList, value);
        }

        /// <summary>
        /// The raw symptom lookups. Assigning this list does not rebuild Symptoms;
        /// GetWorkOrderSymptoms does that right after its request returns.
        /// </summary>
        public List<Lookup> SymptomsList
        {
            get => _symptomsList;
            set => Set(() => SymptomsList, ref _symptomsList, value);
        }

        /// <summary>
        /// Filled by GetWorkOrderReasons. CanGoNext checks the chosen SharedData.SelectedReason
        /// instead of this list.
        /// </summary>
        public List<Lookup> ReasonsList
        {
            get => _reasonsList;
            set => Set(() => ReasonsList, ref _reasonsList, value);
        }

        /// <summary>
        /// New reports need at least one row here with ManHours above zero. GoNext replaces the
        /// entity's rank list with these rows' entities.
        /// </summary>
        public HotelJobHoursDetailCollectionViewModel HoursDetailCollection
        {
            get => _hoursDetailCollection;
            set => Set(() => HoursDetailCollection, ref _hoursDetailCollection, value);
        }

        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get => _componentHierarchy;
            set => Set(() => ComponentHierarchy, ref _componentHierarchy, value);
        }

        /// <summary>
        /// Supplies the SystemAreaId for NavigateComponentDetail, which does nothing while this is
        /// null.
        /// </summary>
        public ComponentSearchResponseViewModel ComponentDetail
        {
            get => _componentDetail;
            set => Set(() => ComponentDetail, ref _componentDetail, value);
        }

        public DateTime? WorkDoneDate
        {
            get => _workDoneDate;
            set
            {
                if (Set(() => WorkDoneDate, ref _workDoneDate, value))
                {
                    // The done date change only runs on a real change, because Set returns false
                    // for an equal value. Setting the same date again does not refetch readings.
                    OnWorkDoneDateChange();
                }
            }
        }

        /// <summary>
        /// Computed by OnWorkDoneDateChange from the gap between the due date and the done date.
        /// When true, the reason fields are visible and, for new reports, mandatory.
        /// </summary>
        public bool ShowChangeInTimeline
        {
            get => _showChangeInTimeline;
            set
            {
                // Hiding the timeline prompt discards any reason and comment already entered, so
                // stale values are not submitted.
                if (Set(() => ShowChangeInTimeline, ref _showChangeInTimeline, value))
                {
                    if (!ShowChangeInTimeline)
                    {
                        if (SharedData != null)
                        {
                            SharedData.SelectedReason = null;
                            SharedData.CommentForReason = null;
                        }
                    }
                }
            }
        }

        public bool IsReadOnly
        {
            get => _isReadOnly;
            set => Set(() => IsReadOnly, ref _isReadOnly, value);
        }

        /// <summary>
        /// Separates editing a stored report from creating one. It disables the remove-symptom and
        /// update-description commands, drops the man-hour rule, restores stored symptoms, and
        /// stops date changes from refetching readings or clearing the reason.
        /// </summary>
        public bool IsEdit
        {
            get => _isEdit;
            set => Set(() => IsEdit, ref _isEdit, value);
        }

        public SpecialisedObservableCollection<SymptomsWrapper<Lookup>> Symptoms
        {
            get => _symptoms;
            set => Set(() => Symptoms, ref _symptoms, value);
        }

        /// <summary>
        /// The ticked symptom lookups, in lookup order. CanGoNext needs at least one, and GoNext
        /// matches the entity's symptom rows against this list by identifier.
        /// </summary>
        public SpecialisedObservableCollection<Lookup> SelectedSymptoms
        {
            get => _selectedSymptoms;
            set => Set(() => SelectedSymptoms, ref _selectedSymptoms, value);
        }

        public bool ShowOtherSymptoms
        {
            get => _showOtherSymptoms;
            set => Set(() => ShowOtherSymptoms, ref _showOtherSymptoms, value);
        }

        public string OtherSymptoms
        {
            get => _otherSymptoms;
            set
            {
                if (Set(() => OtherSymptoms, ref _otherSymptoms, value))
                {
                    // The free-text symptom is part of the CanGoNext rules, so command state must
                    // be refreshed on every edit.
                    RaiseCommandChanges();
                }
            }
        }

        public string OfficeJobDescription
        {
            get => _officeJobDescription;
            set => Set(() => OfficeJobDescription, ref _officeJobDescription, value);
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
        }

        /// <summary>
        /// Set in the constructor to the inverse of isEdit when shared data exists; otherwise it
        /// keeps its default of false.
        /// </summary>
        public bool IsChangeInTimelineRequired
        {
            get => _isChangeInTimelineRequired;
            set => Set(() => IsChangeInTimelineRequired, ref _isChangeInTimelineRequired, value);
        }

        /// <summary>
        /// The command parameter is a symptom lookup identifier, and running the command unticks
        /// the matching wrapper.
        /// </summary>
        public RelayCommand<string> RemoveSymptomCommand => _removeSymptomCommand ?? (_removeSymptomCommand = new RelayCommand<string>(RemoveSelectedSymptom, CanRemoveSelectedSymptom));
        public RelayCommand UpdateOfficeJobDescriptionCommand => _updateOfficeJobDescriptionCommand ?? (_updateOfficeJobDescriptionCommand = new RelayCommand(NavigateUpdateOfficeJobDescription, CanNavigateUpdateOfficeJobDescription));

        /// <summary>
        /// The backing field for the lazy command below. Cleanup resets it, so a later read builds
        /// a fresh command.
        /// </summary>
        public RelayCommand _navigateComponentDetailCommand;
        /// <summary>
        /// No CanExecute is supplied, so the command stays enabled. NavigateComponentDetail checks
        /// ComponentDetail and SharedData itself.
        /// </summary>
        public RelayCommand NavigateComponentDetailCommand => _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail));
        /// <summary>
        /// The body reads SharedData, which comes from the sharedData argument handed to the base
        /// constructor. With a null sharedData, the lookup, man-hour and date setup is skipped and
        /// only the null-entity selection message is sent.
        /// </summary>
        public HotelJobDescriptionWizardStepViewModel(INavigationContext context, Action raiseCommandChangesAction, HDMReportWorkOrderViewModel sharedData, UserMenuItem selectedVessel, bool isEdit) : base(context, "Description & Details", raiseCommandChangesAction, sharedData, 1)
        {
            // DetailsView is built here, before IsEdit is assigned, so it takes the isEdit
            // argument rather than the property.
            DetailsView = new HotelJobDescriptionDetailViewModel(NavigationContext, true, isEdit);
            // Created before any lookup can load, so SetNumberOfSymptomsSelected has a list to
            // fill when edit-mode symptoms are restored.
            SelectedSymptoms = new SpecialisedObservableCollection<Lookup>(context);
            SelectedVessel = selectedVessel;
            IsEdit = isEdit;
            // Edit mode starts read-only. Only a counter fetch sets this back to false, and edit
            // mode starts no fetch from date changes, so it stays true there.
            IsReadOnly = isEdit;
            if (SharedData != null)
            {
                // Only new reports must give a reason for a change in timeline.
                IsChangeInTimelineRequired = !isEdit;
                if (isEdit)
                {
                    // In edit mode, setting the date triggers OnWorkDoneDateChange. It skips the
                    // counter fetch and reset and only recomputes the timeline prompt.
                    WorkDoneDate = SharedData.WorkDoneDate;
                }
                // Rank rows come from the stored entity, and TotalManHours is seeded from their
                // sum. For example, rows of 2 and 3.5 hours give 5.5.
                if (SharedData.Entity != null)
                {
                    HoursDetailCollection = new HotelJobHoursDetailCollectionViewModel(NavigationContext, RaiseValuesChanged, SharedData.Entity);
                    // .Value throws if the sum is null. Sum over nullable values returns 0 when
                    // empty, so this applies only if ManHours is a non-nullable type wrapped
                    // otherwise.
                    SharedData.TotalManHours = (float)HoursDetailCollection.Where(x => x.Entity != null).Sum(x => x.Entity.ManHours).Value;
                }
                else
                {
                    // Without an entity, the rank collection gets a null entity and TotalManHours
                    // is left as it was.
                    HoursDetailCollection = new HotelJobHoursDetailCollectionViewModel(NavigationContext, RaiseValuesChanged, null);
                }
                // The guideline and description are joined on separate lines. A null part becomes
                // empty text in the concatenation.
                OfficeJobDescription = SharedData.JobGuidelineText + Environment.NewLine + SharedData.JobDescription;
                // The lookups are loaded in the background and not awaited, so the constructor
                // returns before the lists arrive.
                var task = GetDropDownsValues();
                // This selection message is sent with the step's context ID, and with a null
                // entity when there is no shared data.
                Messenger.Default.Send(new SelectionMessage<HDMReportWorkOrder>(SharedData.Entity, NavigationContext.ID, null));
            }
            else
            {
                // Without shared data, no lookup, date or man-hour setup happens; only this
                // message goes out.
                Messenger.Default.Send(new SelectionMessage<HDMReportWorkOrder>(null, NavigationContext.ID, null));
            }
        }

        /// <summary>
        /// This constructor is for the designer only, and it fills sample data only in design mode.
        /// </summary>
        public HotelJobDescriptionWizardStepViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "Description & Details", null, null, 1)
        {
            // Outside design mode, this constructor leaves every property at its default with
            // SharedData null. CanGoNext then returns true and GoNext does nothing.
            if (IsInDesignMode)
            {
                // A separate design context is created for the sample child view models built
                // below.
                var context = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();

                SelectedVessel = new UserMenuItem
                {
                    DisplayText = "SAMPLE VESSEL - 1000",
                    Identifier = "GLAS000001",
                    UserMenuItemType = UserMenuItemType.Vessel
                };

                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>()
                {
                    new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse {Name = "MAIN PROPULSION & MANVOURING SYSTEM" }, context),
                    new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse {Name = "Main Propulsion Engine (Slow Speed)" }, context),
                    new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse {Name = "Main Engine" }, context)
                };

                ComponentDetail = new ComponentSearchResponseViewModel(context)
                {
                    ComponentName = "Main Engine",
                    ComponentPosition = "ER",
                    MakerName = "HYUNDAI Heavy Industries Co., Ltd.",
                    Model = "6S60MC-C8"
                };

                ConditionsList = new List<Lookup>()
                {
                    new Lookup { Description = "Excellent", Identifier = "E" },
                    new Lookup { Description = "Good", Identifier = "G" }
                };

                SymptomsList = new List<Lookup>()
                {
                    new Lookup { Description = "Unstable Operation", Identifier = "GLAS00000002" },
                    new Lookup { Description = "Vibration", Identifier = "GLAS00000003" },
                    new Lookup { Description = "Other", Identifier = "GLAS00000011" }
                };

                ReasonsList = new List<Lookup>()
                {
                    new Lookup { Description = "Dry Dock", Identifier = "D" }
                };

                // SharedData is assigned here directly because the base received null for it.
                // Every sample step below that reads SharedData depends on this assignment.
                SharedData = new HDMReportWorkOrderViewModel(new HDMReportWorkOrder
                {
                    JobName = "Check Length and Remarks",
                    ComponentName = "Main Engine",
                    DueDate = DateTime.Now,
                    DueInterval = 6,
                    DueDateIntervalType = "Months",
                    Remark = "3/E\n03/0902017\nPermission received from Supervisor by phone today.",
                    CommentForReason = "Test\nDry dock",
                    WorkDoneDate = DateTime.Now,
                    AfterConditionId = "E",
                    BeforeConditionId = "G",
                    ReasonId = "D",
                    JobType = "Adjust",
                    ApproverRank = "Chief Engineer",
                    OfficeApprovalRequired = true,
                    WorkOrderSymptoms = new List<HDMReportWorkOrderSymptom>
                    {
                        new HDMReportWorkOrderSymptom
                        {
                            PwsId = "GLAS00000002",
                            SymptomDescription = "Unstable Operation"
                        },
                        new HDMReportWorkOrderSymptom
                        {
                            PwsId = "GLAS00000003",
                            SymptomDescription = "Unstable Operation"
                        },
                        new HDMReportWorkOrderSymptom
                        {
                            PwsId = "GLAS00000011",
                            SymptomDescription = "Other",
                            Comment = "other symptom"
                        }
                    }
                }, context);
                // Setting the date after SharedData exists runs OnWorkDoneDateChange as a new
                // report. That clears SharedData.SelectedReason and CommentForReason and
                // recomputes ShowChangeInTimeline before the sample readings below are written.
                WorkDoneDate = DateTime.Now;
                // The sample readings put 45000 between a previous 44000 ten days back and a most
                // recent 46000 ten days ahead. When running hours are shown, CanGoNext accepts
                // this through its between-readings branch, even though the rise of 1000 exceeds
                // the daily limit's 250.
                SharedData.RunningHoursReading = 45000;
                SharedData.MostRecentDate = DateTime.Now.AddDays(10);
                SharedData.MostRecentReading = 46000;
                SharedData.PreviousDate = DateTime.Now.AddDays(-10);
                SharedData.PreviousReading = 44000;
                // Forced to true after the computed value, so the reason fields appear in the
                // designer whatever the gap is.
                ShowChangeInTimeline = true;

                // A parameterless collection. The Any check keeps the sum from running when the
                // collection has no rows.
                HoursDetailCollection = new HotelJobHoursDetailCollectionViewModel();
                if (HoursDetailCollection != null && HoursDetailCollection.Any())
                {
                    // Design mode fills ShoreStaffManHours, while the runtime paths fill
                    // TotalManHours. The int cast drops any fractional part, so 7.5 hours would
                    // become 7.
                    SharedData.ShoreStaffManHours = (int)HoursDetailCollection.Where(x => x.Entity != null).Sum(x => x.Entity.ManHours).Value;
                }
                // Written to the backing field, so no PropertyChanged is raised for this text.
                _officeJobDescription = "1. Completed the job by today.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.";
                _officeJobDescription += "1. Completed the job by today.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.";
                _officeJobDescription += "1. Completed the job by today.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.";
                // Builds the wrappers the same way as GetWorkOrderSymptoms, with every wrapper
                // unticked and reporting toggles to SetNumberOfSymptomsSelected.
                if (SymptomsList != null)
                {
                    Symptoms = new SpecialisedObservableCollection<SymptomsWrapper<Lookup>>(NavigationContext,
                        SymptomsList.Select(x => new SymptomsWrapper<Lookup>
                        {
                            IsSelected = false,
                            Symptom = x,
                            OnSelected = SetNumberOfSymptomsSelected
                        }));
                }
                // Unlike GetWorkOrderSymptoms, this restore does not check IsEdit, so the sample
                // symptoms are ticked in the designer.
                if (SharedData != null && SharedData.Entity != null && SharedData.Entity.WorkOrderSymptoms != null && SharedData.Entity.WorkOrderSymptoms.Any())
                {
                    foreach (var symptom in SharedData.Entity.WorkOrderSymptoms)
                    {
                        // FirstOrDefault().IsSelected throws if a stored symptom id is missing
                        // from the lookup list.
                        Symptoms.Where(x => x.Symptom.Identifier == symptom.PwsId).FirstOrDefault().IsSelected = true;
                        // Ticking the Other wrapper first makes SetNumberOfSymptomsSelected show
                        // the text box, then the stored comment fills it. A toggle made while
                        // Other is unticked sets OtherSymptoms to null, so this order matters.
                        if (symptom.PwsId == EnumsHelper.GetKeyValue(WorkOrderSymptom.OTHER))
                        {
                            ShowOtherSymptoms = true;
                            OtherSymptoms = symptom.Comment;
                        }
                    }
                }
                // The detail view is replaced by its parameterless design instance.
                DetailsView = new HotelJobDescriptionDetailViewModel();
            }
        }

        /// <summary>
        /// Copies the page into SharedData and SharedData.Entity in this order: done date, trimmed
        /// texts, symptom rows matched by PwsId, rank rows, then vessel guidelines.
        /// </summary>
        public override void GoNext()
        {
            if (SharedData != null)
            {
                // .Value assumes a done date has been set, which CanGoNext enforces before Next.
                // The time part is dropped so that only the calendar date is stored.
                SharedData.WorkDoneDate = WorkDoneDate.Value.Date;
                // Blank text becomes null and other text is trimmed, so "  Fixed leak  " is stored
                // as "Fixed leak". The reason comment on the next line follows the same rule.
                SharedData.Remark = !string.IsNullOrWhiteSpace(SharedData.Remark) ? SharedData.Remark.Trim() : null;
                SharedData.CommentForReason = !string.IsNullOrWhiteSpace(SharedData.CommentForReason) ? SharedData.CommentForReason.Trim() : null;

                // A cleared symptom that is stored (it has an HwsId) stays in the list flagged
                // IsDeleted, so the save asks the server to delete it; one not yet stored is dropped.
                // A symptom ticked again is unflagged. Existing entries matched by PwsId are kept,
                // and a kept Other entry takes the current text.
                if (SharedData.Entity.WorkOrderSymptoms != null)
                {
                    // Example: stored rows A (with an HwsId) and B (without one), and the
                    // selection is now B and C. A is flagged deleted and kept, B is unflagged and
                    // kept, and C is added further down. With SelectedSymptoms null, every row is
                    // flagged.
                    SharedData.Entity.WorkOrderSymptoms.ForEach(s => s.IsDeleted = SelectedSymptoms == null || !SelectedSymptoms.Any(x => x.Identifier == s.PwsId));
                    SharedData.Entity.WorkOrderSymptoms.RemoveAll(s => s.IsDeleted && string.IsNullOrWhiteSpace(s.HwsId));
                    // This summary stands when nothing is selected. When symptoms are selected, it
                    // is rebuilt after new rows are added.
                    SharedData.SymptomsObserved = string.Join(", ", SharedData.Entity.WorkOrderSymptoms.Where(x => !x.IsDeleted).Select(x => x.SymptomDescription));
                }
                if (SelectedSymptoms != null && SelectedSymptoms.Any())
                {
                    // Entity is dereferenced without a null check, so Next with selected symptoms
                    // expects SharedData.Entity to be present.
                    if (SharedData.Entity.WorkOrderSymptoms == null)
                    {
                        // A report with no symptom rows yet gets a fresh list, so new selections
                        // can be added.
                        SharedData.Entity.WorkOrderSymptoms = new List<HDMReportWorkOrderSymptom>();
                    }
                    // The Other flag and text are copied onto SharedData together with the rows.
                    SharedData.ShowOtherSymptom = ShowOtherSymptoms;
                    SharedData.OtherSymptoms = OtherSymptoms;
                    foreach (var symptom in SelectedSymptoms)
                    {
                        // Rows are matched by PwsId, so a symptom that already has a row is not
                        // added a second time.
                        var hdmSymptom = SharedData.Entity.WorkOrderSymptoms.FirstOrDefault(s => s.PwsId == symptom.Identifier);

                        if (hdmSymptom == null)
                        {
                            // New rows carry the work order's HrwId and no HwsId. The RemoveAll
                            // above uses the missing HwsId to drop unsaved rows once they are
                            // unticked.
                            HDMReportWorkOrderSymptom workOrderSymptom = new HDMReportWorkOrderSymptom
                            {
                                HrwId = SharedData.HrwId,
                                PwsId = symptom.Identifier,
                                SymptomDescription = symptom.Description,
                                Comment = symptom.Identifier == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.WorkOrderSymptom.OTHER) ? OtherSymptoms : null
                            };
                            SharedData.Entity.WorkOrderSymptoms.Add(workOrderSymptom);
                        }
                        else if (symptom.Identifier == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.WorkOrderSymptom.OTHER))
                        {
                            hdmSymptom.Comment = OtherSymptoms;
                        }
                    }
                    // The summary is built from every symptom on the work order that is not flagged
                    // deleted, including ones carried over from earlier, and is joined with ", ".
                    SharedData.SymptomsObserved = string.Join(", ", SharedData.Entity.WorkOrderSymptoms.Where(x => !x.IsDeleted).Select(x => x.SymptomDescription));
                }
                // An empty rank collection leaves the entity's existing rank list untouched.
                if (HoursDetailCollection != null && HoursDetailCollection.Any())
                {
                    // Rank rows replace the entity's list completely instead of merging with it.
                    SharedData.Entity.WorkOrderRanks =
                        HoursDetailCollection.Select(x => x.Entity).ToList();
                    // RankHourDetails wraps the same row view models, not copies, so later edits
                    // to a row show through both references.
                    SharedData.RankHourDetails = new SpecialisedObservableCollection<HDMReportWorkOrderRankViewModel>(
                        NavigationContext,
                        HoursDetailCollection.Select(x => x));
                }

                // Guidelines are copied only while the detail view exists; after Cleanup it is
                // null.
                if (DetailsView != null)
                {
                    SharedData.VesselGuideline = DetailsView.VesselGuidelines;
                }
            }
        }

        public override bool Validate()
        {
            // ValidateComments runs before base.Validate so both length warnings can appear even
            // when the base check fails.
            bool isValidComments = ValidateComments();
            return base.Validate() && isValidComments;
        }

        public override bool CanGoNext()
        {
            // Each rule ANDs into this flag, so one failure blocks Next. With no SharedData, no
            // rule runs and Next is allowed.
            bool canGoNext = true;
            if (SharedData != null)
            {
                // Next requires a done date and a non-blank remark in every case. Man-hours are
                // required only for new reports, and every rank row must be above zero.
                canGoNext &= (WorkDoneDate != null && !string.IsNullOrWhiteSpace(SharedData.Remark));
                // _isEdit is read through the field here and holds the same value as IsEdit.
                if (!_isEdit)
                {
                    // Reads ManHours on the row view models. An empty collection fails, as does
                    // any row at zero; for example, rows of 3 and 0 hours block Next.
                    canGoNext &= HoursDetailCollection != null && HoursDetailCollection.Any() && HoursDetailCollection.All(x => x.ManHours > 0);
                }
                // Both conditions must be chosen and at least one symptom ticked.
                canGoNext &= SharedData.SelectedAfterCondition != null && SharedData.SelectedBeforeCondition != null &&
                    SelectedSymptoms != null && SelectedSymptoms.Any();

                // Whitespace-only Other text counts as empty.
                if (ShowOtherSymptoms)
                {
                    canGoNext &= !string.IsNullOrWhiteSpace(OtherSymptoms);
                }
                // The reason and its comment are required only while the timeline prompt is shown
                // and this is a new report. In edit mode they stay optional.
                if (ShowChangeInTimeline && IsChangeInTimelineRequired)
                {
                    canGoNext &= SharedData.SelectedReason != null &&
                        !string.IsNullOrWhiteSpace(SharedData.CommentForReason);
                }
                // A shown running-hours counter needs a positive reading. Null or zero fails, and
                // with no neighbouring readings any positive value passes.
                if (SharedData.ShowCounterRunningHours)
                {
                    canGoNext &= SharedData.RunningHoursReading != null && SharedData.RunningHoursReading > 0;
                    // The daily limit uses TimeSpan.Days, which counts whole days, so a gap of 9
                    // days and 20 hours allows a rise of 225. A value outside that limit still
                    // passes when it lies between the previous and most recent readings. If an
                    // earlier rule already failed, the flag stays false whichever branch runs.
                    if (SharedData.MostRecentReading != null || SharedData.PreviousReading != null)
                    {
                        // The running hours may rise by at most 25 per elapsed day since the
                        // previous reading. For example, a previous reading of 44000 taken 10 days
                        // earlier allows values from 44000 to 44250. WorkDoneDate and PreviousDate
                        // must both be set here, or .Value throws.
                        if (canGoNext && SharedData.PreviousReading != null &&
                            ((SharedData.RunningHoursReading >= SharedData.PreviousReading) &&
                            (SharedData.RunningHoursReading - SharedData.PreviousReading) <= (25 * (WorkDoneDate - SharedData.PreviousDate).Value.Days)))
                        {

                        }
                        else if (SharedData.MostRecentReading != null && SharedData.PreviousReading != null &&
                            (SharedData.RunningHoursReading <= SharedData.MostRecentReading) &&
                            (SharedData.RunningHoursReading >= SharedData.PreviousReading))
                        {

                        }
                        else
                        {
                            // The last accepted case is when only a later reading exists and the
                            // entered value does not exceed it. Every other combination blocks
                            // Next.
                            canGoNext &= (SharedData.MostRecentReading != null && SharedData.PreviousReading == null &&
                            SharedData.RunningHoursReading <= SharedData.MostRecentReading);
                        }
                    }
                }
                // Revolutions have no day-based limit. With a previous reading of 1200 and no
                // later one, any value of 1200 or more passes; with a later reading of 1500 as
                // well, values from 1200 to 1500 pass.
                if (SharedData.ShowCounterRevolutions)
                {
                    canGoNext &= SharedData.CounterRevolutionsReading != null && SharedData.CounterRevolutionsReading > 0;
                    if (SharedData.MostRecentRevolutionReading != null || SharedData.PreviousRevolutionReading != null)
                    {
                        // Revolutions and events have no rate limit. The value must be at least
                        // the previous reading and, when a later reading exists, at most that
                        // reading.
                        if (canGoNext && ((SharedData.MostRecentRevolutionReading == null && SharedData.PreviousRevolutionReading != null && SharedData.CounterRevolutionsReading >= SharedData.PreviousRevolutionReading) || 
                            (SharedData.MostRecentRevolutionReading != null && SharedData.PreviousRevolutionReading != null && SharedData.CounterRevolutionsReading <= SharedData.MostRecentRevolutionReading && SharedData.CounterRevolutionsReading >= SharedData.PreviousRevolutionReading)))
                        {

                        }
                        else
                        {
                            // Reached when the range test fails or an earlier rule already failed.
                            // It passes only when just a later reading exists and the value is at
                            // or below it; for example, a later reading of 1500 and a value of
                            // 1450.
                            canGoNext &= (SharedData.MostRecentRevolutionReading != null && SharedData.PreviousRevolutionReading == null
                            && SharedData.CounterRevolutionsReading <= SharedData.MostRecentRevolutionReading);
                        }
                    }
                }
                // Events follow the same rules as revolutions, checked against their own previous
                // and most recent readings.
                if (SharedData.ShowCounterEvents)
                {
                    canGoNext &= SharedData.CounterEventsReading != null && SharedData.CounterEventsReading > 0;
                    if (SharedData.MostRecentEventReading != null || SharedData.PreviousEventReading != null)
                    {
                        if (canGoNext && ((SharedData.MostRecentEventReading == null && SharedData.PreviousEventReading != null && SharedData.CounterEventsReading >= SharedData.PreviousEventReading) ||
                            (SharedData.MostRecentEventReading != null && SharedData.PreviousEventReading != null && SharedData.CounterEventsReading <= SharedData.MostRecentEventReading && SharedData.CounterEventsReading >= SharedData.PreviousEventReading)))
                        {

                        }
                        else
                        {
                            // As with revolutions, a value above the only later reading fails; for
                            // example, 90 against a later reading of 80.
                            canGoNext &= (SharedData.MostRecentEventReading != null && SharedData.PreviousEventReading == null
                            && SharedData.CounterEventsReading <= SharedData.MostRecentEventReading);
                        }
                    }
                }
            }
            return canGoNext;
        }

        /// <summary>
        /// Raises a separate alert for each failing text, so both warnings can show together. For
        /// example, "ok " trims to 2 characters and fails, while " done " trims to 4 and passes.
        /// </summary>
        private bool ValidateComments()
        {
            bool isValid = true;

            if (SharedData != null)
            {
                // A blank remark is left to CanGoNext, and only non-blank text shorter than 4
                // characters after trimming is rejected here.
                if (!string.IsNullOrWhiteSpace(SharedData.Remark) && SharedData.Remark.Trim().Length < 4)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Remarks and findings should be of atleast 4 characters.");
                    isValid = false;
                }

                // The reason comment follows the same 4-character rule and is checked only when it
                // is non-blank.
                if (!string.IsNullOrWhiteSpace(SharedData.CommentForReason) && SharedData.CommentForReason.Trim().Length < 4)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Comments for change in timeline should be of atleast 4 characters.");
                    isValid = false;
                }
            }

            return isValid;
        }

        /// <summary>
        /// Calls the hotel defect manager's add-or-edit component navigation with the component's
        /// SystemAreaId, the work order's PtrId and the selected vessel; the remaining arguments
        /// are fixed values.
        /// </summary>
        private void NavigateComponentDetail()
        {
            if (ComponentDetail != null && SharedData != null)
            {
                VMService.ModuleNavigationService.HotelDefectManager.NavigateAddOrEditComponent(NavigationContext, ID, ComponentDetail.SystemAreaId, SharedData.PtrId,null, _selectedVessel, null, true, false, false);
            }
        }

        /// <summary>
        /// The callback given to the rank rows. It re-sums man-hours into SharedData.TotalManHours,
        /// so 2 and 3.5 give 5.5, then refreshes command state so the man-hour rule is checked
        /// again. With no rows, the previous total is kept.
        /// </summary>
        private void RaiseValuesChanged()
        {
            if (HoursDetailCollection != null && HoursDetailCollection.Any())
            {
                SharedData.TotalManHours = (float)HoursDetailCollection.Where(x => x.Entity != null).Sum(x => x.Entity.ManHours).Value;
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Started from the constructor without being awaited. The busy counter goes up first and
        /// comes down in the finally block, so it drops even if a loader throws.
        /// </summary>
        private async Task GetDropDownsValues()
        {
            AddIsBusy();
            // Releasing the current token before creating a new one cancels any earlier request
            // still running on this step, including a counter reading fetch.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            try
            {
                // The three lookups share one token. A cancellation is swallowed here and in each
                // loader, so any list may stay unset.
                await Task.WhenAll(GetWorkOrderConditions(token), GetWorkOrderSymptoms(token), GetWorkOrderReasons(token));
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// A cancellation leaves ReasonsList unchanged.
        /// </summary>
        private async Task GetWorkOrderReasons(CancellationToken token)
        {
            try
            {
                ReasonsList = await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderReasons(false, token);
            }
            catch (OperationCanceledException)
            {

            }
        }

        /// <summary>
        /// Loads the symptom lookups and wraps them for selection. In edit mode, it then ticks the
        /// stored symptoms.
        /// </summary>
        private async Task GetWorkOrderSymptoms(CancellationToken token)
        {
            if (SharedData != null)
            {
                try
                {
                    SymptomsList = await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderSymptoms(token);
                }
                catch (OperationCanceledException)
                {

                }
                // A cancellation leaves SymptomsList as it was, and if it is still null no
                // wrappers are built. New wrappers start unticked.
                if (SymptomsList != null)
                {
                    Symptoms = new SpecialisedObservableCollection<SymptomsWrapper<Lookup>>(NavigationContext,
                        SymptomsList.Select(x => new SymptomsWrapper<Lookup>
                        {
                            IsSelected = false,
                            Symptom = x,
                            OnSelected = SetNumberOfSymptomsSelected
                        }));
                }
                // Only edit mode restores stored symptoms. Each selection fires
                // SetNumberOfSymptomsSelected, which rebuilds SelectedSymptoms.
                if (IsEdit && SharedData != null && SharedData.Entity != null && SharedData.Entity.WorkOrderSymptoms != null && SharedData.Entity.WorkOrderSymptoms.Any())
                {
                    // Setting the Other text right after ticking Other keeps it, because later
                    // toggles leave the text alone while Other stays ticked.
                    foreach (var symptom in SharedData.Entity.WorkOrderSymptoms)
                    {
                        // FirstOrDefault().IsSelected throws if a stored symptom id is missing
                        // from the lookup list.
                        Symptoms.Where(x => x.Symptom.Identifier == symptom.PwsId).FirstOrDefault().IsSelected = true;
                        if (symptom.PwsId == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.WorkOrderSymptom.OTHER))
                        {
                            ShowOtherSymptoms = true;
                            OtherSymptoms = symptom.Comment;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads conditions only when SharedData exists. A cancellation leaves ConditionsList
        /// unchanged.
        /// </summary>
        private async Task GetWorkOrderConditions(CancellationToken token)
        {
            if (SharedData != null)
            {
                try
                {
                    ConditionsList = await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderConditions(token);
                }
                catch (OperationCanceledException)
                {
                }
            }
        }

        /// <summary>
        /// Started without being awaited from OnWorkDoneDateChange for new reports. It resets every
        /// cached reading, fetches readings around the done date, and rebuilds the row collections
        /// for each shown counter.
        /// </summary>
        private async Task GetComponentCounterReadings()
        {
            // All cached readings are cleared before the fetch, so values from the previous done
            // date cannot pass the checks in CanGoNext.
            SharedData.PreviousDate = null;
            SharedData.PreviousReading = null;
            SharedData.MostRecentDate = null;
            SharedData.MostRecentReading = null;
            SharedData.RunningHoursReading = null;
            // IsReadOnly goes false together with the reading reset.
            IsReadOnly = false;
            SharedData.PreviousRevolutionReadingDate = null;
            SharedData.PreviousRevolutionReading = null;
            SharedData.MostRecentRevolutionReadingDate = null;
            SharedData.MostRecentRevolutionReading = null;
            SharedData.CounterRevolutionsReading = null;
            SharedData.PreviousEventReadingDate = null;
            SharedData.PreviousEventReading = null;
            SharedData.MostRecentEventReadingDate = null;
            SharedData.MostRecentEventReading = null;
            SharedData.CounterEventsReading = null;
            HoursList?.Clear();
            RevolutionList?.Clear();
            EventsList?.Clear();
            IsReadingAvailable = false;

            // This busy count is paired with the RemoveIsBusy in the finally block below.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            // Convert.ToDateTime maps a null date to DateTime.MinValue, but the request is sent
            // only when a date exists.
            ComponentRunningHoursReadingRequest request = new ComponentRunningHoursReadingRequest
            {
                WorkDoneDate = Convert.ToDateTime(WorkDoneDate),
                ComponentId = SharedData.PtrId,
                HasRunningHours = SharedData.ShowCounterRunningHours,
                HasRevolutions = SharedData.ShowCounterRevolutions,
                HasEvents = SharedData.ShowCounterEvents
            };

            // Stays null when no date is set or the request is cancelled. That leads to the final
            // else branch, which clears the date.
            List<ComponentRunningHoursReadingResponse> result = null;
            try
            {
                if (WorkDoneDate != null)
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.GetComponentRunningHrsReading(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any())
            {
                // IsReadingAvailable is only true when the fetch returned rows.
                IsReadingAvailable = SharedData.ShowCounterRunningHours || SharedData.ShowCounterRevolutions || SharedData.ShowCounterEvents;
                // Row lists exist only for counters shown on the work order. Later and earlier
                // readings for hidden counters still update the SharedData values but add no rows,
                // and same-day readings for them are ignored.
                List<HotelComponentReadingViewModel> runningHoursData = null, revolutionsData = null, eventsData = null;
                if (SharedData != null && SharedData.ShowCounterRunningHours)
                {
                    runningHoursData = new List<HotelComponentReadingViewModel>();
                    // The Present row holds the value being entered: it has no reading set, it is
                    // editable, and UpdateReading pushes edits into SharedData.
                    runningHoursData.Add(new HotelComponentReadingViewModel(NavigationContext)
                    {
                        Category = "Present",
                        IntervalTypeId = EnumsHelper.GetKeyValue(JobIntervalType.RUN_HOURS),
                        ReadingDate = WorkDoneDate,
                        SortOrder = 2,
                        IsReadingEditable = true,
                        OnReadingValueChanged = UpdateReading
                    });
                }
                if (SharedData != null && SharedData.ShowCounterRevolutions)
                {
                    revolutionsData = new List<HotelComponentReadingViewModel>();
                    revolutionsData.Add(new HotelComponentReadingViewModel(NavigationContext)
                    {
                        Category = "Present",
                        IntervalTypeId = EnumsHelper.GetKeyValue(JobIntervalType.Revolutions),
                        ReadingDate = WorkDoneDate,
                        SortOrder = 2,
                        IsReadingEditable = true,
                        OnReadingValueChanged = UpdateReading
                    });
                }
                if (SharedData != null && SharedData.ShowCounterEvents)
                {
                    eventsData = new List<HotelComponentReadingViewModel>();
                    eventsData.Add(new HotelComponentReadingViewModel(NavigationContext)
                    {
                        Category = "Present",
                        IntervalTypeId = EnumsHelper.GetKeyValue(JobIntervalType.Events),
                        ReadingDate = WorkDoneDate,
                        SortOrder = 2,
                        IsReadingEditable = true,
                        OnReadingValueChanged = UpdateReading
                    });
                }
                // Each reading is placed by its date part relative to the done date. With a done
                // date on day 12, a reading on day 14 becomes Most Recent, one on day 12 fills
                // Present, and one on day 3 becomes Previous.
                foreach (var item in result)
                {
                    // Null entries in the result are skipped.
                    if (item != null)
                    {
                        // Readings after the done date become "Most Recent", and readings before
                        // it become "Previous". When several rows fall on the same side, the last
                        // one in the result wins.
                        if (item.RunDate.Date > WorkDoneDate)
                        {
                            // A blank interval type is treated as running hours.
                            if (string.IsNullOrWhiteSpace(item.IntervalTypeId) || item.IntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.RUN_HOURS))
                            {
                                SharedData.MostRecentReading = item.RunningHours;
                                SharedData.MostRecentDate = item.RunDate;
                                var mostRecentdata = new HotelComponentReadingViewModel(NavigationContext)
                                {
                                    Category = "Most Recent",
                                    IntervalTypeId = EnumsHelper.GetKeyValue(JobIntervalType.RUN_HOURS),
                                    ReadingDate = item.RunDate,
                                    Reading = item.RunningHours,
                                    SortOrder = 1
                                };
                                // A Most Recent row is added for every later reading, while
                                // SharedData keeps the values from the last one in the result.
                                if (runningHoursData != null) { runningHoursData.Add(mostRecentdata); }
                            }
                            else if (item.IntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Revolutions))
                            {
                                SharedData.MostRecentRevolutionReading = item.RunningHours;
                                SharedData.MostRecentRevolutionReadingDate = item.RunDate;
                                var mostRecentdata = new HotelComponentReadingViewModel(NavigationContext)
                                {
                                    Category = "Most Recent",
                                    IntervalTypeId = EnumsHelper.GetKeyValue(JobIntervalType.Revolutions),
                                    ReadingDate = item.RunDate,
                                    Reading = item.RunningHours,
                                    SortOrder = 1
                                };
                                if (revolutionsData != null) { revolutionsData.Add(mostRecentdata); }
                            }
                            else if (item.IntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Events))
                            {
                                SharedData.MostRecentEventReading = item.RunningHours;
                                SharedData.MostRecentEventReadingDate = item.RunDate;
                                var mostRecentdata = new HotelComponentReadingViewModel(NavigationContext)
                                {
                                    Category = "Most Recent",
                                    IntervalTypeId = EnumsHelper.GetKeyValue(JobIntervalType.Events),
                                    ReadingDate = item.RunDate,
                                    Reading = item.RunningHours,
                                    SortOrder = 1
                                };
                                if (eventsData != null) { eventsData.Add(mostRecentdata); }
                            }
                        }
                        else if (item.RunDate.Date == WorkDoneDate)
                        {
                            // A same-day reading fills the Present row and locks it, so the stored
                            // reading for the done date is shown instead of being re-entered, and
                            // SharedData takes it as the entered value.
                            if ((string.IsNullOrWhiteSpace(item.IntervalTypeId) || item.IntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.RUN_HOURS)) && runningHoursData != null && runningHoursData.Any(x => x.Category.Equals("Present")))
                            {
                                var data = runningHoursData.FirstOrDefault(x => x.Category.Equals("Present"));
                                data.Reading = item.RunningHours;
                                data.IsReadingEditable = false;
                                SharedData.RunningHoursReading = item.RunningHours;
                            }
                            if (item.IntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Revolutions) && revolutionsData != null && revolutionsData.Any(x => x.Category.Equals("Present")))
                            {
                                var data = revolutionsData.FirstOrDefault(x => x.Category.Equals("Present"));
                                data.Reading = item.RunningHours;
                                data.IsReadingEditable = false;
                                SharedData.CounterRevolutionsReading = item.RunningHours;
                            }
                            if (item.IntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Events) && eventsData != null && eventsData.Any(x => x.Category.Equals("Present")))
                            {
                                var data = eventsData.FirstOrDefault(x => x.Category.Equals("Present"));
                                data.Reading = item.RunningHours;
                                data.IsReadingEditable = false;
                                SharedData.CounterEventsReading = item.RunningHours;
                            }
                        }
                        else if (item.RunDate.Date < WorkDoneDate)
                        {
                            // Previous rows mirror the Most Recent ones, with SortOrder 3.
                            // SharedData keeps the last earlier reading in the result, which
                            // CanGoNext uses as the lower bound.
                            if (string.IsNullOrWhiteSpace(item.IntervalTypeId) || item.IntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.RUN_HOURS))
                            {
                                SharedData.PreviousReading = item.RunningHours;
                                SharedData.PreviousDate = item.RunDate;
                                var previousData = new HotelComponentReadingViewModel(NavigationContext)
                                {
                                    Category = "Previous",
                                    IntervalTypeId = EnumsHelper.GetKeyValue(JobIntervalType.RUN_HOURS),
                                    ReadingDate = item.RunDate,
                                    Reading = item.RunningHours,
                                    SortOrder = 3
                                };
                                if (runningHoursData != null) { runningHoursData.Add(previousData); }
                            }
                            else if (item.IntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Revolutions))
                            {
                                SharedData.PreviousRevolutionReading = item.RunningHours;
                                SharedData.PreviousRevolutionReadingDate = item.RunDate;
                                var previousData = new HotelComponentReadingViewModel(NavigationContext)
                                {
                                    Category = "Previous",
                                    IntervalTypeId = EnumsHelper.GetKeyValue(JobIntervalType.Revolutions),
                                    ReadingDate = item.RunDate,
                                    Reading = item.RunningHours,
                                    SortOrder = 3
                                };
                                if (revolutionsData != null) { revolutionsData.Add(previousData); }
                            }
                            else if (item.IntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Events))
                            {
                                SharedData.PreviousEventReading = item.RunningHours;
                                SharedData.PreviousEventReadingDate = item.RunDate;
                                var previousData = new HotelComponentReadingViewModel(NavigationContext)
                                {
                                    Category = "Previous",
                                    IntervalTypeId = EnumsHelper.GetKeyValue(JobIntervalType.Events),
                                    ReadingDate = item.RunDate,
                                    Reading = item.RunningHours,
                                    SortOrder = 3
                                };
                                if (eventsData != null) { eventsData.Add(previousData); }
                            }
                        }
                    }
                }
                if (runningHoursData != null && runningHoursData.Any())
                {
                    // Rows are shown in the order Most Recent (1), Present (2), Previous (3).
                    HoursList = new HotelCounterReadingCollectionViewModel(NavigationContext, runningHoursData.OrderBy(x => x.SortOrder).ToList());
                    if (HoursList != null)
                    {
                        // The Present row gets copies of its neighbours' values for its own range
                        // display or check.
                        if (HoursList.Any(x => x.Category.Equals("Most Recent")) && HoursList.Any(x => x.Category.Equals("Present")))
                        {
                            // The Present row found here is the single one added before the loop.
                            var item = HoursList.Where(x => x.Category.Equals("Present")).FirstOrDefault();
                            item.MostRecentReading = HoursList.Where(x => x.Category.Equals("Most Recent")).FirstOrDefault().Reading;
                        }
                        if (HoursList.Any(x => x.Category.Equals("Previous")) && HoursList.Any(x => x.Category.Equals("Present")))
                        {
                            var item = HoursList.Where(x => x.Category.Equals("Present")).FirstOrDefault();
                            item.PreviousReading = HoursList.Where(x => x.Category.Equals("Previous")).FirstOrDefault().Reading;
                            item.PreviousDate = HoursList.Where(x => x.Category.Equals("Previous")).FirstOrDefault().ReadingDate;
                        }
                    }
                }
                // Revolution rows get the same ordering and neighbour copies as the running-hours
                // rows.
                if (revolutionsData != null && revolutionsData.Any())
                {
                    RevolutionList = new HotelCounterReadingCollectionViewModel(NavigationContext, revolutionsData.OrderBy(x => x.SortOrder).ToList());
                    if (RevolutionList != null)
                    {
                        if (RevolutionList.Any(x => x.Category.Equals("Most Recent")) && RevolutionList.Any(x => x.Category.Equals("Present")))
                        {
                            var item = RevolutionList.Where(x => x.Category.Equals("Present")).FirstOrDefault();
                            item.MostRecentReading = RevolutionList.Where(x => x.Category.Equals("Most Recent")).FirstOrDefault().Reading;
                        }
                        if (RevolutionList.Any(x => x.Category.Equals("Previous")) && RevolutionList.Any(x => x.Category.Equals("Present")))
                        {
                            var item = RevolutionList.Where(x => x.Category.Equals("Present")).FirstOrDefault();
                            item.PreviousReading = RevolutionList.Where(x => x.Category.Equals("Previous")).FirstOrDefault().Reading;
                            item.PreviousDate = RevolutionList.Where(x => x.Category.Equals("Previous")).FirstOrDefault().ReadingDate;
                        }
                    }
                }
                // Event rows go through the same steps as the running-hours and revolution rows.
                if (eventsData != null && eventsData.Any())
                {
                    EventsList = new HotelCounterReadingCollectionViewModel(NavigationContext, eventsData.OrderBy(x => x.SortOrder).ToList());
                    if (EventsList != null)
                    {
                        if (EventsList.Any(x => x.Category.Equals("Most Recent")) && EventsList.Any(x => x.Category.Equals("Present")))
                        {
                            var item = EventsList.Where(x => x.Category.Equals("Present")).FirstOrDefault();
                            item.MostRecentReading = EventsList.Where(x => x.Category.Equals("Most Recent")).FirstOrDefault().Reading;
                        }
                        if (EventsList.Any(x => x.Category.Equals("Previous")) && EventsList.Any(x => x.Category.Equals("Present")))
                        {
                            var item = EventsList.Where(x => x.Category.Equals("Present")).FirstOrDefault();
                            item.PreviousReading = EventsList.Where(x => x.Category.Equals("Previous")).FirstOrDefault().Reading;
                            item.PreviousDate = EventsList.Where(x => x.Category.Equals("Previous")).FirstOrDefault().ReadingDate;
                        }
                    }
                }
            }
            else
            {
                // An empty or failed lookup clears the done date. That raises another date change,
                // but because the date is null no request is sent, and it ends with the date
                // unset.
                WorkDoneDate = default(DateTime?);
            }
        }

        /// <summary>
        /// The callback from reading rows. A Present row's value goes into the matching SharedData
        /// reading, so typing 45100 on the running-hours row sets RunningHoursReading to 45100.
        /// Commands are then refreshed so CanGoNext checks the new value.
        /// </summary>
        private void UpdateReading(HotelComponentReadingViewModel item)
        {
            if (item != null)
            {
                // Only edits to the Present row feed back into SharedData. Most Recent and
                // Previous rows are reference values.
                if (item.IntervalTypeId.Equals(EnumsHelper.GetKeyValue(JobIntervalType.RUN_HOURS)))
                {
                    if (SharedData != null && item.Category.Equals("Present"))
                    {
                        SharedData.RunningHoursReading = item.Reading;
                    }
                }
                else if (item.IntervalTypeId.Equals(EnumsHelper.GetKeyValue(JobIntervalType.Revolutions)))
                {
                    // Revolution edits follow the same Present-only rule.
                    if (SharedData != null && item.Category.Equals("Present"))
                    {
                        SharedData.CounterRevolutionsReading = item.Reading;
                    }
                }
                else if (item.IntervalTypeId.Equals(EnumsHelper.GetKeyValue(JobIntervalType.Events)))
                {
                    // Event edits follow the same Present-only rule.
                    if (SharedData != null && item.Category.Equals("Present"))
                    {
                        SharedData.CounterEventsReading = item.Reading;
                    }
                }
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// The "Other" text is shown only while "Other" is ticked. Unticking it erases the text so
        /// that CanGoNext no longer demands it.
        /// </summary>
        private void SetNumberOfSymptomsSelected()
        {
            if (Symptoms != null)
            {
                // The count is zeroed first and recomputed at the end. For example, ticking
                // Vibration and Other gives a count of 2, SelectedSymptoms holding both in lookup
                // order, and the Other box shown.
                Symptoms.SelectedItemCount = 0;
                if (Symptoms.Any(x => x.IsSelected && x.Symptom.Identifier == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.WorkOrderSymptom.OTHER)))
                {
                    ShowOtherSymptoms = true;
                }
                else
                {
                    ShowOtherSymptoms = false;
                    OtherSymptoms = null;
                }
                if (SelectedSymptoms != null)
                {
                    // SelectedSymptoms is rebuilt from the ticked wrappers on every toggle, in
                    // lookup order.
                    SelectedSymptoms.Clear();
                    // Only the lookups are added, not the wrappers, so GoNext matches rows by the
                    // lookup Identifier.
                    SelectedSymptoms.AddRange(Symptoms.Where(x => x.IsSelected).Select(x => x.Symptom));
                }
                Symptoms.SelectedItemCount = Symptoms.Where(x => x.IsSelected).Count();
                // Refreshing commands lets CanGoNext see the new selection and the Other text
                // rule.
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// The command action unticks the wrapper for the given identifier, and the wrapper's
        /// callback then updates the selection list.
        /// </summary>
        private void RemoveSelectedSymptom(string symptomId)
        {
            if (Symptoms != null)
            {
                // Unticking the wrapper fires SetNumberOfSymptomsSelected, which updates
                // SelectedSymptoms. FirstOrDefault().IsSelected throws if the id is unknown.
                Symptoms.Where(x => x.Symptom != null && x.Symptom.Identifier == symptomId).FirstOrDefault().IsSelected = false;
            }
        }

        /// <summary>
        /// Both commands are disabled in edit mode.
        /// </summary>
        private bool CanNavigateUpdateOfficeJobDescription()
        {
            return !IsEdit;
        }

        private bool CanRemoveSelectedSymptom(string symptomId)
        {
            return !IsEdit;
        }

        /// <summary>
        /// Hands the current OfficeJobDescription and the literal "Office" to the planned
        /// maintenance job description navigation.
        /// </summary>
        private void NavigateUpdateOfficeJobDescription()
        {
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateUpdateJobDescription(NavigationContext, OfficeJobDescription, "Office");
        }

        private void OnWorkDoneDateChange()
        {
            // Without SharedData, only command state is refreshed.
            if (SharedData != null)
            {
                // For new reports, a cleared date is copied to SharedData as DateTime.MinValue,
                // since Convert.ToDateTime maps null to that value.
                if (!IsEdit)
                {
                    // When no counter is shown, no fetch starts and the cached readings are not
                    // reset.
                    if (SharedData.ShowCounterRunningHours || SharedData.ShowCounterRevolutions || SharedData.ShowCounterEvents)
                    {
                        // The fetch is not awaited. The date, reason and comment below are set
                        // before any readings come back.
                        var task = GetComponentCounterReadings();
                    }
                    // Changing the date on a new report always clears the chosen reason and
                    // comment, so they must be entered again for the new date.
                    SharedData.WorkDoneDate = Convert.ToDateTime(WorkDoneDate);
                    SharedData.SelectedReason = null;
                    SharedData.CommentForReason = null;
                }
                // These thresholds are read from global settings on every date change, so a
                // settings change applies at the next date edit.
                int daysGreater = VMService.ModuleService.GlobalSettings.RWDTimelineChangeGreaterThanMaxIntervalValueDays;
                // Example for the else branch below: with a months interval, a daysLess of 3 and a
                // done date 4 days after the due date, the gap of 4 exceeds 3 and the reason
                // fields appear; a gap of 3 would not show them.
                int daysLess = VMService.ModuleService.GlobalSettings.RWDTimelineChangeLessThanMaxIntervalValueDays;
                int monthsValue = VMService.ModuleService.GlobalSettings.RWDTimelineChangeMaxIntervalValueMonths;
                // Example: with a counterValue of 500, a running-hours interval of 1000 uses
                // daysGreater, while an interval of 250 falls through to daysLess.
                int counterValue = VMService.ModuleService.GlobalSettings.RWDTimelineChangeMaxIntervalValueCounter;
                // Example: with a weeksValue of 4, a 6-week interval uses daysGreater, while a
                // 2-week interval falls through to daysLess.
                int weeksValue = VMService.ModuleService.GlobalSettings.RWDTimelineChangeMaxIntervalValueWeeks;

                // && binds tighter than ||, so the non-empty check on DueDateIntervalTypeId guards
                // only the DAYS test. The WEEKS and counter tests are evaluated on their own. Any
                // DAYS interval of 1 or more takes the "greater" threshold, while weeks and
                // counters need to reach their configured maximum.
                if (!string.IsNullOrWhiteSpace(SharedData.DueDateIntervalTypeId)
                    && (SharedData.DueDateIntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.DAYS) && SharedData.DueInterval >= 1)
                    || (SharedData.DueDateIntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.WEEKS) && SharedData.DueInterval >= weeksValue)
                    || (SharedData.DueDateIntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.RUN_HOURS) && SharedData.DueInterval >= counterValue)
                    || (SharedData.DueDateIntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Revolutions) && SharedData.DueInterval >= counterValue)
                    || (SharedData.DueDateIntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.Events) && SharedData.DueInterval >= counterValue))
                {
                    // The timeline reason is needed only when the done date is more than
                    // daysGreater days from the due date, in either direction. For example, with a
                    // due date of 10 March, a done date of 1 March and daysGreater of 7, the gap
                    // is |9| = 9 > 7, so the reason fields are shown.
                    ShowChangeInTimeline = (SharedData != null && SharedData.DueDate != null && WorkDoneDate.HasValue) ? Math.Abs((SharedData.DueDate.Date - WorkDoneDate.Value.Date).Days) > (daysGreater) : false;
                }
                else
                {
                    // All other interval types, such as months, use the "less than" day threshold.
                    // The same absolute day gap is measured against the due date.
                    ShowChangeInTimeline = (SharedData != null && SharedData.DueDate != null && WorkDoneDate.HasValue) ? Math.Abs((SharedData.DueDate.Date - WorkDoneDate.Value.Date).Days) > (daysLess) : false;
                }
            }
            // Runs in every case, so the Next command reflects the new date and the prompt state.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Every owned child view model is cleaned up and released before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            // Children that have their own Cleanup are cleaned before their reference is dropped.
            if (HoursList != null)
            {
                HoursList.Cleanup();
                HoursList = null;
            }
            if (RevolutionList != null)
            {
                RevolutionList.Cleanup();
                RevolutionList = null;
            }
            if (EventsList != null)
            {
                EventsList.Cleanup();
                EventsList = null;
            }
            if (DetailsView != null)
            {
                DetailsView.Cleanup();
                DetailsView = null;
            }
            // The vessel item is dropped without being cleaned.
            if (SelectedVessel != null)
            {
                SelectedVessel = null;
            }
            // The lookup lists are emptied in place, so any other reference to the same list
            // objects also sees them empty.
            if (ConditionsList != null)
            {
                ConditionsList.Clear();
                ConditionsList = null;
            }
            if (SymptomsList != null)
            {
                SymptomsList.Clear();
                SymptomsList = null;
            }
            if (ReasonsList != null)
            {
                ReasonsList.Clear();
                ReasonsList = null;
            }
            if (HoursDetailCollection != null)
            {
                HoursDetailCollection.Cleanup();
                HoursDetailCollection = null;
            }
            // The hierarchy entries are dropped with their list, and their own Cleanup is not
            // called.
            if (ComponentHierarchy != null)
            {
                ComponentHierarchy.Clear();
                ComponentHierarchy = null;
            }
            if (ComponentDetail != null)
            {
                ComponentDetail.Cleanup();
                ComponentDetail = null;
            }
            if (Symptoms != null)
            {
                Symptoms.Cleanup();
                Symptoms = null;
            }
            if (SelectedSymptoms != null)
            {
                SelectedSymptoms.Cleanup();
                SelectedSymptoms = null;
            }
            // Dropping the command field makes a later read of the property build a new command.
            if (_updateOfficeJobDescriptionCommand != null)
            {
                _updateOfficeJobDescriptionCommand = null;
            }
            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }
            if (_navigateComponentDetailCommand != null)
            {
                _navigateComponentDetailCommand = null;
            }
            // The base cleanup runs last, after this class's children are released.
            base.Cleanup();
        }
    }
}
