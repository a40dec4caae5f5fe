/*
 * Drives a vessel timeline screen from sample data built in the constructor: four courses, one of
 * which carries past days, ship positions and a port stop with inspections, crew changes and order
 * deliveries. A date window, Minimum to Maximum, bounds the timeline; the slider picks its length
 * and SetMaximumDate moves Maximum, and each change to either bound is copied onto the courses
 * currently in SelectedCourses. Selecting a course rebuilds SelectedCourses in place, with the
 * name "All" selecting the whole list. The classes after the view model are notifying data holders
 * for courses, timeline nodes and delivery, inspection and crew details.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using EvraTo.Framework.Common.ViewModel;
using System.Runtime.CompilerServices;
using Sdcontracts.DtoClasses;
using Sdcontracts.Custom.Activities;
using Newtonsoft.Json.Linq;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Shared.ViewModels;
using InspectionsDueSummary = EvraTo.Contracts.Custom.Inspections.InspectionsDueSummary;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.VesselStatus
{
    /// <summary>
    /// View model for vessel status timeline view
    /// </summary>
    internal class VesselStatusTimelineViewModel : BaseViewModel
    {
        /// <summary>
        /// All courses shown on the timeline; SelectedCourses holds the subset that receives window
        /// changes.
        /// </summary>
        private ObservableCollection<Course> _courses;
        private Course _selectedCourse;
        private ObservableCollection<Course> _selectedCourses;


        /// <summary>
        /// Fixed strip before the main window; only the constructor sets it in this class.
        /// </summary>
        private DateTime _staticTimelineMinimum;
        private DateTime _staticTimelineMaximum;

        
        private DateTime _minimum;
        private DateTime _maximum;
        /// <summary>
        /// Slider position: the whole values 0 to 3 choose a window of one week, one month, three
        /// months or six months.
        /// </summary>
        private double _sliderValue = 1;

        /// <summary>
        /// Constructor
        /// </summary>
        public VesselStatusTimelineViewModel()
        {
            // The bounds are set on the fields before the course list is built because each course
            // copies the Minimum and Maximum properties; building the list first would give the
            // courses default dates. Writing the fields bypasses notifications and SetMaximumDate,
            // so the first window is seven days long even though the slider field starts at 1.
            _minimum = new DateTime(2018, 1, 4);
            _maximum = _minimum.AddDays(7);
            // The static strip covers the four days that end at Minimum.
            _staticTimelineMinimum = _minimum.AddDays(-4);
            _staticTimelineMaximum = _minimum;

            // Created before any setter can run, since SelectedCourse, Minimum and Maximum all
            // enumerate or fill this collection.
            _selectedCourses = new ObservableCollection<Course>();

            _courses = new ObservableCollection<Course>
            {
                new Course
                {
                    // Three of the four courses carry only a name and the window; their node
                    // collections stay null.
                    Name = "Alpha Star",
                    Coordinates = string.Empty,
                    SpeedFuel = string.Empty,
                    Weather = string.Empty,
                    Minimum = Minimum,
                    Maximum = Maximum
                },
                new Course
                {
                    Name = "Bravo Star",
                    Coordinates = "-8.7644, 85.4121",
                    SpeedFuel = "12.5 Kn / 25 MT",
                    Weather = "2 Bt NW",
                    Minimum = Minimum,
                    Maximum = Maximum,
                    PastDays = new ObservableCollection<VS_Time_Single_Clicked_ViewModel>
                    {
                        new VS_Time_Single_Clicked_ViewModel
                        {
                            // These nodes lie one to three days before Minimum, inside the
                            // four-day static strip range rather than the window.
                            Time = new DateTime(2018, 1, 1),
                            Title = "Node 1",
                            Details = "Detail1",
                            Speed = 10,
                            Fuel = 60,
                            WindSpeed = 6
                        },
                        new VS_Time_Single_Clicked_ViewModel
                        {
                            Time = new DateTime(2018, 1, 2),
                            Title = "Node 2",
                            Details = "Detail2",
                            Speed = 9,
                            Fuel = 58,
                            WindSpeed = 10
                        },
                        new VS_Time_Single_Clicked_ViewModel
                        {
                            Time = new DateTime(2018, 1, 3),
                            Title = "Node 3",
                            Details = "Detail3",
                            Speed = 12,
                            Fuel = 50,
                            WindSpeed = 2
                        }
                    },
                    Ships = new ObservableCollection<VS_Time_Single_Clicked_ViewModel>
                    {
                        new VS_Time_Single_Clicked_ViewModel
                        {
                            // Eleven days after Minimum: outside the initial seven-day window but
                            // inside the one-month window that slider value 1 gives.
                            Time = new DateTime(2018, 1, 15),
                            Title = "Node 4",
                            Details = "Detail4",
                            Speed = 14,
                            Fuel = 35,
                            WindSpeed = 7
                        }
                    },
                    Stops = new ObservableCollection<VS_Time_Single_Clicked_ViewModel>
                    {
                        new VS_Time_Single_Clicked_ViewModel
                        {
                            // Nineteen days after Minimum; ETA is a separate value from Time and
                            // is not compared with the window here.
                            Time = new DateTime(2018, 1, 23),
                            Title = "12/6 Singapore",
                            Details = "Detail5",
                            ETA = new DateTime(2018, 5, 31, 14, 40, 00),
                            Berth = 8,
                            Agent = "Sample Agent",
                            Inspections = new ObservableCollection<InspectionsDueSummary>
                            {
                                new InspectionsDueSummary(),
                                new InspectionsDueSummary(),
                            },
                            CrewChanges = new ObservableCollection<CrewChange>
                            {
                                new CrewChange()
                            },
                            OrderDeliveries = new ObservableCollection<PurchaseOrderStatusDetails>{
                                { new PurchaseOrderStatusDetails{OrderName = "ABC"} },
                                { new PurchaseOrderStatusDetails{OrderName = "ABC"} },
                                { new PurchaseOrderStatusDetails{OrderName = "ABC"} },
                            }
                        }
                    }
                },
                new Course
                {
                    Name = "Coral Star",
                    Coordinates = string.Empty,
                    SpeedFuel = string.Empty,
                    Weather = string.Empty,
                    Minimum = Minimum,
                    Maximum = Maximum
                },
                new Course
                {
                    Name = "Delta Star",
                    Coordinates = string.Empty,
                    SpeedFuel = string.Empty,
                    Weather = string.Empty,
                    Minimum = Minimum,
                    Maximum = Maximum
                }
            };
        }

        /// <summary>
        /// Courses
        /// </summary>
        public ObservableCollection<Course> Courses
        {
            get { return _courses; }
            set { Set(() => Courses, ref _courses, value); }
        }

        /// <summary>
        /// Selected Course
        /// </summary>
        public Course SelectedCourse
        {
            get { return _selectedCourse; }
            set
            {
                // The field is written first so the checks below read the new value;
                // SelectedCourses stays the same collection instance, cleared and refilled rather
                // than replaced.
                _selectedCourse = value;

                SelectedCourses.Clear();

                // A course named "All" selects every course in Courses, including itself if it is
                // in the list. A null value leaves the selection empty.
                if (_selectedCourse != null && _selectedCourse.Name == "All")
                {
                    // No course built in the constructor is named All, so this branch applies only
                    // to a course supplied by other code.
                    foreach (Course item in Courses)
                    {
                        SelectedCourses.Add(item);
                    }
                }
                else if (_selectedCourse != null)
                {
                    // A single course selection leaves exactly one entry in SelectedCourses.
                    SelectedCourses.Add(_selectedCourse);
                }
                Set(() => SelectedCourse, ref _selectedCourse, value);
            }
        }

        /// <summary>
        /// The Minimum, Maximum and SelectedCourse setters all enumerate or clear this collection,
        /// so assigning null here makes the next of those calls throw.
        /// </summary>
        public ObservableCollection<Course> SelectedCourses
        {
            get { return _selectedCourses; }
            set
            {
                // Replacing the collection changes which courses later Minimum and Maximum changes
                // reach; courses in the old collection keep their last window.
                _selectedCourses = value;
                Set(() => SelectedCourses, ref _selectedCourses, value);
            }
        }

        public double SliderValue
        {
            get
            {
                return _sliderValue;
            }
            set
            {
                // Stored before SetMaximumDate runs because that method reads the field, not the
                // incoming value.
                _sliderValue = value;
                // Only Maximum moves; Minimum stays where it was.
                SetMaximumDate();

                Set(() => SliderValue, ref _sliderValue, value);
            }
        }

        /// <summary>
        /// Only the constructor assigns the static bounds in this class; the setters raise
        /// notification for any other caller.
        /// </summary>
        public DateTime StaticTimelineMinimum
        {
            get { return _staticTimelineMinimum; }
            set { Set(() => StaticTimelineMinimum, ref _staticTimelineMinimum, value); }
        }

        public DateTime StaticTimelineMaximum
        {
            get { return _staticTimelineMaximum; }
            set { Set(() => StaticTimelineMaximum, ref _staticTimelineMaximum, value); }
        }

        public DateTime Minimum
        {
            get { return _minimum; }
            set
            {
                Set(() => Minimum, ref _minimum, value);
                // Only selected courses get the new bound; unselected courses keep the one they
                // had, and Maximum is not recomputed from the new Minimum.
                foreach (Course course in SelectedCourses)
                {
                    course.Minimum = _minimum;
                }
            }
        }

        public DateTime Maximum
        {
            get { return _maximum; }
            set
            {
                Set(() => Maximum, ref _maximum, value);
                // As with Minimum, only courses in SelectedCourses are updated.
                foreach (Course course in SelectedCourses)
                {
                    course.Maximum = _maximum;
                }
            }
        }

        private void SetMaximumDate()
        {
            // The value is matched as text, so only the exact whole numbers 0 to 3 move Maximum;
            // 1.5 or 4 formats as a different string, falls to default and leaves Maximum
            // unchanged. Example: value 2 with Minimum on the fourth of a month gives Maximum on
            // the fourth three months later. AddMonths keeps the day but clamps it to the month
            // end, so a Minimum on the 31st plus one month lands on the last day of the next
            // month.
            switch (_sliderValue.ToString())
            {
                case "0":
                    // Each case sets the Maximum property rather than the field, so the change is
                    // announced and copied to the selected courses.
                    Maximum = _minimum.AddDays(7);
                    break;
                case "1":
                    Maximum = _minimum.AddMonths(1);
                    break;
                case "2":
                    Maximum = _minimum.AddMonths(3);
                    break;
                case "3":
                    Maximum = _minimum.AddMonths(6);
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Notifying holder for one order's number, warehouse and consumable; each setter raises
    /// PropertyChanged on every assignment, even when the value is unchanged.
    /// </summary>
    public class OrderDelivery : INotifyPropertyChanged
    {
        private long _orderNumber;
        public long OrderNumber
        {
            get { return _orderNumber; }
            set
            {
                _orderNumber = value;
                OnPropertyChanged();
            }
        }

        private string _warehouse;
        public string Warehouse
        {
            get { return _warehouse; }
            set
            {
                _warehouse = value;
                OnPropertyChanged();
            }
        }

        private string _consumable;
        public string Consumable
        {
            get { return _consumable; }
            set
            {
                _consumable = value;
                OnPropertyChanged();
            }
        }

        #region INotify implementation

        /// <summary>
        /// Occurs when property is changed
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Invokes property change event
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // CallerMemberName supplies the calling property's name, and the event is raised only
            // when a handler is attached.
            if (null != PropertyChanged)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }

    /// <summary>
    /// Notifying holder for one inspection detail text, following the same pattern as
    /// OrderDelivery.
    /// </summary>
    public class Inspection : INotifyPropertyChanged
    {
        private string _inspectionDetail;
        public string InspectionDetail
        {
            get { return _inspectionDetail; }
            set
            {
                _inspectionDetail = value;
                OnPropertyChanged();
            }
        }

        #region INotify implementation

        /// <summary>
        /// Occurs when property is changed
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Invokes property change event
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (null != PropertyChanged)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }

    /// <summary>
    /// Name and Role are auto-properties that never call OnPropertyChanged, so later changes to
    /// them are not announced to bindings.
    /// </summary>
    public class CrewChange : INotifyPropertyChanged
    {
        public string Name { get; set; }
        public string Role { get; set; }

        #region INotify implementation

        /// <summary>
        /// Occurs when property is changed
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Invokes property change event
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (null != PropertyChanged)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }

    /// <summary>
    /// View model for a single timeline node
    /// </summary>
    public class VS_Time_Single_Clicked_ViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Time through WindSpeed are plain auto-properties with no change notification; the
        /// properties from ETA on raise PropertyChanged on every set.
        /// </summary>
        public DateTime Time { get; set; }
        public TimeSpan Duration { get; set; }
        public string Title { get; set; }
        public string Details { get; set; }

        public int Speed { get; set; }
        public int Fuel { get; set; }
        public double WindSpeed { get; set; }

        private DateTime _eta;
        public DateTime ETA
        {
            get { return _eta; }
            set
            {
                _eta = value;
                OnPropertyChanged();
            }
        }

        private float _berth;
        public float Berth
        {
            get { return _berth; }
            set
            {
                _berth = value;
                OnPropertyChanged();
            }
        }

        private string _agent;
        public string Agent
        {
            get { return _agent; }
            set
            {
                _agent = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Assigning a new collection raises PropertyChanged; adding to or removing from the
        /// existing one is reported through the collection's own change events instead.
        /// </summary>
        private ObservableCollection<InspectionsDueSummary> _inspections;
        public ObservableCollection<InspectionsDueSummary> Inspections
        {
            get { return _inspections; }
            set
            {
                _inspections = value;
                OnPropertyChanged();
            }
        }

        private ObservableCollection<CrewChange> _crewChanges;
        public ObservableCollection<CrewChange> CrewChanges
        {
            get { return _crewChanges; }
            set
            {
                _crewChanges = value;
                OnPropertyChanged();
            }
        }

        private ObservableCollection<PurchaseOrderStatusDetails> _orderDeliveries;
        /// <summary>
        /// Deliveries are PurchaseOrderStatusDetails items; the sample stop fills only OrderName on
        /// its three entries.
        /// </summary>
        public ObservableCollection<PurchaseOrderStatusDetails> OrderDeliveries
        {
            get { return _orderDeliveries; }
            set
            {
                _orderDeliveries = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Occurs when property is changed
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Invokes property change event
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (null != PropertyChanged)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// One vessel's row on the timeline, raising PropertyChanged on every set; Minimum and Maximum
    /// are set when the sample data is built and again by VesselStatusTimelineViewModel while the
    /// course is in SelectedCourses.
    /// </summary>
    public class Course : INotifyPropertyChanged
    {
        public Course()
        {

        }

        private string _name;
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged();
            }
        }

        private string _coordinates;
        public string Coordinates
        {
            get { return _coordinates; }
            set
            {
                _coordinates = value;
                OnPropertyChanged();
            }
        }

        private string _speedFuel;
        public string SpeedFuel
        {
            get { return _speedFuel; }
            set
            {
                _speedFuel = value;
                OnPropertyChanged();
            }
        }

        private string _weather;
        public string Weather
        {
            get { return _weather; }
            set
            {
                _weather = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// PastDays, Ships and Stops are the three node groups of a course; any of them may be null
        /// when a course has no data for it.
        /// </summary>
        private ObservableCollection<VS_Time_Single_Clicked_ViewModel> _pastDays;
        public ObservableCollection<VS_Time_Single_Clicked_ViewModel> PastDays
        {
            get { return _pastDays; }
            set
            {
                _pastDays = value;
                OnPropertyChanged();
            }
        }

        private ObservableCollection<VS_Time_Single_Clicked_ViewModel> _ships;
        public ObservableCollection<VS_Time_Single_Clicked_ViewModel> Ships
        {
            get { return _ships; }
            set
            {
                _ships = value;
                OnPropertyChanged();
            }
        }

        private ObservableCollection<VS_Time_Single_Clicked_ViewModel> _stops;
        public ObservableCollection<VS_Time_Single_Clicked_ViewModel> Stops
        {
            get { return _stops; }
            set
            {
                _stops = value;
                OnPropertyChanged();
            }
        }

        private DateTime _minimum;
        public DateTime Minimum
        {
            get { return _minimum; }
            set
            {
                _minimum = value;
                OnPropertyChanged();
            }
        }

        private DateTime _maximum;
        public DateTime Maximum
        {
            get { return _maximum; }
            set
            {
                _maximum = value;
                OnPropertyChanged();
            }
        }

        #region INotify implementation

        /// <summary>
        /// Occurs when property is changed
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Invokes property change event
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (null != PropertyChanged)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
