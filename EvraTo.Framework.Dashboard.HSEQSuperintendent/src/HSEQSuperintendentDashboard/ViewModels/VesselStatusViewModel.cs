/*
 * Backs a vessel status timeline view. It holds the visible date window, a fixed window just
 * before it, a slider that picks how long the visible window is, and sample courses with their
 * past days, ship events and port stops. Choosing a course copies it, or every course for the
 * "All" entry, into SelectedCourses. Every setter except plain auto-properties raises
 * PropertyChanged so bindings refresh. Course, OrderDelivery and VS_Time_Single_Clicked_ViewModel
 * are the nested data shown for each course and stop.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.VesselStatus;

namespace HSEQSuperintendentDashboard.ViewModels
{
    public class VesselStatusViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// The static window ends where the visible window begins. Only the constructor sets it
        /// here.
        /// </summary>
        private DateTime _staticTimelineMinimum;
        private DateTime _staticTimelineMaximum;

        /// <summary>
        /// Visible window. Maximum is recomputed from the current Minimum whenever SliderValue
        /// changes.
        /// </summary>
        private DateTime _minimum;
        private DateTime _maximum;

        /// <summary>
        /// Slider step index. Only the whole values 0 to 3 change the window; see SetMaximumDate.
        /// </summary>
        private double _sliderValue = 1;

        /// <summary>
        /// _courses is the full list. _selectedCourse is the last pick. _selectedCourses is the set
        /// actually shown.
        /// </summary>
        private ObservableCollection<Course> _courses;
        private Course _selectedCourse;
        private ObservableCollection<Course> _selectedCourses;

        /// <summary>
        /// These three top-level lists are never filled in the constructor and stay null until set.
        /// The per-course data lives on Course instead.
        /// </summary>
        private ObservableCollection<VS_Time_Single_Clicked_ViewModel> _pastDays;
        private ObservableCollection<VS_Time_Single_Clicked_ViewModel> _ships;
        private ObservableCollection<VS_Time_Single_Clicked_ViewModel> _ports;

        /// <summary>
        /// Starts the visible window at a fixed date and spans 7 days. The static window covers the
        /// 4 days before it, so the two windows meet at _minimum.
        /// </summary>
        public VesselStatusViewModel()
        {
            _minimum = new DateTime(2018, 1, 4);
            _maximum = _minimum.AddDays(7);
            _staticTimelineMinimum = _minimum.AddDays(-4);
            _staticTimelineMaximum = _minimum;

            _selectedCourses = new ObservableCollection<Course>();
            // Sample data: only the second course has coordinates, speed and fuel, weather,
            // timeline nodes and a port stop. The others have empty strings and null collections.
            _courses = new ObservableCollection<Course>()
            {
                new Course()
                {
                    Name = "Northwind Kestrel",
                    Coordinates = string.Empty,
                    SpeedFuel = string.Empty,
                    Weather = string.Empty,
                },
                new Course()
                {
                    Name = "Northwind Harbour",
                    Coordinates = "-8.7644, 85.4121",
                    SpeedFuel = "12.5 Kn / 25 MT",
                    Weather = "2 Bt NW",
                    PastDays = new ObservableCollection<VS_Time_Single_Clicked_ViewModel>()
                    {
                        new VS_Time_Single_Clicked_ViewModel(){ Time = new DateTime(2018,1,1), Title = "Node 1", Details = "Detail1", Speed=10, Fuel=60, WindSpeed = 6},
                        new VS_Time_Single_Clicked_ViewModel(){ Time = new DateTime(2018,1,2), Title = "Node 2", Details = "Detail2", Speed=9, Fuel=58, WindSpeed = 10},
                        new VS_Time_Single_Clicked_ViewModel(){ Time = new DateTime(2018,1,3), Title = "Node 3", Details = "Detail3", Speed=12, Fuel=50, WindSpeed = 2},
                    },
                    Ships = new ObservableCollection<VS_Time_Single_Clicked_ViewModel>()
                    {
                        new VS_Time_Single_Clicked_ViewModel(){ Time = new DateTime(2018,1,15), Title = "Node 4", Details = "Detail4", Speed=14, Fuel=35, WindSpeed = 7},
                    },
                    Stops = new ObservableCollection<VS_Time_Single_Clicked_ViewModel>()
                    {
                        new VS_Time_Single_Clicked_ViewModel(){
                            // A port stop node sets the stop-only fields ETA, Berth and Agent plus
                            // its inspections, crew changes and order deliveries. Speed, Fuel and
                            // WindSpeed keep their zero defaults.
                            Time = new DateTime(2018, 1, 23),
                            Title = "12/6 Singapore",
                            Details = "Detail5",
                            ETA = new DateTime(2018, 5, 31, 14, 40, 00),
                            Berth = 8,
                            Agent = "Jane Example",
                            Inspections = new ObservableCollection<Inspection>()
                            {
                                new Inspection(),
                                new Inspection(),

                            },
                            CrewChanges = new ObservableCollection<CrewChange>()
                            {
                                new CrewChange(),
                            },
                            OrderDeliveries = new ObservableCollection<OrderDelivery>()
                            {
                                new OrderDelivery(){ OrderNumber = 102853, Warehouse = "Warehouse A", Consumable="Utensils" },
                                new OrderDelivery(){ OrderNumber = 798206, Warehouse = "Warehouse A", Consumable="Engine Oil" },
                                new OrderDelivery(){ OrderNumber = 798206, Warehouse = "Warehouse A", Consumable="Engine Priston" },
                            }
                        }
                    }
                },
                new Course()
                {
                    Name = "Northwind Heron",
                    Coordinates = string.Empty,
                    SpeedFuel = string.Empty,
                    Weather = string.Empty,
                },
                new Course()
                {
                    Name = "Northwind Gannet",
                    Coordinates = string.Empty,
                    SpeedFuel = string.Empty,
                    Weather = string.Empty,
                },
            };
        }

        public DateTime StaticTimelineMinimum
        {
            get { return this._staticTimelineMinimum; }
            set
            {
                this._staticTimelineMinimum = value;
                this.OnPropertyChanged("StaticTimelineMinimum");
            }
        }

        public DateTime StaticTimelineMaximum
        {
            get { return this._staticTimelineMaximum; }
            set
            {
                this._staticTimelineMaximum = value;
                this.OnPropertyChanged("StaticTimelineMaximum");
            }
        }

        /// <summary>
        /// Setting Minimum alone does not move Maximum. Only a SliderValue change recomputes
        /// Maximum from the new Minimum.
        /// </summary>
        public DateTime Minimum
        {
            get { return this._minimum; }
            set
            {
                this._minimum = value;
                this.OnPropertyChanged("Minimum");
            }
        }

        public DateTime Maximum
        {
            get { return this._maximum; }
            set
            {
                this._maximum = value;
                this.OnPropertyChanged("Maximum");
            }
        }

        /// <summary>
        /// Chooses the window length from the slider's string form: "0" is 7 days, "1" is 1 month,
        /// "2" is 3 months and "3" is 6 months, all counted from _minimum. Any other value, such as
        /// 1.5 ("1.5"), leaves Maximum unchanged. Going through the Maximum setter makes the
        /// Maximum change notification fire.
        /// </summary>
        private void SetMaximumDate()
        {
            string sliderValueTemp = this._sliderValue.ToString();
            switch (sliderValueTemp)
            {
                case "0":
                    this.Maximum = this._minimum.AddDays(7);
                    break;
                case "1":
                    this.Maximum = this._minimum.AddMonths(1);
                    break;
                case "2":
                    this.Maximum = this._minimum.AddMonths(3);
                    break;
                case "3":
                    this.Maximum = this._minimum.AddMonths(6);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The value is stored before SetMaximumDate runs, because that method reads _sliderValue.
        /// Subscribers therefore see Maximum change before SliderValue.
        /// </summary>
        public double SliderValue
        {
            get { return this._sliderValue; }
            set
            {
                this._sliderValue = value;
                SetMaximumDate();
                this.OnPropertyChanged("SliderValue");
            }
        }

        public ObservableCollection<Course> Courses
        {
            get { return _courses; }
            set
            {
                _courses = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Rebuilds SelectedCourses in place rather than replacing it, so bindings to that
        /// collection see Clear and Add notifications. A course named "All" acts as a marker: every
        /// entry of Courses is copied in order. Any other course becomes the only entry.
        /// </summary>
        public Course SelectedCourse
        {
            get { return _selectedCourse; }
            set
            {
                this._selectedCourse = value;
                // Clearing first keeps the previous pick from lingering and prevents duplicates.
                this.SelectedCourses.Clear();
                if (this._selectedCourse.Name == "All")
                {
                    foreach (Course elem in this.Courses)
                    {
                        this.SelectedCourses.Add(elem);
                    }
                }
                else
                {
                    this.SelectedCourses.Add(this._selectedCourse);
                }

                OnPropertyChanged();
            }
        }

        /// <summary>
        /// If the collection is swapped here, the next SelectedCourse change clears and refills the
        /// new instance.
        /// </summary>
        public ObservableCollection<Course> SelectedCourses
        {
            get { return _selectedCourses; }
            set
            {
                _selectedCourses = value;
                OnPropertyChanged();
            }
        }

        public ObservableCollection<VS_Time_Single_Clicked_ViewModel> PastDays
        {
            get { return this._pastDays; }
            set
            {
                this._pastDays = value;
                this.OnPropertyChanged("PastDays");
            }
        }

        public ObservableCollection<VS_Time_Single_Clicked_ViewModel> Ships
        {
            get { return this._ships; }
            set
            {
                this._ships = value;
                this.OnPropertyChanged("Ships");
            }
        }

        public ObservableCollection<VS_Time_Single_Clicked_ViewModel> Ports
        {
            get { return this._ports; }
            set
            {
                this._ports = value;
                this.OnPropertyChanged("Ports");
            }
        }

        /// <summary>
        /// Rebuilds a new list on every read and holds one hard-coded route of four points. Nothing
        /// sets it, so it never raises a change notification.
        /// </summary>
        public List<List<Point>> FutureCourses
        {
            get 
            {
                List<List<Point>> tempList = new List<List<Point>>();

                List<Point> points0 = new List<Point>();
                points0.Add(new Point(-37.223203, 40.477514));
                points0.Add(new Point(-8.216481, 49.272032));
                points0.Add(new Point(-5.346477, 52.936961));
                points0.Add(new Point(-6.022189, 53.327449));

                tempList.Add(points0);


                return tempList;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// With no argument, CallerMemberName supplies the calling property's name. The explicit
        /// names passed elsewhere must match property names exactly or bindings will not refresh.
        /// With no subscriber, the call does nothing.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// Display data for one vessel's course: its name, position, speed and fuel text, and weather
    /// text, plus three timelines of nodes: past days, ship events and port stops.
    /// </summary>
    public class Course : INotifyPropertyChanged
    {
        private string _name;
        private string _coordinates;
        private string _speedFuel;
        private string _weather;
        private ObservableCollection<VS_Time_Single_Clicked_ViewModel> _pastDays;
        private ObservableCollection<VS_Time_Single_Clicked_ViewModel> _ships;
        private ObservableCollection<VS_Time_Single_Clicked_ViewModel> _stops;
        /// <summary>
        /// All fields start null, including the three node collections.
        /// </summary>
        public Course()
        {

        }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged();
            }
        }

        public string Coordinates
        {
            get { return _coordinates; }
            set
            {
                _coordinates = value;
                OnPropertyChanged();
            }
        }

        public string SpeedFuel
        {
            get { return _speedFuel; }
            set
            {
                _speedFuel = value;
                OnPropertyChanged();
            }
        }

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
        /// An explicit name is passed here, giving the same result as CallerMemberName.
        /// </summary>
        public ObservableCollection<VS_Time_Single_Clicked_ViewModel> PastDays
        {
            get { return this._pastDays; }
            set
            {
                this._pastDays = value;
                this.OnPropertyChanged("PastDays");
            }
        }

        public ObservableCollection<VS_Time_Single_Clicked_ViewModel> Ships
        {
            get { return this._ships; }
            set
            {
                this._ships = value;
                this.OnPropertyChanged("Ships");
            }
        }

        public ObservableCollection<VS_Time_Single_Clicked_ViewModel> Stops
        {
            get { return this._stops; }
            set
            {
                this._stops = value;
                this.OnPropertyChanged("Stops");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// One ordered item delivered at a port stop: its order number, the warehouse it comes from and
    /// the consumable.
    /// </summary>
    public class OrderDelivery : INotifyPropertyChanged
    {
        private long _orderNumber;
        private string _warehouse;
        private string _consumable;
        public long OrderNumber
        {
            get { return _orderNumber; }
            set
            {
                _orderNumber = value;
                OnPropertyChanged();
            }
        }

        public string Warehouse
        {
            get { return _warehouse; }
            set
            {
                _warehouse = value;
                OnPropertyChanged();
            }
        }

        public string Consumable
        {
            get { return _consumable; }
            set
            {
                _consumable = value;
                OnPropertyChanged();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// One timeline node. It covers both day and ship nodes, which use Speed, Fuel and WindSpeed,
    /// and port stops, which use ETA, Berth, Agent and the three lists.
    /// </summary>
    public class VS_Time_Single_Clicked_ViewModel : INotifyPropertyChanged
    {
        private DateTime _eta;
        private float _berth;
        private string _agent;
        private ObservableCollection<Inspection> _inspections;
        private ObservableCollection<CrewChange> _crewChanges;
        private ObservableCollection<OrderDelivery> _orderDeliveries;

        /// <summary>
        /// These auto-properties raise no notification, so changing them after binding will not
        /// refresh the view. Duration keeps TimeSpan.Zero unless set.
        /// </summary>
        public DateTime Time { get; set; }
        public TimeSpan Duration { get; set; }
        public string Title { get; set; }
        public string Details { get; set; }

        public int Speed { get; set; }
        public int Fuel { get; set; }
        public double WindSpeed { get; set; }

        public DateTime ETA
        {
            get { return this._eta; }
            set
            {
                this._eta = value;
                this.OnPropertyChanged("ETA");
            }
        }

        /// <summary>
        /// Berth is a float, so a whole number such as 8 is stored as 8.0.
        /// </summary>
        public float Berth
        {
            get { return this._berth; }
            set
            {
                this._berth = value;
                this.OnPropertyChanged("Berth");
            }
        }

        public string Agent
        {
            get { return this._agent; }
            set
            {
                this._agent = value;
                this.OnPropertyChanged("Agent");
            }
        }

        public ObservableCollection<Inspection> Inspections
        {
            get { return this._inspections; }
            set
            {
                this._inspections = value;
                this.OnPropertyChanged("Inspections");
            }
        }

        public ObservableCollection<CrewChange> CrewChanges
        {
            get { return this._crewChanges; }
            set
            {
                this._crewChanges = value;
                this.OnPropertyChanged("CrewChanges");
            }
        }

        public ObservableCollection<OrderDelivery> OrderDeliveries
        {
            get { return this._orderDeliveries; }
            set
            {
                this._orderDeliveries = value;
                this.OnPropertyChanged("OrderDeliveries");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

}
