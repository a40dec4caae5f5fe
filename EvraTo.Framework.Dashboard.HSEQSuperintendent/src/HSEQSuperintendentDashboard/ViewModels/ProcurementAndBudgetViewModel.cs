/*
 * Supplies a procurement and budget dashboard with bindable state. The constructor builds two
 * separate, hard-coded object graphs. One is grouped by month, and each month lists its vessels.
 * The other is grouped by vessel, and each vessel lists monthly order-status entries alongside its
 * colour chart. Views read them through AllVessels and Vessels and write picks back through the
 * selection and expansion properties, whose setters all store the value and then raise
 * PropertyChanged through one shared helper; no selection change recomputes anything else, and
 * every selection starts null.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace HSEQSuperintendentDashboard.ViewModels
{
    /// <summary>
    /// Implements INotifyPropertyChanged so that data bindings are told when a property is
    /// reassigned. Changes inside the collections are announced separately, by
    /// ObservableCollection's own collection-changed events.
    /// </summary>
    public class ProcurementAndBudgetViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Month-first graph. Its Vessel objects are created separately from those in _vessels,
        /// even where the figures match, so editing a vessel in one graph never alters the other.
        /// </summary>
        private ProcurementAndBudget.AllVessels _allVessels;
        /// <summary>
        /// The constructor never assigns this, so it stays null until a binding or caller sets it.
        /// No other member reads it.
        /// </summary>
        private ProcurementAndBudget.AllVesselsMonths _allMonthsSelectedMonth;
        /// <summary>
        /// Vessel-first list. These vessels set Months as well as ChartData, while the vessels
        /// inside _allVessels set only totals and ChartData.
        /// </summary>
        private ObservableCollection<ProcurementAndBudget.Vessel> _vessels;

        /// <summary>
        /// Starts null. Because the setter drops null, it can never go back to null once a vessel
        /// has been assigned.
        /// </summary>
        private ProcurementAndBudget.Vessel _selectedVessel;
        /// <summary>
        /// Nothing ties this to SelectedVessel. Changing the vessel leaves it untouched, so it can
        /// still point into another vessel's Months list.
        /// </summary>
        private ProcurementAndBudget.OrderStatusMonth _selectedMonth;

        /// <summary>
        /// Defaults to false. The class only stores and announces it and never reads it.
        /// </summary>
        private bool _isOverdueExpanded;

        /// <summary>
        /// Labels for the eight colour series. Field initializers run before the constructor body,
        /// so these strings are already set when the constructor copies them into each
        /// ColorChartData.Name.
        /// </summary>
        private string _blueName = "Crewing";
        /// <summary>
        /// Each ColorChartData keeps the string reference it received at construction. Reassigning
        /// one of these fields later does not relabel chart entries that already exist.
        /// </summary>
        private string _darkBlueName = "Untitled";
        private string _lightBlueName = "Management";
        private string _redName = "Insurance";
        private string _greenName = "Safety";
        private string _darkGreenName = "Untilted";
        private string _yellowName = "Technical";
        /// <summary>
        /// Every ChartData built below uses these same eight fields, so all vessels in both graphs
        /// share identical series names, and only Val and Percent vary between them.
        /// </summary>
        private string _lightGrayName = "Other";

        /// <summary>
        /// Builds all sample data eagerly and writes the backing fields directly rather than the
        /// properties. No PropertyChanged fires during construction, and bindings pick the data up
        /// on their first read.
        /// </summary>
        public ProcurementAndBudgetViewModel()
        {
            // Two month entries, each with its own Vessel list of a different length: the first
            // holds four vessels and the second holds two. A view iterating Months must not assume
            // the same vessel count per month.
            _allVessels = new ProcurementAndBudget.AllVessels()
            {
                Months = new ObservableCollection<ProcurementAndBudget.AllVesselsMonths>()
                {
                    new ProcurementAndBudget.AllVesselsMonths()
                    {
                        // MonthName is plain text and nothing here parses it. Entries keep the
                        // order written, which is the order the ObservableCollection enumerates
                        // them.
                        MonthName = "May 2018",
                        Vessels   = new ObservableCollection<ProcurementAndBudget.Vessel>()
                        {
                            new ProcurementAndBudget.Vessel()
                            {
                                // For this entry, Spent and Remaining add up to Total: 128495 +
                                // 87005 = 215500. All the figures are literals, so nothing
                                // recalculates Remaining or Percent when Spent changes.
                                Name    = "Coral Dawn",
                                Spent   = 128495,
                                Remaining = 87005,
                                Total   = 215500,
                                Percent = -41,
                                ChartData = new ObservableCollection<ProcurementAndBudget.ChartData>
                                {
                                    new ProcurementAndBudget.ChartData()
                                    {
                                        // One ChartData per vessel, with all eight colour slots
                                        // filled, including zero-valued ones such as Val = 0,
                                        // Percent = 0. A view reading this data finds a
                                        // ColorChartData in every slot. Percent may be negative.
                                        Blue      = new ProcurementAndBudget.ColorChartData() { Name = _blueName, Val = 600, Percent = 20 },
                                        DarkBlue  = new ProcurementAndBudget.ColorChartData() { Name = _darkBlueName, Val = 50, Percent = -5 },
                                        LightBlue = new ProcurementAndBudget.ColorChartData() { Name = _lightBlueName, Val = 300, Percent = 10 },
                                        Red       = new ProcurementAndBudget.ColorChartData() { Name = _redName, Val = 450, Percent = -10 },
                                        Green     = new ProcurementAndBudget.ColorChartData() { Name = _greenName, Val = 100, Percent = -50 },
                                        DarkGreen = new ProcurementAndBudget.ColorChartData() { Name = _darkGreenName, Val = 0, Percent = 0 },
                                        Yellow    = new ProcurementAndBudget.ColorChartData() { Name = _yellowName, Val = 650, Percent = 10 },
                                        LightGray = new ProcurementAndBudget.ColorChartData() { Name = _lightGrayName, Val = 600, Percent = 6 }
                                    }
                                }
                            },
                            new ProcurementAndBudget.Vessel()
                            {
                                Name    = "Coral Heron",
                                Spent   = 140740,
                                Remaining = 86260,
                                Total   = 227000,
                                Percent = -38,
                                ChartData = new ObservableCollection<ProcurementAndBudget.ChartData>
                                {
                                    new ProcurementAndBudget.ChartData()
                                    {
                                        // Same slot layout as the first vessel, with different Val
                                        // and Percent literals. DarkBlue and DarkGreen are zero
                                        // here, so a chart must tolerate empty segments.
                                        Blue      = new ProcurementAndBudget.ColorChartData() { Name = _blueName, Val = 600, Percent = 20 },
                                        DarkBlue  = new ProcurementAndBudget.ColorChartData() { Name = _darkBlueName, Val = 0, Percent = 0 },
                                        LightBlue = new ProcurementAndBudget.ColorChartData() { Name = _lightBlueName, Val = 250, Percent = 20 },
                                        Red       = new ProcurementAndBudget.ColorChartData() { Name = _redName, Val = 350, Percent = 17 },
                                        Green     = new ProcurementAndBudget.ColorChartData() { Name = _greenName, Val = 800, Percent = 30 },
                                        DarkGreen = new ProcurementAndBudget.ColorChartData() { Name = _darkGreenName, Val = 0, Percent = 0 },
                                        Yellow    = new ProcurementAndBudget.ColorChartData() { Name = _yellowName, Val = 150, Percent = 9 },
                                        LightGray = new ProcurementAndBudget.ColorChartData() { Name = _lightGrayName, Val = 920, Percent = 9 }
                                    }
                                }
                            },
                            new ProcurementAndBudget.Vessel()
                            {
                                Name    = "Coral Kite",
                                Spent   = 211462,
                                Remaining = 38538,
                                Total   = 250000,
                                Percent = -15,
                                ChartData = new ObservableCollection<ProcurementAndBudget.ChartData>
                                {
                                    new ProcurementAndBudget.ChartData()
                                    {
                                        // Percent receives fractional literals such as 4.8, so its
                                        // type must be non-integral. Every Val literal here is a
                                        // whole number.
                                        Blue      = new ProcurementAndBudget.ColorChartData() { Name = _blueName, Val = 650, Percent = -13 },
                                        DarkBlue  = new ProcurementAndBudget.ColorChartData() { Name = _darkBlueName, Val = 0, Percent = 0 },
                                        LightBlue = new ProcurementAndBudget.ColorChartData() { Name = _lightBlueName, Val = 270, Percent = 7 },
                                        Red       = new ProcurementAndBudget.ColorChartData() { Name = _redName, Val = 480, Percent = 4.8 },
                                        Green     = new ProcurementAndBudget.ColorChartData() { Name = _greenName, Val = 250, Percent = 2 },
                                        DarkGreen = new ProcurementAndBudget.ColorChartData() { Name = _darkGreenName, Val = 200, Percent = -11 },
                                        Yellow    = new ProcurementAndBudget.ColorChartData() { Name = _yellowName, Val = 150, Percent = 15 },
                                        LightGray = new ProcurementAndBudget.ColorChartData() { Name = _lightGrayName, Val = 650, Percent = 65 }
                                    }
                                }
                            },
                            new ProcurementAndBudget.Vessel()
                            {
                                Name    = "Coral Heron",
                                Spent   = 201355,
                                Remaining = 3887,
                                Total   = 240225,
                                Percent = -16,
                                ChartData = new ObservableCollection<ProcurementAndBudget.ChartData>
                                {
                                    new ProcurementAndBudget.ChartData()
                                    {
                                        // These slot values are repeated exactly by the second
                                        // vessel of the next month and by the fourth vessel of the
                                        // vessel-first list. Each copy is a new object.
                                        Blue      = new ProcurementAndBudget.ColorChartData() { Name = _blueName, Val = 550, Percent = -13 },
                                        DarkBlue  = new ProcurementAndBudget.ColorChartData() { Name = _darkBlueName, Val = 0, Percent = 0 },
                                        LightBlue = new ProcurementAndBudget.ColorChartData() { Name = _lightBlueName, Val = 170, Percent = 7 },
                                        Red       = new ProcurementAndBudget.ColorChartData() { Name = _redName, Val = 280, Percent = 4.8 },
                                        Green     = new ProcurementAndBudget.ColorChartData() { Name = _greenName, Val = 450, Percent = 2 },
                                        DarkGreen = new ProcurementAndBudget.ColorChartData() { Name = _darkGreenName, Val = 260, Percent = -11 },
                                        Yellow    = new ProcurementAndBudget.ColorChartData() { Name = _yellowName, Val = 350, Percent = 15 },
                                        LightGray = new ProcurementAndBudget.ColorChartData() { Name = _lightGrayName, Val = 460, Percent = 65 }
                                    }
                                }
                            }
                        }
                    },
                    new ProcurementAndBudget.AllVesselsMonths()
                    {
                        MonthName = "July 2018",
                        Vessels   = new ObservableCollection<ProcurementAndBudget.Vessel>()
                        {
                            new ProcurementAndBudget.Vessel()
                            {
                                // This month repeats the first vessel's Spent, Remaining, Total
                                // and Percent but gives its chart different slot values. The
                                // totals are therefore independent literals, not sums of the chart
                                // slots.
                                Name    = "Coral Dawn",
                                Spent   = 128495,
                                Remaining = 87005,
                                Total   = 215500,
                                Percent = -41,
                                ChartData = new ObservableCollection<ProcurementAndBudget.ChartData>
                                {
                                    new ProcurementAndBudget.ChartData()
                                    {
                                        // Slot values are free-standing literals. Nothing checks
                                        // that the Val figures or Percent shares add up to any
                                        // total.
                                        Blue      = new ProcurementAndBudget.ColorChartData() { Name = _blueName, Val = 150, Percent = -3 },
                                        DarkBlue  = new ProcurementAndBudget.ColorChartData() { Name = _darkBlueName, Val = 0, Percent = 0 },
                                        LightBlue = new ProcurementAndBudget.ColorChartData() { Name = _lightBlueName, Val = 270, Percent = 27 },
                                        Red       = new ProcurementAndBudget.ColorChartData() { Name = _redName, Val = 240, Percent = -4.8 },
                                        Green     = new ProcurementAndBudget.ColorChartData() { Name = _greenName, Val = 350, Percent = 2 },
                                        DarkGreen = new ProcurementAndBudget.ColorChartData() { Name = _darkGreenName, Val = 210, Percent = -31 },
                                        Yellow    = new ProcurementAndBudget.ColorChartData() { Name = _yellowName, Val = 350, Percent = 15 },
                                        LightGray = new ProcurementAndBudget.ColorChartData() { Name = _lightGrayName, Val = 360, Percent = 65 }
                                    }
                                }
                            },
                            new ProcurementAndBudget.Vessel()
                            {
                                Name    = "Coral Kite",
                                Spent   = 211462,
                                Remaining = 38538,
                                Total   = 250000,
                                Percent = -15,
                                ChartData = new ObservableCollection<ProcurementAndBudget.ChartData>
                                {
                                    new ProcurementAndBudget.ChartData()
                                    {
                                        // Same numbers as the fourth vessel of the first month,
                                        // but built as fresh objects, so editing one leaves the
                                        // other unchanged.
                                        Blue      = new ProcurementAndBudget.ColorChartData() { Name = _blueName, Val = 550, Percent = -13 },
                                        DarkBlue  = new ProcurementAndBudget.ColorChartData() { Name = _darkBlueName, Val = 0, Percent = 0 },
                                        LightBlue = new ProcurementAndBudget.ColorChartData() { Name = _lightBlueName, Val = 170, Percent = 7 },
                                        Red       = new ProcurementAndBudget.ColorChartData() { Name = _redName, Val = 280, Percent = 4.8 },
                                        Green     = new ProcurementAndBudget.ColorChartData() { Name = _greenName, Val = 450, Percent = 2 },
                                        DarkGreen = new ProcurementAndBudget.ColorChartData() { Name = _darkGreenName, Val = 260, Percent = -11 },
                                        Yellow    = new ProcurementAndBudget.ColorChartData() { Name = _yellowName, Val = 350, Percent = 15 },
                                        LightGray = new ProcurementAndBudget.ColorChartData() { Name = _lightGrayName, Val = 460, Percent = 65 }
                                    }
                                }
                            }
                            
                        }
                    }
                }
            };

            // Vessel-first list. It has four new Vessel objects whose names, totals and ChartData
            // values match the first month-first entry, plus a Months list for each.
            _vessels = new ObservableCollection<ProcurementAndBudget.Vessel>()
            {
                new ProcurementAndBudget.Vessel()
                {
                    // Only this first vessel has a fully populated month with view figures,
                    // overdue orders, urgent items and ring data. Its second month lacks the
                    // overdue and urgent lists, and the other vessels get a month holding only a
                    // name.
                    Name      = "Coral Dawn",
                    Spent     = 128495,
                    Remaining = 87005,
                    Total     = 215500,
                    Percent   = -41,
                    Months    = new ObservableCollection<ProcurementAndBudget.OrderStatusMonth>()
                    {
                        new ProcurementAndBudget.OrderStatusMonth()
                        {
                            // In this month, the day averages equal Actual and Budget divided by
                            // 31: 174555 / 31 ≈ 5630.81 and 215500 / 31 ≈ 6951.61. MonthPercent
                            // -19 matches 174555 / 215500 ≈ 0.81, that is 19 below 100. These are
                            // literals, so editing Actual or Budget leaves them unchanged.
                            MonthName = "May 2018",
                            DonutViewData = new ProcurementAndBudget.DoughnutViewData()
                            {
                                Actual = 174555, Budget = 215500, DayAverageTop = 5630.81, DayAverageBottom = 6951.61,
                                MonthPercent = -19,
                                YTDPercent =  - 4.1,
                                MonthName = "May",
                                Year = "2018"
                            },
                            Overdue   = new ObservableCollection<ProcurementAndBudget.Overdue>()
                            {
                                new ProcurementAndBudget.Overdue()
                                {
                                    // Title is kept as an opaque string. The stage fields take
                                    // small integers. SignedDate reads DateTime.Now when the
                                    // constructor runs, so it changes on every launch, while the
                                    // next entry uses a fixed DateTime.
                                    Title = "659803450-23", 
                                    Placed = 2, 
                                    Shiped = 3,
                                    Warehouse = 0,
                                    Agent = 2,
                                    Received = 1,
                                    SignedBy = "Jordan Pike",
                                    SignedDate = DateTime.Now
                                },
                                   new ProcurementAndBudget.Overdue()
                                {
                                    Title = "659803130-24", 
                                    Placed = 3, 
                                    Shiped = 2,
                                    Warehouse = 1,
                                    Agent = 0,
                                    Received = 1,
                                    SignedBy = "Elena Varga",
                                    SignedDate = new DateTime(2018, 1, 21)
                                }
                            },
                            Urgent   = new ObservableCollection<string>()
                            {
                                "385122961-15"
                            },
                            DonutData = new ObservableCollection<ProcurementAndBudget.DoughnutChartData>()
                            {
                                new ProcurementAndBudget.DoughnutChartData()
                                {
                                    // Each DoughnutChartData holds two ring segments, and this
                                    // month has five rings. In every pair built in this
                                    // constructor, the two values sum to 100, for example 73 + 27,
                                    // so the two segments split a 100-unit ring.
                                    SeriesData = new ObservableCollection<ProcurementAndBudget.DoughnutChartRingSeriesData>
                                    {
                                        new ProcurementAndBudget.DoughnutChartRingSeriesData() {Value = 73},
                                        new ProcurementAndBudget.DoughnutChartRingSeriesData() {Value = 27}
                                    }
                                },
                                new ProcurementAndBudget.DoughnutChartData()
                                {
                                    SeriesData = new ObservableCollection<ProcurementAndBudget.DoughnutChartRingSeriesData>
                                    {
                                        new ProcurementAndBudget.DoughnutChartRingSeriesData() {Value = 77},
                                        new ProcurementAndBudget.DoughnutChartRingSeriesData() {Value = 23}
                                    }
                                },
                                new ProcurementAndBudget.DoughnutChartData()
                                {
                                    SeriesData = new ObservableCollection<ProcurementAndBudget.DoughnutChartRingSeriesData>
                                    {
                                        new ProcurementAndBudget.DoughnutChartRingSeriesData() {Value = 82},
                                        new ProcurementAndBudget.DoughnutChartRingSeriesData() {Value = 18}
                                    }
                                },
                                new ProcurementAndBudget.DoughnutChartData()
                                {
                                    SeriesData = new ObservableCollection<ProcurementAndBudget.DoughnutChartRingSeriesData>
                                    {
                                        new ProcurementAndBudget.DoughnutChartRingSeriesData() {Value = 88},
                                        new ProcurementAndBudget.DoughnutChartRingSeriesData() {Value = 12}
                                    }
                                },
                                new ProcurementAndBudget.DoughnutChartData()
                                {
                                    SeriesData = new ObservableCollection<ProcurementAndBudget.DoughnutChartRingSeriesData>
                                    {
                                        new ProcurementAndBudget.DoughnutChartRingSeriesData() {Value = 84},
                                        new ProcurementAndBudget.DoughnutChartRingSeriesData() {Value = 16}
                                    }
                                },
                            }
                        },
                        new ProcurementAndBudget.OrderStatusMonth()
                        {
                            MonthName     = "June 2018",
                            DonutViewData = new ProcurementAndBudget.DoughnutViewData()
                            {
                                Actual = 124555, Budget = 205500, DayAverageTop = 5000.81, DayAverageBottom = 5031.61,
                                MonthPercent =  - 9,
                                YTDPercent = - 1.1,
                                MonthName = "June",
                                Year = "2018"
                            },
                            DonutData = new ObservableCollection<ProcurementAndBudget.DoughnutChartData>()
                            {
                                new ProcurementAndBudget.DoughnutChartData()
                                {
                                    // This month sets only MonthName, DonutViewData and DonutData.
                                    // Overdue and Urgent keep whatever OrderStatusMonth gives them
                                    // by default, so a view showing this month must cope without
                                    // them. The five ring pairs still sum to 100, for example 64 +
                                    // 36.
                                    SeriesData = new ObservableCollection<ProcurementAndBudget.DoughnutChartRingSeriesData>
                                    {
                                        new ProcurementAndBudget.DoughnutChartRingSeriesData() {Value = 64},
                                        new ProcurementAndBudget.DoughnutChartRingSeriesData() {Value = 36}
                                    }
                                },
                                new ProcurementAndBudget.DoughnutChartData()
                                {
                                    SeriesData = new ObservableCollection<ProcurementAndBudget.DoughnutChartRingSeriesData>
                                    {
                                        new ProcurementAndBudget.DoughnutChartRingSeriesData() {Value = 78},
                                        new ProcurementAndBudget.DoughnutChartRingSeriesData() {Value = 22}
                                    }
                                },
                                new ProcurementAndBudget.DoughnutChartData()
                                {
                                    SeriesData = new ObservableCollection<ProcurementAndBudget.DoughnutChartRingSeriesData>
                                    {
                                        new ProcurementAndBudget.DoughnutChartRingSeriesData() {Value = 89},
                                        new ProcurementAndBudget.DoughnutChartRingSeriesData() {Value = 11}
                                    }
                                },
                                new ProcurementAndBudget.DoughnutChartData()
                                {
                                    SeriesData = new ObservableCollection<ProcurementAndBudget.DoughnutChartRingSeriesData>
                                    {
                                        new ProcurementAndBudget.DoughnutChartRingSeriesData() {Value = 66},
                                        new ProcurementAndBudget.DoughnutChartRingSeriesData() {Value = 34}
                                    }
                                },
                                new ProcurementAndBudget.DoughnutChartData()
                                {
                                    SeriesData = new ObservableCollection<ProcurementAndBudget.DoughnutChartRingSeriesData>
                                    {
                                        new ProcurementAndBudget.DoughnutChartRingSeriesData() {Value = 50},
                                        new ProcurementAndBudget.DoughnutChartRingSeriesData() {Value = 50}
                                    }
                                },
                            }
                        }
                    },
                    ChartData = new ObservableCollection<ProcurementAndBudget.ChartData>
                    {
                        new ProcurementAndBudget.ChartData()
                        {
                            // Repeats the first month-first vessel's chart values in new objects,
                            // so the two graphs can drift apart if either is edited.
                            Blue      = new ProcurementAndBudget.ColorChartData() { Name = _blueName, Val = 600, Percent = 20 },
                            DarkBlue  = new ProcurementAndBudget.ColorChartData() { Name = _darkBlueName, Val = 50, Percent = -5 },
                            LightBlue = new ProcurementAndBudget.ColorChartData() { Name = _lightBlueName, Val = 300, Percent = 10 },
                            Red       = new ProcurementAndBudget.ColorChartData() { Name = _redName, Val = 450, Percent = -10 },
                            Green     = new ProcurementAndBudget.ColorChartData() { Name = _greenName, Val = 100, Percent = -50 },
                            DarkGreen = new ProcurementAndBudget.ColorChartData() { Name = _darkGreenName, Val = 0, Percent = 0 },
                            Yellow    = new ProcurementAndBudget.ColorChartData() { Name = _yellowName, Val = 650, Percent = 10 },
                            LightGray = new ProcurementAndBudget.ColorChartData() { Name = _lightGrayName, Val = 600, Percent = 6 }
                        }
                    }
                },
                new ProcurementAndBudget.Vessel()
                {
                    Name      = "Coral Heron",
                    Spent     = 140740,
                    Remaining = 86260,
                    Total     = 227000,
                    Percent   = -38,
                    Months    = new ObservableCollection<ProcurementAndBudget.OrderStatusMonth>()
                    {
                        new ProcurementAndBudget.OrderStatusMonth()
                        {
                            // A month with only MonthName set. DonutViewData, Overdue, Urgent and
                            // DonutData stay at their type defaults, so anything bound to them
                            // sees whatever those defaults are.
                            MonthName = "August 2018",

                        }
                    },
                    ChartData = new ObservableCollection<ProcurementAndBudget.ChartData>
                    {
                        new ProcurementAndBudget.ChartData()
                        {
                            // Matches the second month-first vessel's chart, built anew.
                            Blue      = new ProcurementAndBudget.ColorChartData() { Name = _blueName, Val = 600, Percent = 20 },
                            DarkBlue  = new ProcurementAndBudget.ColorChartData() { Name = _darkBlueName, Val = 0, Percent = 0 },
                            LightBlue = new ProcurementAndBudget.ColorChartData() { Name = _lightBlueName, Val = 250, Percent = 20 },
                            Red       = new ProcurementAndBudget.ColorChartData() { Name = _redName, Val = 350, Percent = 17 },
                            Green     = new ProcurementAndBudget.ColorChartData() { Name = _greenName, Val = 800, Percent = 30 },
                            DarkGreen = new ProcurementAndBudget.ColorChartData() { Name = _darkGreenName, Val = 0, Percent = 0 },
                            Yellow    = new ProcurementAndBudget.ColorChartData() { Name = _yellowName, Val = 150, Percent = 9 },
                            LightGray = new ProcurementAndBudget.ColorChartData() { Name = _lightGrayName, Val = 920, Percent = 9 }
                        }
                    }
                },
                new ProcurementAndBudget.Vessel()
                {
                    Name      = "Coral Kite",
                    Spent     = 211462,
                    Remaining = 38538,
                    Total     = 250000,
                    Percent   = -15,
                    Months    = new ObservableCollection<ProcurementAndBudget.OrderStatusMonth>()
                    {
                        new ProcurementAndBudget.OrderStatusMonth()
                        {
                            // Each vessel's Months list is independent and carries its own month
                            // label. Only the first vessel has more than one entry.
                            MonthName = "April 2018",

                        }
                    },
                    ChartData = new ObservableCollection<ProcurementAndBudget.ChartData>
                    {
                        new ProcurementAndBudget.ChartData()
                        {
                            // Matches the third month-first vessel's chart, built anew.
                            Blue      = new ProcurementAndBudget.ColorChartData() { Name = _blueName, Val = 650, Percent = -13 },
                            DarkBlue  = new ProcurementAndBudget.ColorChartData() { Name = _darkBlueName, Val = 0, Percent = 0 },
                            LightBlue = new ProcurementAndBudget.ColorChartData() { Name = _lightBlueName, Val = 270, Percent = 7 },
                            Red       = new ProcurementAndBudget.ColorChartData() { Name = _redName, Val = 480, Percent = 4.8 },
                            Green     = new ProcurementAndBudget.ColorChartData() { Name = _greenName, Val = 250, Percent = 2 },
                            DarkGreen = new ProcurementAndBudget.ColorChartData() { Name = _darkGreenName, Val = 200, Percent = -11 },
                            Yellow    = new ProcurementAndBudget.ColorChartData() { Name = _yellowName, Val = 150, Percent = 15 },
                            LightGray = new ProcurementAndBudget.ColorChartData() { Name = _lightGrayName, Val = 650, Percent = 65 }
                        }
                    }
                },
                new ProcurementAndBudget.Vessel()
                {
                    Name      = "Coral Heron",
                    Spent     = 201355,
                    Remaining = 3887,
                    Total     = 240225,
                    Percent   = -16,
                    Months    = new ObservableCollection<ProcurementAndBudget.OrderStatusMonth>()
                    {
                        new ProcurementAndBudget.OrderStatusMonth()
                        {
                            // Another month that holds only a label and carries no order-status
                            // data.
                            MonthName = "March 2018",

                        }
                    },
                    ChartData = new ObservableCollection<ProcurementAndBudget.ChartData>
                    {
                        new ProcurementAndBudget.ChartData()
                        {
                            // Matches the fourth month-first vessel's chart, built anew.
                            Blue      = new ProcurementAndBudget.ColorChartData() { Name = _blueName, Val = 550, Percent = -13 },
                            DarkBlue  = new ProcurementAndBudget.ColorChartData() { Name = _darkBlueName, Val = 0, Percent = 0 },
                            LightBlue = new ProcurementAndBudget.ColorChartData() { Name = _lightBlueName, Val = 170, Percent = 7 },
                            Red       = new ProcurementAndBudget.ColorChartData() { Name = _redName, Val = 280, Percent = 4.8 },
                            Green     = new ProcurementAndBudget.ColorChartData() { Name = _greenName, Val = 450, Percent = 2 },
                            DarkGreen = new ProcurementAndBudget.ColorChartData() { Name = _darkGreenName, Val = 260, Percent = -11 },
                            Yellow    = new ProcurementAndBudget.ColorChartData() { Name = _yellowName, Val = 350, Percent = 15 },
                            LightGray = new ProcurementAndBudget.ColorChartData() { Name = _lightGrayName, Val = 460, Percent = 65 }
                        }
                    }
                }
            };
        }

        /// <summary>
        /// Replacing the whole graph raises the notification. Adding or removing items inside it
        /// relies on ObservableCollection events, not on this setter.
        /// </summary>
        public ProcurementAndBudget.AllVessels AllVessels
        {
            get { return _allVessels; }
            set
            {
                // Stores the value without comparing it to the old one, so reassigning the same
                // instance still notifies and bindings may refresh needlessly.
                _allVessels = value;
                // The name is passed as a literal and must match the property name exactly, or
                // bindings to AllVessels are not refreshed.
                OnPropertyChanged("AllVessels");
            }
        }

        /// <summary>
        /// Independent of SelectedMonth and SelectedVessel. The class keeps three separate
        /// selections and never syncs them.
        /// </summary>
        public ProcurementAndBudget.AllVesselsMonths AllMonthsSelectedMonth
        {
            get => _allMonthsSelectedMonth;
            set
            {
                // Accepts null, unlike SelectedVessel, so a cleared selection in the view clears
                // this too.
                _allMonthsSelectedMonth = value;
                OnPropertyChanged("AllMonthsSelectedMonth");
            }
        }

        /// <summary>
        /// Replacing the list leaves SelectedVessel and SelectedMonth pointing into the old
        /// objects, because nothing here clears them or picks new ones.
        /// </summary>
        public ObservableCollection<ProcurementAndBudget.Vessel> Vessels
        {
            get { return _vessels; }
            set
            {
                _vessels = value;
                // Announces only the list swap. Item-level changes reach bindings through the
                // ObservableCollection itself.
                OnPropertyChanged("Vessels");
            }
        }

        public ProcurementAndBudget.Vessel SelectedVessel
        {
            get { return _selectedVessel; }
            set
            {
                // Null is dropped silently, and neither the field nor the notification changes. A
                // list control that clears its selection, for example after its items are
                // replaced, leaves the previous vessel selected.
                if (value == null)
                {
                    return;
                }

                // Any non-null Vessel is accepted, including one that is not in Vessels.
                _selectedVessel = value;
                OnPropertyChanged("SelectedVessel");
            }
        }

        public ProcurementAndBudget.OrderStatusMonth SelectedMonth
        {
            get => _selectedMonth;
            set
            {
                // No null guard here, so the month can be cleared. The value is not checked
                // against SelectedVessel's Months.
                _selectedMonth = value;
                OnPropertyChanged("SelectedMonth");
            }
        }

        public bool IsOverdueExpanded
        {
            get => _isOverdueExpanded;
            set
            {
                // Unconditional store and notify, so a toggle bound to this gets an echo of its
                // own write.
                _isOverdueExpanded = value;
                OnPropertyChanged("IsOverdueExpanded");
            }
        }

        /// <summary>
        /// Raised by OnPropertyChanged, and null while no binding or handler has subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills propertyName when the argument is omitted. For example,
        /// OnPropertyChanged() inside the IsOverdueExpanded setter would pass "IsOverdueExpanded".
        /// Every setter here passes the name explicitly, which yields the same string.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // With no subscribers the call does nothing, so setters can be used before any view
            // attaches.
            if (null != PropertyChanged)
            {
                // The sender is this view model, and the arguments carry only the property name.
                // Handlers must read the property again to get the new value.
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
