/*
 * Backs a crew hours screen that shows one crew member's work and rest record for a selected month
 * as rows of CrewMonthHistoryResponseViewModel, each carrying 24 hourly state slots, alongside
 * crew and vessel header data and summed hour totals. The constructor subscribes to messenger
 * tokens so that comment, default-hours, crew and drill messages sent from other views reach
 * handlers on this instance, and in the designer it fills the bound properties with sample values.
 * Properties store through MvvmLight Set, which raises PropertyChanged only on a real change.
 * Changing SelectedMonth is refused while any row is dirty; otherwise it recomputes the day count
 * and the display text and, while _isInitialLoad is true, calls MonthChanged. Commands and menus
 * are built lazily on first read and cached for the lifetime of the instance.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Threading;
using Microsoft.Win32;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.WorkAndRest;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource;
using EvraTo.Framework.WorkAndRest.ViewModel.Data;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestCrew
{
    
    /// <summary>
    /// Work and rest crew view model.
    /// </summary>
    public partial class WorkAndRestCrewViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// The is self appraisal visible.
        /// </summary>
        private bool _isSelfAppraisalVisible;

        /// <summary>
        /// The progress.
        /// </summary>
        private ProgressIndicator _progress;

        /// <summary>
        /// The rank identifier.
        /// </summary>
        private string _rankId;

        /// <summary>
        /// The can save.
        /// </summary>
        private bool _CanSave = true;

        /// <summary>
        /// The current regime.
        /// </summary>
        private EvraTo.Contracts.Custom.WorkAndRest.RegimeDetail _currentRegime;

        /// <summary>
        /// The on board crew details.
        /// </summary>
        private OnboardCrewMemberDetail _onBoardCrewDetails;

        /// <summary>
        /// The selected cell.
        /// </summary>
        private CrewMonthHistoryResponseViewModel _selectedCell;

        /// <summary>
        /// The work and rest filter view.
        /// </summary>
        private SideFilterViewModel _workAndRestFilterView;

        /// <summary>
        /// The work and rest details list.
        /// </summary>
        private SpecialisedObservableCollection<CrewMonthHistoryResponseViewModel> _workAndRestDetailsList;

        /// <summary>
        /// The total over time hours.
        /// </summary>
        private double _totalOverTimeHours;

        /// <summary>
        /// The total normal time hours.
        /// </summary>
        private double _totalNormalTimeHours;

        /// <summary>
        /// The total time hours.
        /// </summary>
        private double _totalTimeHours;

        /// <summary>
        /// The total rest time hours.
        /// </summary>
        private double _totalRestTimeHours;

        /// <summary>
        /// The vessel next position.
        /// </summary>
        private VesselPostionViewModel _vesselNextPosition;

        /// <summary>
        /// The is thirty minutes.
        /// </summary>
        private bool _isThirtyMinutes;

        /// <summary>
        /// The is over time.
        /// </summary>
        private bool _isOverTime;

        /// <summary>
        /// The is drill time.
        /// </summary>
        private bool _isDrillTime;

        /// <summary>
        /// The is medical time.
        /// </summary>
        private bool _isMedicalTime;

        /// <summary>
        /// The is mixed hours.
        /// </summary>
        private bool _isMixedHours;

        /// <summary>
        /// The set default date.
        /// </summary>
        private bool _setDefaultDate;

        /// <summary>
        /// The crew name.
        /// </summary>
        private string _crewName;

        /// <summary>
        /// The vessel name.
        /// </summary>
        private string _vesselName;

        /// <summary>
        /// The total day in month.
        /// </summary>
        private int _totalDayInMonth;

        /// <summary>
        /// The selected month.
        /// </summary>
        private DateTime _selectedMonth;

        /// <summary>
        /// The selected vessel.
        /// </summary>
        private ManagementVesselDetail _selectedVessel;

        /// <summary>
        /// The date selected.
        /// </summary>
        private string _dateSelected;

        /// <summary>
        /// The is select all records.
        /// </summary>
        private bool _isSelectAllRecords;

        /// <summary>
        /// The crew details.
        /// </summary>
        private VesselCrewMember _crewDetails;

        /// <summary>
        /// The regime name.
        /// </summary>
        private string _regimeName;

        /// <summary>
        /// The list of undo data.
        /// </summary>
        private Stack<List<CrewHoursUndoRedoViewModel>> _undoList = new Stack<List<CrewHoursUndoRedoViewModel>>();

        /// <summary>
        /// The list of redo data.
        /// </summary>
        private Stack<List<CrewHoursUndoRedoViewModel>> _redoList = new Stack<List<CrewHoursUndoRedoViewModel>>();

        /// <summary>
        /// The is initial load.
        /// </summary>
        private bool _isInitialLoad;

        /// <summary>
        /// The first cell hour stat.
        /// </summary>
        private WorkAndRestHourState _firstCellHourStat;

        /// <summary>
        /// The is multiple cell selected.
        /// </summary>
        private bool _isMultipleCellSelected;

        /// <summary>
        /// The is mouse up.
        /// </summary>
        private bool _isMouseUp;

        /// <summary>
        /// The vessel header detail.
        /// </summary>
        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        /// <summary>
        /// The function items.
        /// </summary>
        private MenuItem _functionItems;

        /// <summary>
        /// The selected item changed command.
        /// </summary>
        private RelayCommand _selectedItemChangedCommand;

        /// <summary>
        /// The mouse up command.
        /// </summary>
        private RelayCommand<IEnumerable<GridViewCellInfo>> _mouseUpCommand;

        /// <summary>
        /// The commit hours command.
        /// </summary>
        private RelayCommand _commitHoursCommand;

        /// <summary>
        /// The clear grid command.
        /// </summary>
        private RelayCommand _clearGridCommand;

        /// <summary>
        /// The save command.
        /// </summary>
        private RelayCommand _saveCommand;

        /// <summary>
        /// The cancel command.
        /// </summary>
        private RelayCommand _cancelCommand;

        /// <summary>
        /// The data template mouse up command.
        /// </summary>
        private RelayCommand<IEnumerable<GridViewCellInfo>> _dataTemplateMouseUpCommand;

        /// <summary>
        /// The view regime command.
        /// </summary>
        private RelayCommand _viewRegimeCommand;

        /// <summary>
        /// The add crew schedule command.
        /// </summary>
        private RelayCommand<CrewMonthHistoryResponseViewModel> _addCrewSheduleCommand;

        /// <summary>
        /// The show warning command.
        /// </summary>
        private RelayCommand<CrewMonthHistoryResponseViewModel> _showWarningCommand;

        /// <summary>
        /// The show comments command.
        /// </summary>
        private RelayCommand<CrewMonthHistoryResponseViewModel> _showCommentsCommand;

        /// <summary>
        /// The undo command.
        /// </summary>
        private RelayCommand _undoCommand;

        /// <summary>
        /// The performance appraisal command.
        /// </summary>
        private RelayCommand _performanceAppraisalCommand;

        /// <summary>
        /// The redo command.
        /// </summary>
        private RelayCommand _redoCommand;

        /// <summary>
        /// The print crew ILO rest report command.
        /// </summary>
        private RelayCommand _printCrewILORestReportCommand;

        /// <summary>
        /// The print crew ILO work report command.
        /// </summary>
        private RelayCommand _printCrewILOWorkReportCommand;

        /// <summary>
        /// The monthly blank template report command.
        /// </summary>
        private RelayCommand _monthlyBlankTemplateReportCommand;

        /// <summary>
        /// The individual monthly hours report command.
        /// </summary>
        private RelayCommand _individualMonthlyHoursReportCommand;

        /// <summary>
        /// The set default hours command.
        /// </summary>
        private RelayCommand _setDefaultHorsCommand;

        /// <summary>
        /// The medical leave command.
        /// </summary>
        private RelayCommand _medicalLeaveCommand;

        /// <summary>
        /// The remove drill hours command.
        /// </summary>
        private RelayCommand _removeDrillHoursCommand;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkAndRestCrewViewModel"/> class.
        /// </summary>
        public WorkAndRestCrewViewModel()
            : base("Crew Hours", "Crew Hours", new ResourceIcon("WorkAndRestCrew"))
        {
            // MvvmLight delivers a message to a registration only when both its token and its
            // message type match, so this handler receives only List<TransactionComments> payloads
            // sent with the CommentAdded token. The bool registration further down shares that
            // token but is reached only by bool messages. This view model is the recipient, which
            // is also the key Messenger uses when the recipient is unregistered.
            Messenger.Default.Register<List<TransactionComments>>(this, "CommentAdded", RefreshCommentsAgainstWarning);

            // Uses the same handler name as the registration above but a CrewMonthHistoryResponse
            // payload, so C# overload resolution binds the RefreshCommentsAgainstWarning overload
            // whose parameter matches Action<CrewMonthHistoryResponse>; this payload travels under
            // its own CommentAddedForBlankHours token rather than CommentAdded.
            Messenger.Default.Register<CrewMonthHistoryResponse>(
                this,
                "CommentAddedForBlankHours",
                RefreshCommentsAgainstWarning);

            // Same CommentAdded token as the list registration, told apart only by the bool
            // payload type: a sender that posts a bool with this token triggers
            // RefreshWorkAndRestDetails and not the comment refresh, while posting a list triggers
            // only the comment refresh.
            Messenger.Default.Register<bool>(this, "CommentAdded", RefreshWorkAndRestDetails);

            // The token is the exact string "Set Default Hours", spaces included; tokens are
            // matched by equality, so a sender using any other spelling or casing is never
            // delivered here and no error is raised.
            Messenger.Default.Register<RankDefaultHoursViewModel>(
                this,
                "Set Default Hours",
                SetDefaultHours);

            // CrewUpdated carries a VesselCrewMember and DrillsRemoved carries a bool; each is
            // routed to its own handler on this instance, which lets other views notify this one
            // without holding a reference to it.
            Messenger.Default.Register<VesselCrewMember>(this, "CrewUpdated", RefreshCreDetails);
            Messenger.Default.Register<bool>(this, "DrillsRemoved", RefreshAfterDrillsRemoved);

            // IsInDesignMode is true only when a XAML designer creates the view model. Everything
            // in this block fills bindings with fixed sample values and never runs in the live
            // application, where these properties keep their defaults until other code assigns
            // them. The messenger registrations above run in both cases.
            if (IsInDesignMode)
            {
                // Writes the backing field directly instead of going through the
                // LlyordRegisterApprovalMessage setter, so no notification fires on its own; the
                // explicit RaisePropertyChanged on the next line is what makes bound text pick up
                // the value.
                this._llyordRegisterApprovalMessage = "This module has been approved by Lloyds Register on 17 July 2019";
                this.RaisePropertyChanged(() => LlyordRegisterApprovalMessage);
                // Sample crew member for the header; assigning through CrewDetails raises the
                // change notification so the designer shows these names, department, designation
                // and regime.
                this.CrewDetails = new VesselCrewMember
                                       {
                                           FirstName = "Sam",
                                           Surname = "Taylor",
                                           DepartmentName = "Deck",
                                           Designation = "Engineer",
                                           RegimeName = "ILO Rest"
                                       };

                // Sample header and total values; each assignment goes through its property
                // setter, so each raises PropertyChanged because it differs from the default null
                // or zero.
                this.VesselName = @"SAMPLE STAR";
                this.TotalOverTimeHours = 10;
                this.TotalNormalTimeHours = 10;
                this.TotalTimeHours = 20;
                this.TotalRestTimeHours = 20;
                // Sample next port with an arrival date six days after today. Assigning through
                // VesselNextPosition also raises the notification for _remainingDaysStatus, whose
                // text is computed from the entity's RemainingDaysforArrival value rather than
                // read from DateOfArrival directly.
                this.VesselNextPosition = new VesselPostionViewModel(
                    new VesselPosition
                        {
                            FromPort = "Singapore OPL",
                            CountryName = "Singapore",
                            DateOfArrival = DateTime.Today.AddDays(6),
                            Status = "ACT"
                        },
                    NavigationContext.DesignContext());

                // One sample grid row built from a CrewMonthHistoryResponse and a design
                // navigation context. The object initializer after the constructor call runs once
                // the constructor has finished, so the error count, the 24 hourly cells, the
                // totals and the status values set there override whatever the constructor derived
                // from the response.
                this.WorkAndRestDetailsList = new SpecialisedObservableCollection<CrewMonthHistoryResponseViewModel>
                                                  {
                                                      new CrewMonthHistoryResponseViewModel(
                                                          new CrewMonthHistoryResponse
                                                              {
                                                                  ApprovedDate = new DateTime(2017, 04, 01),
                                                                  TransactionDate = DateTime.Now,
                                                                  Comment = "test",
                                                                  Comments =
                                                                      new List<TransactionComments>
                                                                          {
                                                                              new TransactionComments
                                                                                  {
                                                                                      // Sample comment with IsDeleted false; CommentCount
                                                                                      // is set to 1 beside it to agree with this single
                                                                                      // entry, although the count and the list are
                                                                                      // assigned independently.
                                                                                      IsDeleted = false,
                                                                                      RnkId = "VSHP00000008",
                                                                                      TransactionComment = "Overrtime"
                                                                                  },
                                                                          },
                                                                  CommentCount = 1,
                                                                  DepartmentName = "Deck",
                                                                  CrewErrors = new List<CrewErrors>
                                                                                   {
                                                                                       new CrewErrors
                                                                                           {
                                                                                               // A single sample error entry with HalfHour and
                                                                                               // HourCount filled in; CrewErrorsCount is then set
                                                                                               // to 1 in the view model initializer below, which
                                                                                               // overrides any count the constructor computed.
                                                                                               ErrorDescription = @"Error",
                                                                                               HalfHour = 1,
                                                                                               HourCount = 2
                                                                                           }
                                                                                   }
                                                              },
                                                          NavigationContext.DesignContext())
                                                              {
                                                                  // Hour00 to Hour23 give one CrewHourStateViewModel
                                                                  // per hour of the day, each named by its two-digit
                                                                  // column and holding a WorkAndRestHourState. The
                                                                  // sample mixes Rest, NormalWork, Drill,
                                                                  // BothHalfDrill and DoubleBooked so that several
                                                                  // different states appear side by side in the
                                                                  // designer, with IsHourError false throughout.
                                                                  CrewErrorsCount = 1,
                                                                  Hour00 =
                                                                      new CrewHourStateViewModel
                                                                          {
                                                                              HourColumnName = "00",
                                                                              HourStat = WorkAndRestHourState.Rest,
                                                                              IsHourError = false
                                                                          },
                                                                  Hour01 =
                                                                      new CrewHourStateViewModel
                                                                          {
                                                                              HourColumnName = "01",
                                                                              HourStat = WorkAndRestHourState.DoubleBooked,
                                                                              IsHourError = false
                                                                          },
                                                                  Hour02 =
                                                                      new CrewHourStateViewModel
                                                                          {
                                                                              HourColumnName = "02",
                                                                              HourStat = WorkAndRestHourState.DoubleBooked,
                                                                              IsHourError = false
                                                                          },
                                                                  Hour03 =
                                                                      new CrewHourStateViewModel
                                                                          {
                                                                              HourColumnName = "03",
                                                                              HourStat = WorkAndRestHourState.DoubleBooked,
                                                                              IsHourError = false
                                                                          },
                                                                  Hour04 =
                                                                      new CrewHourStateViewModel
                                                                          {
                                                                              HourColumnName = "04",
                                                                              HourStat = WorkAndRestHourState.Rest,
                                                                              IsHourError = false
                                                                          },
                                                                  Hour05 =
                                                                      new CrewHourStateViewModel
                                                                          {
                                                                              HourColumnName = "05",
                                                                              HourStat = WorkAndRestHourState.Rest,
                                                                              IsHourError = false
                                                                          },
                                                                  Hour06 =
                                                                      new CrewHourStateViewModel
                                                                          {
                                                                              HourColumnName = "06",
                                                                              HourStat = WorkAndRestHourState.Rest,
                                                                              IsHourError = false
                                                                          },
                                                                  Hour07 =
                                                                      new CrewHourStateViewModel
                                                                          {
                                                                              HourColumnName = "07",
                                                                              HourStat = WorkAndRestHourState.Rest,
                                                                              IsHourError = false
                                                                          },
                                                                  Hour08 =
                                                                      new CrewHourStateViewModel
                                                                          {
                                                                              HourColumnName = "08",
                                                                              HourStat = WorkAndRestHourState.Drill,
                                                                              IsHourError = false
                                                                          },
                                                                  Hour09 =
                                                                      new CrewHourStateViewModel
                                                                          {
                                                                              HourColumnName = "09",
                                                                              HourStat = WorkAndRestHourState.Drill,
                                                                              IsHourError = false
                                                                          },
                                                                  Hour10 =
                                                                      new CrewHourStateViewModel
                                                                          {
                                                                              HourColumnName = "10",
                                                                              HourStat = WorkAndRestHourState.Rest,
                                                                              IsHourError = false
                                                                          },
                                                                  Hour11 =
                                                                      new CrewHourStateViewModel
                                                                          {
                                                                              HourColumnName = "11",
                                                                              HourStat = WorkAndRestHourState.Rest,
                                                                              IsHourError = false
                                                                          },
                                                                  Hour12 =
                                                                      new CrewHourStateViewModel
                                                                          {
                                                                              HourColumnName = "12",
                                                                              HourStat =
                                                                                  WorkAndRestHourState.BothHalfDrill,
                                                                              IsHourError = false
                                                                          },
                                                                  Hour13 =
                                                                      new CrewHourStateViewModel
                                                                          {
                                                                              HourColumnName = "13",
                                                                              HourStat =
                                                                                  WorkAndRestHourState.BothHalfDrill,
                                                                              IsHourError = false
                                                                          },
                                                                  Hour14 =
                                                                      new CrewHourStateViewModel
                                                                          {
                                                                              HourColumnName = "14",
                                                                              HourStat = WorkAndRestHourState.Rest,
                                                                              IsHourError = false
                                                                          },
                                                                  Hour15 =
                                                                      new CrewHourStateViewModel
                                                                          {
                                                                              HourColumnName = "15",
                                                                              HourStat = WorkAndRestHourState.NormalWork,
                                                                              IsHourError = false
                                                                          },
                                                                  Hour16 =
                                                                      new CrewHourStateViewModel
                                                                          {
                                                                              HourColumnName = "16",
                                                                              HourStat = WorkAndRestHourState.NormalWork,
                                                                              IsHourError = false
                                                                          },
                                                                  Hour17 =
                                                                      new CrewHourStateViewModel
                                                                          {
                                                                              HourColumnName = "17",
                                                                              HourStat = WorkAndRestHourState.NormalWork,
                                                                              IsHourError = false
                                                                          },
                                                                  Hour18 =
                                                                      new CrewHourStateViewModel
                                                                          {
                                                                              HourColumnName = "18",
                                                                              HourStat = WorkAndRestHourState.Rest,
                                                                              IsHourError = false
                                                                          },
                                                                  Hour19 =
                                                                      new CrewHourStateViewModel
                                                                          {
                                                                              HourColumnName = "19",
                                                                              HourStat = WorkAndRestHourState.Rest,
                                                                              IsHourError = false
                                                                          },
                                                                  Hour20 =
                                                                      new CrewHourStateViewModel
                                                                          {
                                                                              HourColumnName = "20",
                                                                              HourStat = WorkAndRestHourState.Rest,
                                                                              IsHourError = false
                                                                          },
                                                                  Hour21 =
                                                                      new CrewHourStateViewModel
                                                                          {
                                                                              HourColumnName = "21",
                                                                              HourStat = WorkAndRestHourState.Rest,
                                                                              IsHourError = false
                                                                          },
                                                                  Hour22 =
                                                                      new CrewHourStateViewModel
                                                                          {
                                                                              HourColumnName = "22",
                                                                              HourStat = WorkAndRestHourState.Rest,
                                                                              IsHourError = false
                                                                          },
                                                                  Hour23 =
                                                                      new CrewHourStateViewModel
                                                                          {
                                                                              HourColumnName = "23",
                                                                              HourStat = WorkAndRestHourState.Rest,
                                                                              IsHourError = false
                                                                          },
                                                                  TotalNormalHours = 5,
                                                                  TotalOverTimeHours = 2,
                                                                  TotalRestHours = 10,
                                                                  TotalHours = 30,
                                                                  WorkAndRestStatusColour =
                                                                      KPI.Unapproved,
                                                                  WorkAndRestStatusDescription =
                                                                      "Committe",
                                                                  WorkAndRestStatusShortCode =
                                                                      "CM"
                                                              }
                                                  };
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets a value indicating whether is self appraisal visible.
        /// </summary>
        public bool IsSelfAppraisalVisible
        {
            get
            {
                return this._isSelfAppraisalVisible;
            }

            set
            {
                // MvvmLight Set compares the new value with the field using the default equality
                // comparer, stores it and raises PropertyChanged only when they differ, then
                // returns whether a change happened; assigning the same bool again raises nothing.
                this.Set(() => this.IsSelfAppraisalVisible, ref this._isSelfAppraisalVisible, value);
            }
        }

        /// <summary>
        /// Gets or sets the progress.
        /// </summary>
        public ProgressIndicator Progress
        {
            get
            {
                return this._progress;
            }

            set
            {
                // Replaces the whole indicator object; bindings switch to the new instance, and a
                // previous instance is no longer watched by the view once it has been swapped out.
                this.Set(() => this.Progress, ref this._progress, value);
            }
        }

        /// <summary>
        /// Gets or sets the work and rest filter view.
        /// </summary>
        public SideFilterViewModel WorkAndRestFilterView
        {
            get
            {
                return this._workAndRestFilterView;
            }

            set
            {
                // Equality decides whether a change is announced: assigning a different
                // SideFilterViewModel notifies the view, while changes made inside the current
                // instance do not pass through this setter and are reported only by that instance
                // itself.
                this.Set(() => this.WorkAndRestFilterView, ref this._workAndRestFilterView, value);
            }
        }

        /// <summary>
        /// Gets or sets the work and rest details list.
        /// </summary>
        public SpecialisedObservableCollection<CrewMonthHistoryResponseViewModel> WorkAndRestDetailsList
        {
            get
            {
                return this._workAndRestDetailsList;
            }

            set
            {
                // Assigning a new collection notifies bindings of the swap; items added to or
                // removed from the current collection are reported by the collection itself
                // instead. The SelectedMonth setter queries this collection with Any, so it must
                // be assigned before any month is set, or Any throws ArgumentNullException on a
                // null source.
                this.Set(() => this.WorkAndRestDetailsList, ref this._workAndRestDetailsList, value);
            }
        }

        /// <summary>
        /// Gets or sets the total over time hours.
        /// </summary>
        public double TotalOverTimeHours
        {
            get
            {
                return this._totalOverTimeHours;
            }

            set
            {
                // Holds the value exactly as given; the setter does no rounding or summing, so a
                // fractional total such as 7.5 is shown as assigned.
                this.Set(() => this.TotalOverTimeHours, ref this._totalOverTimeHours, value);
            }
        }

        /// <summary>
        /// Gets or sets the total normal time hours.
        /// </summary>
        public double TotalNormalTimeHours
        {
            get
            {
                return this._totalNormalTimeHours;
            }

            set
            {
                this.Set(() => this.TotalNormalTimeHours, ref this._totalNormalTimeHours, value);
            }
        }

        /// <summary>
        /// Gets or sets the total time hours.
        /// </summary>
        public double TotalTimeHours
        {
            get
            {
                return this._totalTimeHours;
            }

            set
            {
                // Stored independently of the overtime and normal totals; the setter does not
                // check that it equals their sum, as the design-time values 10, 10 and 20 happen
                // to do.
                this.Set(() => this.TotalTimeHours, ref this._totalTimeHours, value);
            }
        }

        /// <summary>
        /// Gets or sets the total rest time hours.
        /// </summary>
        public double TotalRestTimeHours
        {
            get
            {
                return this._totalRestTimeHours;
            }

            set
            {
                // Rest total is likewise stored as given, with no link enforced to the other
                // totals or to the number of days in the month.
                this.Set(() => this.TotalRestTimeHours, ref this._totalRestTimeHours, value);
            }
        }

        /// <summary>
        /// Gets or sets the vessel next position.
        /// </summary>
        public VesselPostionViewModel VesselNextPosition
        {
            get
            {
                return this._vesselNextPosition;
            }

            set
            {
                // Set returns true only when a different position is assigned, and only then is a
                // second notification raised, because the arrival text is computed from
                // VesselNextPosition on every read and has no setter of its own to announce
                // changes.
                if (this.Set(() => this.VesselNextPosition, ref this._vesselNextPosition, value))
                {
                    // The notification carries the member name _remainingDaysStatus taken from the
                    // lambda, so a listener must look for exactly that name to refresh the arrival
                    // text.
                    this.RaisePropertyChanged(() => this._remainingDaysStatus);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is thirty minutes.
        /// </summary>
        public bool IsThirtyMinutes
        {
            get
            {
                return this._isThirtyMinutes;
            }

            set
            {
                // One of the hour-kind flags; like IsOverTime, IsDrillTime, IsMedicalTime and
                // IsMixedHours it only stores and announces its value, and any effect on edited
                // cells comes from whatever code reads the flag.
                this.Set(() => this.IsThirtyMinutes, ref this._isThirtyMinutes, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is over time.
        /// </summary>
        public bool IsOverTime
        {
            get
            {
                return this._isOverTime;
            }

            set
            {
                this.Set(() => this.IsOverTime, ref this._isOverTime, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is drill time.
        /// </summary>
        public bool IsDrillTime
        {
            get
            {
                return this._isDrillTime;
            }

            set
            {
                this.Set(() => this.IsDrillTime, ref this._isDrillTime, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is medical time.
        /// </summary>
        public bool IsMedicalTime
        {
            get
            {
                return this._isMedicalTime;
            }

            set
            {
                this.Set(() => this.IsMedicalTime, ref this._isMedicalTime, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is mixed hours.
        /// </summary>
        public bool IsMixedHours
        {
            get
            {
                return this._isMixedHours;
            }

            set
            {
                this.Set(() => this.IsMixedHours, ref this._isMixedHours, value);
            }
        }

        /// <summary>
        /// Gets or sets the crew name.
        /// </summary>
        public string CrewName
        {
            get
            {
                return this._crewName;
            }

            set
            {
                this.Set(() => this.CrewName, ref this._crewName, value);
            }
        }

        /// <summary>
        /// Gets or sets the vessel name.
        /// </summary>
        public string VesselName
        {
            get
            {
                return this._vesselName;
            }

            set
            {
                this.Set(() => this.VesselName, ref this._vesselName, value);
            }
        }

        /// <summary>
        /// Gets or sets the selected month.
        /// </summary>
        public DateTime SelectedMonth
        {
            get
            {
                return this._selectedMonth;
            }

            set
            {
                // While any row reports IsDirty the new month is rejected: an error alert is shown
                // and _selectedMonth, _totalDayInMonth and DateSelected all keep their previous
                // values, so unsaved hour edits are not replaced by a month switch. The alert
                // directs the user to save or cancel first, which are the SaveCommand and
                // CancelCommand paths.
                if (this.WorkAndRestDetailsList.Any(x => x.IsDirty))
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Error, "Please save or cancel before performing any action.");
                }
                else
                {
                    // Computed before Set, so it is refreshed even when the same month is assigned
                    // again. DaysInMonth accounts for leap years: a February in a leap year gives
                    // 29, any other February 28, and April 30.
                    this._totalDayInMonth = DateTime.DaysInMonth(value.Year, value.Month);

                    // Set compares the full DateTime, so two values in the same month but on
                    // different days, or with different times of day, still count as a change and
                    // can reach MonthChanged.
                    if (this.Set(() => this.SelectedMonth, ref this._selectedMonth, value))
                    {
                        // While _isInitialLoad is false the month is only stored, which lets setup
                        // code assign a starting month without calling MonthChanged; once it is
                        // true, every real change calls MonthChanged.
                        if (this._isInitialLoad)
                        {
                            this.MonthChanged();
                        }
                    }

                    // Runs whether or not the month changed. The custom format gives the
                    // abbreviated month name in the current culture, a space and the four-digit
                    // year, for example Jan followed by the year, and drops the day and time.
                    this.DateSelected = this.SelectedMonth.Date.ToString("MMM yyyy");
                }
            }
        }

        /// <summary>
        /// Gets the _remaining days status.
        /// </summary>
        private string _remainingDaysStatus
        {
            // Derived on every read with no backing field: no position or no entity yields an
            // empty string; a count of zero or below yields Arrived, so an overdue arrival also
            // reads Arrived; exactly 1 yields the singular 1 Day to go; any other count, such as
            // 6, yields 6 Days to go.
            get
            {
                if (this.VesselNextPosition == null || this.VesselNextPosition.Entity == null)
                {
                    return string.Empty;
                }

                if (this.VesselNextPosition.Entity.RemainingDaysforArrival <= 0)
                {
                    return "Arrived";
                }

                if (this.VesselNextPosition.Entity.RemainingDaysforArrival == 1)
                {
                    return string.Format("{0} Day to go", this.VesselNextPosition.Entity.RemainingDaysforArrival);
                }

                // Reached for any count above zero that is not exactly 1, and the number is
                // inserted by string.Format using the current culture.
                return string.Format("{0} Days to go", this.VesselNextPosition.Entity.RemainingDaysforArrival);
            }
        }

        /// <summary>
        /// Gets or sets the date selected.
        /// </summary>
        public string DateSelected
        {
            get
            {
                return this._dateSelected;
            }

            set
            {
                this.Set(() => this.DateSelected, ref this._dateSelected, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is select all records.
        /// </summary>
        public bool IsSelectAllRecords
        {
            get
            {
                return this._isSelectAllRecords;
            }

            set
            {
                // SelectAllAction runs only when the flag actually flips, so the view repeating
                // the same value does not rerun it; the new value is already stored when it runs,
                // so it can read IsSelectAllRecords to know which way to apply.
                if (this.Set(() => this.IsSelectAllRecords, ref this._isSelectAllRecords, value))
                {
                    this.SelectAllAction();
                }
            }
        }

        /// <summary>
        /// Gets or sets the crew details.
        /// </summary>
        public VesselCrewMember CrewDetails
        {
            get
            {
                return this._crewDetails;
            }

            set
            {
                this.Set(() => this.CrewDetails, ref this._crewDetails, value);
            }
        }

        /// <summary>
        /// Gets or sets the regime name.
        /// </summary>
        public string RegimeName
        {
            get
            {
                return this._regimeName;
            }

            set
            {
                this.Set(() => this.RegimeName, ref this._regimeName, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is mouse up.
        /// </summary>
        public bool IsMouseUp
        {
            get
            {
                return this._isMouseUp;
            }

            set
            {
                // Stores the flag and notifies the view; this setter itself triggers no other
                // action.
                this.Set(() => this.IsMouseUp, ref this._isMouseUp, value);
            }
        }

        /// <summary>
        /// Gets or sets the vessel header detail.
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return this._vesselHeaderDetail;
            }

            set
            {
                this.Set(() => this.VesselHeaderDetail, ref this._vesselHeaderDetail, value);
            }
        }

        /// <summary>
        /// Gets a value indicating whether is command enable.
        /// </summary>
        public bool IsCommandEnable
        {
            get
            {
                // Always returns true and never raises a change, so anything bound to it stays
                // enabled for the life of the instance.
                return true;
            }
        }

        /// <summary>
        /// Gets the function items.
        /// </summary>
        public MenuItem FunctionItems
        {
            get
            {
                // Built on first read by CreateFunctionItemsAction and cached in _functionItems;
                // later reads return the same MenuItem and it is never rebuilt, so anything
                // CreateFunctionItemsAction depends on must be ready at first access.
                return this._functionItems ?? (this._functionItems = this.CreateFunctionItemsAction());
            }
        }

        /// <summary>
        /// Cache for ReportsGroup; null until the property is first read.
        /// </summary>
        private MenuItem _reportsGroup;

        public MenuItem ReportsGroup
        {
            get
            {
                // Same lazy pattern as FunctionItems: CreateReportGroup runs once, on first read,
                // and its result is reused afterwards with no change notification.
                return this._reportsGroup ?? (this._reportsGroup = this.CreateReportGroup());
            }
        }

        /// <summary>
        /// Backing field for the approval text; it starts as null and outside the designer stays
        /// null until the setter is called.
        /// </summary>
        private string _llyordRegisterApprovalMessage;

        public string LlyordRegisterApprovalMessage
        {
            get
            {
                return _llyordRegisterApprovalMessage;
            }

            set
            {
                // Goes through Set, so unlike the direct field write in the design-mode block it
                // raises the notification by itself.
                this.Set(() => this.LlyordRegisterApprovalMessage, ref this._llyordRegisterApprovalMessage, value);
            }
        }

        /// <summary>
        /// Backing field for SelectStartDate; it starts as DateTime.MinValue, the DateTime default,
        /// until assigned.
        /// </summary>
        private DateTime _selectStartDate;
        public DateTime SelectStartDate
        {
            get
            {
                return _selectStartDate;
            } 
            set
            {
                // Plain store-and-notify; unlike SelectedMonth it has no dirty-row guard and calls
                // nothing when the value changes.
                this.Set(() => this.SelectStartDate, ref this._selectStartDate, value);
            }
        }
        #endregion

        #region Commands

        /// <summary>
        /// Gets the selected item changed command.
        /// </summary>
        public RelayCommand SelectedItemChangedCommand
        {
            get
            {
                // Created once on first read and cached, so the view always binds to the same
                // command instance; SelectItemsChanged takes no parameter and no CanExecute is
                // supplied, so the command is always executable.
                return this._selectedItemChangedCommand ?? (this._selectedItemChangedCommand = new RelayCommand(this.SelectItemsChanged));
            }
        }

        /// <summary>
        /// Gets the mouse up command.
        /// </summary>
        public RelayCommand<IEnumerable<GridViewCellInfo>> MouseUpCommand
        {
            get
            {
                // Typed on the grid's cells: the view passes an IEnumerable<GridViewCellInfo> as
                // the command parameter, which is handed to CellMouseUp; no CanExecute is
                // supplied, so it always runs.
                return this._mouseUpCommand ?? (this._mouseUpCommand = new RelayCommand<IEnumerable<GridViewCellInfo>>(this.CellMouseUp));
            }
        }

        /// <summary>
        /// Gets the commit hours command.
        /// </summary>
        public RelayCommand CommitHoursCommand
        {
            get
            {
                // CommitHours runs only when CanCommitHours returns true at the moment the view
                // queries CanExecute; the instance is cached like the other commands.
                return this._commitHoursCommand ?? (this._commitHoursCommand = new RelayCommand(this.CommitHours, this.CanCommitHours));
            }
        }

        /// <summary>
        /// Gets the clear grid command.
        /// </summary>
        public RelayCommand ClearGridCommand
        {
            get
            {
                // ClearGrid is gated by CanClearGrid in the same way, and the pairing is fixed
                // once the command has been created.
                return this._clearGridCommand ?? (this._clearGridCommand = new RelayCommand(this.ClearGrid, this.CanClearGrid));
            }
        }

        /// <summary>
        /// Gets the save command.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                // RelayCommand takes an Action, so this lambda is async void: Execute returns at
                // the first incomplete await while the save continues, and an exception from the
                // awaited task is rethrown on the captured synchronization context rather than to
                // whoever executed the command. CanSave gates execution.
                return this._saveCommand ?? (this._saveCommand = new RelayCommand(async () => await this.SaveWorkAndRest(), this.CanSave));
            }
        }

        /// <summary>
        /// Gets the cancel command.
        /// </summary>
        public RelayCommand CancelCommand
        {
            get
            {
                // Cancel is gated by CanCancel; together with SaveCommand it is the path the
                // SelectedMonth alert points to before a month switch is accepted.
                return this._cancelCommand ?? (this._cancelCommand = new RelayCommand(this.Cancel, this.CanCancel));
            }
        }

        /// <summary>
        /// Gets the data template mouse up command.
        /// </summary>
        public RelayCommand<IEnumerable<GridViewCellInfo>> DataTemplateMouseUpCommand
        {
            get
            {
                // Takes the same cell collection as MouseUpCommand but is gated by
                // CanDataTemplateCellMouseUp, which receives the same parameter, so whether it can
                // run may depend on which cells are passed.
                return this._dataTemplateMouseUpCommand ?? (this._dataTemplateMouseUpCommand = new RelayCommand<IEnumerable<GridViewCellInfo>>(this.DataTemplateCellMouseUp, this.CanDataTemplateCellMouseUp));
            }
        }

        /// <summary>
        /// Gets the view regime command.
        /// </summary>
        public RelayCommand ViewRegimeCommand
        {
            get
            {
                // No CanExecute is supplied, so ViewRegime is always executable, and it takes no
                // parameter.
                return this._viewRegimeCommand ?? (this._viewRegimeCommand = new RelayCommand(this.ViewRegime));
            }
        }

        #endregion
    }
}
