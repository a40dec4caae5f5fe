/*
 * Holds one month of crew work-and-rest history as 31 fixed day slots, each a
 * CrewMonthHistoryResponseViewModel exposed through its own bindable property. The constructor
 * that takes a navigation context fills every slot with a new child view model that receives the
 * same NavigationContext. The parameterless constructor leaves the slots null and, only in design
 * mode, fills Day1 with sample data for a designer preview. Every setter routes through the base
 * Set helper, so filling a slot and clearing it take the same path. Cleanup walks the slots from
 * Day1 to Day31, lets each child clean itself up, clears the slot, and only then runs the base
 * cleanup.
 */
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.WorkAndRest;
using EvraTo.Framework.Common.Services;
using UnitType = EvraTo.Framework.Common.Model.KPI;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Data
{
    /// <summary>
    /// The class has no list, array or indexer. Callers reach day n only through the property named
    /// Day followed by n, so code that maps a date to a slot has to pick the property by that
    /// number.
    /// </summary>
    public class MonthCrewErrorsCollectionViewModel : Common.ViewModel.BaseViewModel
    {
        /// <summary>
        /// Backing field for the first day. In this class it is written only by passing it by ref
        /// to Set in the Day1 setter, which every assignment, including Cleanup's assignment of
        /// null, goes through.
        /// </summary>
        private CrewMonthHistoryResponseViewModel _day1;
        /// <summary>
        /// The lambda passed to Set names this property as an expression rather than a string
        /// literal, so renaming Day1 keeps the name Set receives in step with the property.
        /// </summary>
        public CrewMonthHistoryResponseViewModel Day1
        {
            // The getter returns the field as it is, with no lazy creation, so it reads null until
            // a constructor or a caller assigns a value.
            get { return _day1; }
            set { Set(() => Day1, ref _day1, value); }
        }

        /// <summary>
        /// Day2 through Day31 repeat the Day1 pattern exactly. Adding or renaming a slot means
        /// changing its field, its property, its line in InitiateCollection and its block in
        /// Cleanup together.
        /// </summary>
        private CrewMonthHistoryResponseViewModel _day2;
        public CrewMonthHistoryResponseViewModel Day2
        {
            get { return _day2; }
            // As with Day1, the setter accepts null, and Cleanup relies on that to empty the slot.
            set { Set(() => Day2, ref _day2, value); }
        }


        private CrewMonthHistoryResponseViewModel _day3;
        public CrewMonthHistoryResponseViewModel Day3
        {
            get { return _day3; }
            set { Set(() => Day3, ref _day3, value); }
        }

        private CrewMonthHistoryResponseViewModel _day4;
        public CrewMonthHistoryResponseViewModel Day4
        {
            get { return _day4; }
            set { Set(() => Day4, ref _day4, value); }
        }

        private CrewMonthHistoryResponseViewModel _day5;
        public CrewMonthHistoryResponseViewModel Day5
        {
            get { return _day5; }
            set { Set(() => Day5, ref _day5, value); }
        }

        private CrewMonthHistoryResponseViewModel _day6;
        public CrewMonthHistoryResponseViewModel Day6
        {
            get { return _day6; }
            set { Set(() => Day6, ref _day6, value); }
        }
        private CrewMonthHistoryResponseViewModel _day7;
        public CrewMonthHistoryResponseViewModel Day7
        {
            get { return _day7; }
            set { Set(() => Day7, ref _day7, value); }
        }

        private CrewMonthHistoryResponseViewModel _day8;
        public CrewMonthHistoryResponseViewModel Day8
        {
            get { return _day8; }
            set { Set(() => Day8, ref _day8, value); }
        }

        private CrewMonthHistoryResponseViewModel _day9;
        public CrewMonthHistoryResponseViewModel Day9
        {
            get { return _day9; }
            set { Set(() => Day9, ref _day9, value); }
        }

        private CrewMonthHistoryResponseViewModel _day10;
        public CrewMonthHistoryResponseViewModel Day10
        {
            get { return _day10; }
            set { Set(() => Day10, ref _day10, value); }
        }

        private CrewMonthHistoryResponseViewModel _day11;
        public CrewMonthHistoryResponseViewModel Day11
        {
            get { return _day11; }
            set { Set(() => Day11, ref _day11, value); }
        }

        private CrewMonthHistoryResponseViewModel _day12;
        public CrewMonthHistoryResponseViewModel Day12
        {
            get { return _day12; }
            set { Set(() => Day12, ref _day12, value); }
        }

        private CrewMonthHistoryResponseViewModel _day13;
        public CrewMonthHistoryResponseViewModel Day13
        {
            get { return _day13; }
            set { Set(() => Day13, ref _day13, value); }
        }

        private CrewMonthHistoryResponseViewModel _day14;
        public CrewMonthHistoryResponseViewModel Day14
        {
            get { return _day14; }
            set { Set(() => Day14, ref _day14, value); }
        }

        private CrewMonthHistoryResponseViewModel _day15;
        public CrewMonthHistoryResponseViewModel Day15
        {
            get { return _day15; }
            set { Set(() => Day15, ref _day15, value); }
        }

        private CrewMonthHistoryResponseViewModel _day16;
        public CrewMonthHistoryResponseViewModel Day16
        {
            get { return _day16; }
            set { Set(() => Day16, ref _day16, value); }
        }

        private CrewMonthHistoryResponseViewModel _day17;
        public CrewMonthHistoryResponseViewModel Day17
        {
            get { return _day17; }
            set { Set(() => Day17, ref _day17, value); }
        }

        private CrewMonthHistoryResponseViewModel _day18;
        public CrewMonthHistoryResponseViewModel Day18
        {
            get { return _day18; }
            set { Set(() => Day18, ref _day18, value); }
        }

        private CrewMonthHistoryResponseViewModel _day19;
        public CrewMonthHistoryResponseViewModel Day19
        {
            get { return _day19; }
            set { Set(() => Day19, ref _day19, value); }
        }

        private CrewMonthHistoryResponseViewModel _day20;
        public CrewMonthHistoryResponseViewModel Day20
        {
            get { return _day20; }
            set { Set(() => Day20, ref _day20, value); }
        }

        private CrewMonthHistoryResponseViewModel _day21;
        public CrewMonthHistoryResponseViewModel Day21
        {
            get { return _day21; }
            set { Set(() => Day21, ref _day21, value); }
        }

        private CrewMonthHistoryResponseViewModel _day22;
        public CrewMonthHistoryResponseViewModel Day22
        {
            get { return _day22; }
            set { Set(() => Day22, ref _day22, value); }
        }

        private CrewMonthHistoryResponseViewModel _day23;
        public CrewMonthHistoryResponseViewModel Day23
        {
            get { return _day23; }
            set { Set(() => Day23, ref _day23, value); }
        }

        private CrewMonthHistoryResponseViewModel _day24;
        public CrewMonthHistoryResponseViewModel Day24
        {
            get { return _day24; }
            set { Set(() => Day24, ref _day24, value); }
        }

        private CrewMonthHistoryResponseViewModel _day25;
        public CrewMonthHistoryResponseViewModel Day25
        {
            get { return _day25; }
            set { Set(() => Day25, ref _day25, value); }
        }

        private CrewMonthHistoryResponseViewModel _day26;
        public CrewMonthHistoryResponseViewModel Day26
        {
            get { return _day26; }
            set { Set(() => Day26, ref _day26, value); }
        }

        private CrewMonthHistoryResponseViewModel _day27;
        public CrewMonthHistoryResponseViewModel Day27
        {
            get { return _day27; }
            set { Set(() => Day27, ref _day27, value); }
        }

        private CrewMonthHistoryResponseViewModel _day28;
        public CrewMonthHistoryResponseViewModel Day28
        {
            get { return _day28; }
            set { Set(() => Day28, ref _day28, value); }
        }

        /// <summary>
        /// Day29, Day30 and Day31 are created and cleaned like every other slot. Nothing in this
        /// class limits the slots to the length of a given month, so in shorter months they keep
        /// whatever InitiateCollection or a caller put there.
        /// </summary>
        private CrewMonthHistoryResponseViewModel _day29;
        public CrewMonthHistoryResponseViewModel Day29
        {
            get { return _day29; }
            set { Set(() => Day29, ref _day29, value); }
        }

        private CrewMonthHistoryResponseViewModel _day30;
        public CrewMonthHistoryResponseViewModel Day30
        {
            get { return _day30; }
            set { Set(() => Day30, ref _day30, value); }
        }

        /// <summary>
        /// Day31 is the last slot, and both InitiateCollection and Cleanup end with it.
        /// </summary>
        private CrewMonthHistoryResponseViewModel _day31;
        public CrewMonthHistoryResponseViewModel Day31
        {
            get { return _day31; }
            set { Set(() => Day31, ref _day31, value); }
        }

        /// <summary>
        /// Runtime constructor. InitiateCollection runs only after base(context) has completed, so
        /// the NavigationContext it hands to each day view model is already in place.
        /// </summary>
        public MonthCrewErrorsCollectionViewModel(INavigationContext context) : base(context)
        {
            // After this call none of the 31 slots is null, so a binding to any DayN can reach its
            // members right away.
            InitiateCollection();
        }

        /// <summary>
        /// Parameterless constructor: it passes a design navigation context to the base and never
        /// calls InitiateCollection, so Day1 to Day31 all start null here.
        /// </summary>
        public MonthCrewErrorsCollectionViewModel()
            : base(Common.Services.Default.NavigationContext.DesignContext())
        {
            // Outside design mode this constructor does nothing more, and every slot stays null
            // until something assigns it. Inside design mode only Day1 gets data, and Day2 to
            // Day31 remain null.
            if (IsInDesignMode)
            {
                // Sample response record. ApprovedDate is fixed while TransactionDate takes the
                // current clock time, so the preview shows a different transaction time on each
                // load.
                var crewMonthHistoryResponse = new CrewMonthHistoryResponse()
                {
                    ApprovedDate = new System.DateTime(2017, 4, 1),
                    TransactionDate = System.DateTime.Now,
                    Comment = "test",
                    CommentCount = 1
                };
                // One comment entry marked not deleted. Together with the Comment text and the
                // CommentCount of 1 set above, the sample shows a single comment.
                crewMonthHistoryResponse.Comments = new System.Collections.Generic.List<TransactionComments>
                {
                    new TransactionComments{IsDeleted = false, RnkId = "VSHP00000008", TransactionComment = "Overrtime"},
                };
                // Department name shown on the sample row.
                crewMonthHistoryResponse.DepartmentName = "Deck";
                // A single error entry with HalfHour 1 and HourCount 2. It lines up with the
                // CrewErrorsCount of 1 that the Day1 initializer below sets.
                crewMonthHistoryResponse.CrewErrors = new System.Collections.Generic.List<CrewErrors>()
                {
                    new CrewErrors() { ErrorDescription = "Error", HalfHour = 1, HourCount = 2 }
                };
                // Day1 wraps the sample response using the constructor that takes a response and a
                // context, then the object initializer sets its display members. These are 24 hour
                // cells named "00" to "23", each with a state and none flagged as an error, plus
                // totals, status colour, status text and flags. The totals of 5 normal, 2
                // overtime, 10 rest and 30 overall are literal values, not counted from the hour
                // cells, so editing a cell here leaves them unchanged.
                Day1 = new CrewMonthHistoryResponseViewModel(crewMonthHistoryResponse, Common.Services.Default.NavigationContext.DesignContext())
                {
                    CrewErrorsCount = 1,
                    Hour00 = new CrewHourStateViewModel()
                    {
                        HourColumnName = "00",
                        HourStat = Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.Normal,
                        IsHourError = false
                    },
                    Hour01 = new CrewHourStateViewModel()
                    {
                        HourColumnName = "01",
                        HourStat = Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.RestPeriods,
                        IsHourError = false
                    },
                    Hour02 = new CrewHourStateViewModel()
                    {
                        HourColumnName = "02",
                        HourStat = Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.RestPeriods,
                        IsHourError = false
                    },
                    Hour03 = new CrewHourStateViewModel()
                    {
                        HourColumnName = "03",
                        HourStat = Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.RestPeriods,
                        IsHourError = false
                    },
                    Hour04 = new CrewHourStateViewModel()
                    {
                        HourColumnName = "04",
                        HourStat = Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.Normal,
                        IsHourError = false
                    },
                    Hour05 = new CrewHourStateViewModel()
                    {
                        HourColumnName = "05",
                        HourStat = Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.Normal,
                        IsHourError = false
                    },
                    Hour06 = new CrewHourStateViewModel()
                    {
                        HourColumnName = "06",
                        HourStat = Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.Normal,
                        IsHourError = false
                    },
                    Hour07 = new CrewHourStateViewModel()
                    {
                        HourColumnName = "07",
                        HourStat = Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.Normal,
                        IsHourError = false
                    },
                    Hour08 = new CrewHourStateViewModel()
                    {
                        HourColumnName = "08",
                        HourStat = Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.Overtime,
                        IsHourError = false
                    },
                    Hour09 = new CrewHourStateViewModel()
                    {
                        HourColumnName = "09",
                        HourStat = Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.Overtime,
                        IsHourError = false
                    },
                    Hour10 = new CrewHourStateViewModel()
                    {
                        HourColumnName = "10",
                        HourStat = Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.Normal,
                        IsHourError = false
                    },
                    Hour11 = new CrewHourStateViewModel()
                    {
                        HourColumnName = "11",
                        HourStat = Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.Normal,
                        IsHourError = false
                    },
                    Hour12 = new CrewHourStateViewModel()
                    {
                        HourColumnName = "12",
                        HourStat = Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.OvertimeAlternate,
                        IsHourError = false
                    },
                    Hour13 = new CrewHourStateViewModel()
                    {
                        HourColumnName = "13",
                        HourStat = Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.OvertimeAlternate,
                        IsHourError = false
                    },
                    Hour14 = new CrewHourStateViewModel()
                    {
                        HourColumnName = "14",
                        HourStat = Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.Normal,
                        IsHourError = false
                    },
                    Hour15 = new CrewHourStateViewModel()
                    {
                        HourColumnName = "15",
                        HourStat = Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.Rested,
                        IsHourError = false
                    },
                    Hour16 = new CrewHourStateViewModel()
                    {
                        HourColumnName = "16",
                        HourStat = Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.Rested,
                        IsHourError = false
                    },
                    Hour17 = new CrewHourStateViewModel()
                    {
                        HourColumnName = "17",
                        HourStat = Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.Rested,
                        IsHourError = false
                    },
                    Hour18 = new CrewHourStateViewModel()
                    {
                        HourColumnName = "18",
                        HourStat = Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.Normal,
                        IsHourError = false
                    },
                    Hour19 = new CrewHourStateViewModel()
                    {
                        HourColumnName = "19",
                        HourStat = Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.Normal,
                        IsHourError = false
                    },
                    Hour20 = new CrewHourStateViewModel()
                    {
                        HourColumnName = "20",
                        HourStat = Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.Normal,
                        IsHourError = false
                    },
                    Hour21 = new CrewHourStateViewModel()
                    {
                        HourColumnName = "21",
                        HourStat = Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.Normal,
                        IsHourError = false
                    },
                    Hour22 = new CrewHourStateViewModel()
                    {
                        HourColumnName = "22",
                        HourStat = Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.Normal,
                        IsHourError = false
                    },
                    Hour23 = new CrewHourStateViewModel()
                    {
                        HourColumnName = "23",
                        HourStat = Common.Module.ViewModel.Data.Enumerations.WorkAndRestHourState.Normal,
                        IsHourError = false
                    },
                    TotalNormalHours = 5,
                    TotalOverTimeHours = 2,
                    TotalRestHours = 10,
                    TotalHours = 30,
                    WorkAndRestStatusColour = UnitType.Caution,
                    WorkAndRestStatusDescription = "Committe",
                    WorkAndRestStatusShortCode = "CM",
                    IsCommentIgnored = true,
                    IsWarning = true
                };
            }
        }

        /// <summary>
        /// Gives every slot its own new view model built from the shared NavigationContext and the
        /// same false flag. It is called only from the context constructor, when every slot is
        /// still null, so no earlier child is replaced without its Cleanup being run.
        /// </summary>
        private void InitiateCollection()
        {
            // Each child is built independently of the others, so the order of these 31 lines
            // affects only the order in which change notifications are raised.
            Day1 = new CrewMonthHistoryResponseViewModel(NavigationContext, false);
            Day2 = new CrewMonthHistoryResponseViewModel(NavigationContext, false);
            Day3 = new CrewMonthHistoryResponseViewModel(NavigationContext, false);
            Day4 = new CrewMonthHistoryResponseViewModel(NavigationContext, false);
            Day5 = new CrewMonthHistoryResponseViewModel(NavigationContext, false);
            Day6 = new CrewMonthHistoryResponseViewModel(NavigationContext, false);
            Day7 = new CrewMonthHistoryResponseViewModel(NavigationContext, false);
            Day8 = new CrewMonthHistoryResponseViewModel(NavigationContext, false);
            Day9 = new CrewMonthHistoryResponseViewModel(NavigationContext, false);
            Day10 = new CrewMonthHistoryResponseViewModel(NavigationContext, false);
            Day11 = new CrewMonthHistoryResponseViewModel(NavigationContext, false);
            Day12 = new CrewMonthHistoryResponseViewModel(NavigationContext, false);
            Day13 = new CrewMonthHistoryResponseViewModel(NavigationContext, false);
            Day14 = new CrewMonthHistoryResponseViewModel(NavigationContext, false);
            Day15 = new CrewMonthHistoryResponseViewModel(NavigationContext, false);
            Day16 = new CrewMonthHistoryResponseViewModel(NavigationContext, false);
            Day17 = new CrewMonthHistoryResponseViewModel(NavigationContext, false);
            Day18 = new CrewMonthHistoryResponseViewModel(NavigationContext, false);
            Day19 = new CrewMonthHistoryResponseViewModel(NavigationContext, false);
            Day20 = new CrewMonthHistoryResponseViewModel(NavigationContext, false);
            Day21 = new CrewMonthHistoryResponseViewModel(NavigationContext, false);
            Day22 = new CrewMonthHistoryResponseViewModel(NavigationContext, false);
            Day23 = new CrewMonthHistoryResponseViewModel(NavigationContext, false);
            Day24 = new CrewMonthHistoryResponseViewModel(NavigationContext, false);
            Day25 = new CrewMonthHistoryResponseViewModel(NavigationContext, false);
            Day26 = new CrewMonthHistoryResponseViewModel(NavigationContext, false);
            Day27 = new CrewMonthHistoryResponseViewModel(NavigationContext, false);
            Day28 = new CrewMonthHistoryResponseViewModel(NavigationContext, false);
            Day29 = new CrewMonthHistoryResponseViewModel(NavigationContext, false);
            Day30 = new CrewMonthHistoryResponseViewModel(NavigationContext, false);
            // Slot 31 is filled here whatever the month, matching the unconditional handling of
            // every slot in Cleanup.
            Day31 = new CrewMonthHistoryResponseViewModel(NavigationContext, false);
        }

        /// <summary>
        /// Releases every day view model before the base cleanup, so each child finishes while this
        /// view model's base state is still intact. Each slot is checked for null first. That
        /// covers the parameterless constructor outside design mode, where all slots are null, and
        /// a second call to Cleanup, where the first call already cleared them.
        /// </summary>
        public override void Cleanup()
        {
            // The child is cleaned before the slot is cleared, because once null is assigned this
            // view model no longer holds a reference to call it through.
            if (Day1 != null)
            {
                // The child tidies its own state before it is released.
                Day1.Cleanup();
                // Clearing through the property rather than the field sends the change through
                // Set, the same way a new value would.
                Day1 = null;
            }
            // Same check, cleanup and clear for Day2. The blocks are independent, so a null slot
            // only skips its own block and the loop goes on to the next day.
            if (Day2 != null)
            {
                Day2.Cleanup();
                Day2 = null;
            }
            if (Day3 != null)
            {
                Day3.Cleanup();
                Day3 = null;
            }
            if (Day4 != null)
            {
                Day4.Cleanup();
                Day4 = null;
            }
            if (Day5 != null)
            {
                Day5.Cleanup();
                Day5 = null;
            }
            if (Day6 != null)
            {
                Day6.Cleanup();
                Day6 = null;
            }
            if (Day7 != null)
            {
                Day7.Cleanup();
                Day7 = null;
            }
            if (Day8 != null)
            {
                Day8.Cleanup();
                Day8 = null;
            }
            if (Day9 != null)
            {
                Day9.Cleanup();
                Day9 = null;
            }
            if (Day10 != null)
            {
                Day10.Cleanup();
                Day10 = null;
            }
            if (Day11 != null)
            {
                Day11.Cleanup();
                Day11 = null;
            }
            if (Day12 != null)
            {
                Day12.Cleanup();
                Day12 = null;
            }
            if (Day13 != null)
            {
                Day13.Cleanup();
                Day13 = null;
            }
            if (Day14 != null)
            {
                Day14.Cleanup();
                Day14 = null;
            }
            // Day15 follows the same steps. A slot set to null by a caller before Cleanup is
            // simply passed over.
            if (Day15 != null)
            {
                Day15.Cleanup();
                Day15 = null;
            }
            if (Day16 != null)
            {
                Day16.Cleanup();
                Day16 = null;
            }
            if (Day17 != null)
            {
                Day17.Cleanup();
                Day17 = null;
            }
            if (Day18 != null)
            {
                Day18.Cleanup();
                Day18 = null;
            }
            if (Day19 != null)
            {
                Day19.Cleanup();
                Day19 = null;
            }
            if (Day20 != null)
            {
                Day20.Cleanup();
                Day20 = null;
            }
            if (Day21 != null)
            {
                Day21.Cleanup();
                Day21 = null;
            }
            if (Day22 != null)
            {
                Day22.Cleanup();
                Day22 = null;
            }
            if (Day23 != null)
            {
                Day23.Cleanup();
                Day23 = null;
            }
            if (Day24 != null)
            {
                Day24.Cleanup();
                Day24 = null;
            }
            if (Day25 != null)
            {
                Day25.Cleanup();
                Day25 = null;
            }
            if (Day26 != null)
            {
                Day26.Cleanup();
                Day26 = null;
            }
            if (Day27 != null)
            {
                Day27.Cleanup();
                Day27 = null;
            }
            if (Day28 != null)
            {
                Day28.Cleanup();
                Day28 = null;
            }
            // Day29 to Day31 are handled exactly like the earlier days, since this class fills and
            // clears them regardless of month length.
            if (Day29 != null)
            {
                Day29.Cleanup();
                Day29 = null;
            }
            if (Day30 != null)
            {
                Day30.Cleanup();
                Day30 = null;
            }
            // Last slot. After this block every DayN property reads null.
            if (Day31 != null)
            {
                Day31.Cleanup();
                Day31 = null;
            }
            // Base cleanup runs last, after all 31 slots have been cleaned and cleared, so nothing
            // in the base runs while a child still hangs off this view model.
            base.Cleanup();
        }
    }
}
