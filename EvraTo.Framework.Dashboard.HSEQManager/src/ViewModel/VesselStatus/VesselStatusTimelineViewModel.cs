/*
 * Holds the state behind a vessel timeline: a list of vessel courses, which of them are selected,
 * and an adjustable date window whose end is chosen by a slider. Moving the slider recomputes
 * Maximum, and changing Minimum or Maximum copies the new bound onto each selected course so their
 * graphs and tooltips share one range. Selecting a course rebuilds SelectedCourses, and a course
 * named All selects every course. The course list is built in the constructor from literal values.
 * A small notifying class for order deliveries sits alongside.
 */
using EvraTo.Framework.Common.ViewModel;
using System.Collections.ObjectModel;
using Sdcontracts.Custom.Activities;
using Sdcontracts.DtoClasses;
using System;
using InspectionsDueSummary = EvraTo.Contracts.Custom.Inspections.InspectionsDueSummary;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.VesselStatus
{
    class VesselStatusTimelineViewModel : BaseViewModel
    {
        // Private Fields
        private ObservableCollection<Course> _courses;
        private Course _selectedCourse;
        private ObservableCollection<Course> _selectedCourses;
        /// <summary>
        /// Slider position; SetMaximumDate maps 0, 1, 2 and 3 to windows ending seven days, one
        /// month, three months and six months after Minimum.
        /// </summary>
        private double _sliderValue = 1.0;
        private DateTime _staticTimelineMinimum;
        private DateTime _staticTimelineMaximum;
        private DateTime _minimum;
        private DateTime _maximum;

        // Constructors
        public VesselStatusTimelineViewModel()
        {
            // Maximum starts seven days after this fixed start of the adjustable window.
            _minimum = new DateTime(2018, 1, 4);
            _maximum = _minimum.AddDays(7.0);

            // The static window covers the four days that end exactly where the adjustable window
            // begins.
            _staticTimelineMinimum = _minimum.AddDays(-4.0);
            _staticTimelineMaximum = _minimum;

            _selectedCourses = new ObservableCollection<Course>();

            // Only the second course carries past, ship and stop nodes; the others have empty text
            // and just a date range. Minimum and Maximum are read through their getters, which
            // already return the fields set above.
            _courses = new ObservableCollection<Course>
            {
                new Course { Name = "Vessel Alpha", Coordinates = string.Empty, SpeedFuel = string.Empty, Weather = string.Empty, Minimum = Minimum, Maximum = Maximum },
                new Course
                {
                    Name = "Vessel Bravo", Coordinates = "-8.7644, 85.4121", SpeedFuel = "12.5 Kn / 25 MT", Weather = "2 Bt NW", Minimum = Minimum, Maximum = Maximum, 
                    PastDays = new System.Collections.ObjectModel.ObservableCollection<VS_Time_Single_Clicked_ViewModel>{
                        new VS_Time_Single_Clicked_ViewModel(){Time=new DateTime(2018, 1, 1), Title="Node 1",Details="Detail1",Speed=10,Fuel=60, WindSpeed=6},
                        new VS_Time_Single_Clicked_ViewModel(){Time=new DateTime(2018, 1, 2), Title="Node 2",Details="Detail2",Speed=9,Fuel=58, WindSpeed=10},
                        new VS_Time_Single_Clicked_ViewModel(){Time=new DateTime(2018, 1, 3), Title="Node 3",Details="Detail3",Speed=12,Fuel=50, WindSpeed=2}                        
                    },
                    Ships = new System.Collections.ObjectModel.ObservableCollection<VS_Time_Single_Clicked_ViewModel>{
                        new VS_Time_Single_Clicked_ViewModel(){Time=new DateTime(2018, 1, 15), Title="Node 4",Details="Detail4", Speed=14,Fuel=35, WindSpeed=7}
                    },
                    Stops = new System.Collections.ObjectModel.ObservableCollection<VS_Time_Single_Clicked_ViewModel>{
                        new VS_Time_Single_Clicked_ViewModel(){
                            Time=new DateTime(2018, 1, 23),
                            Title="12/6 Singapore",
                            Details="Detail5",
                            ETA=new DateTime(2018,5,31,14,40,0),
                            Berth=8f,
                            Agent="Alex Sample",
                            Inspections=new System.Collections.ObjectModel.ObservableCollection<InspectionsDueSummary>{
                                new InspectionsDueSummary(),
                                new InspectionsDueSummary()
                            },
                            CrewChanges=new ObservableCollection<CrewChange>{
                                new CrewChange()
                            },
                            OrderDeliveries=new ObservableCollection<PurchaseOrderStatusDetails>{
                                    new PurchaseOrderStatusDetails(){OrderName="ABC"},
                                    new PurchaseOrderStatusDetails(){OrderName="ABC"},
                                    new PurchaseOrderStatusDetails(){OrderName="ABC"}
                            }
                        }
                    }
                },
                new Course { Name = "Vessel Charlie", Coordinates = string.Empty, SpeedFuel = string.Empty, Weather = string.Empty, Minimum = Minimum, Maximum = Maximum },
                new Course { Name = "Vessel Delta", Coordinates = string.Empty, SpeedFuel = string.Empty, Weather = string.Empty, Minimum = Minimum, Maximum = Maximum },
            };
        }

        // Private Methods
        private void SetMaximumDate()
        {
            // The slider is matched on its string form, so only whole values 0 to 3 change
            // Maximum: 2.0 becomes "2" and moves Maximum three months past Minimum, while 1.5
            // becomes "1.5", matches no case and leaves Maximum unchanged. Going through the
            // Maximum property also copies the new end to every selected course.
            switch (_sliderValue.ToString())
            {
                case "0":
                    Maximum = _minimum.AddDays(7.0);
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
            }
        }

        // Public Properties
        public ObservableCollection<Course> Courses
        {
            get => _courses;
            set => Set(ref _courses, value, nameof(Courses));
        }

        public Course SelectedCourse
        {
            get => _selectedCourse;
            set
            {
                _selectedCourse = value;

                // SelectedCourses is emptied and refilled on every change and must be non-null
                // here; once Cleanup has set it to null, assigning this property throws
                // NullReferenceException.
                SelectedCourses.Clear();
                if (_selectedCourse != null)
                {
                    // A course named exactly "All" (case-sensitive) copies every entry of Courses
                    // into SelectedCourses; any other course selects only itself, and null leaves
                    // the list empty.
                    if (_selectedCourse.Name == "All")
                    {
                        foreach (var course in Courses)
                        {
                            SelectedCourses.Add(course);
                        }
                    }
                    else
                    {
                        SelectedCourses.Add(_selectedCourse);
                    }
                }

                Set(ref _selectedCourse, value, nameof(SelectedCourse));
            }
        }

        public ObservableCollection<Course> SelectedCourses
        {
            get => _selectedCourses;
            set
            {
                _selectedCourses = value;
                Set(ref _selectedCourses, value, nameof(SelectedCourses));
            }
        }

        public double SliderValue
        {
            get => _sliderValue;
            set
            {
                // The field is written first because SetMaximumDate reads _sliderValue rather than
                // the incoming value.
                _sliderValue = value;
                SetMaximumDate();
                Set(ref _sliderValue, value, nameof(SliderValue));
            }
        }

        public DateTime StaticTimelineMinimum
        {
            get => _staticTimelineMinimum;
            set => Set(ref _staticTimelineMinimum, value, nameof(StaticTimelineMinimum));
        }

        public DateTime StaticTimelineMaximum
        {
            get => _staticTimelineMaximum;
            set => Set(ref _staticTimelineMaximum, value, nameof(StaticTimelineMaximum));
        }

        public DateTime Minimum
        {
            get => _minimum;
            set
            {
                // After the new start is stored it is pushed only to courses in SelectedCourses;
                // unselected courses keep the range they had.
                Set(ref _minimum, value, nameof(Minimum));

                // Change the min and max date for the tooltips of linegraph & pyramids
                foreach (var course in SelectedCourses)
                {
                    course.Minimum = _minimum;
                }
            }
        }

        public DateTime Maximum
        {
            get => _maximum;
            set
            {
                // Same rule as Minimum: only selected courses get the new end, and SelectedCourses
                // must not be null when this runs.
                Set(ref _maximum, value, nameof(Maximum));

                // Change the min and max date for the tooltips of linegraph & pyramids
                foreach (var course in SelectedCourses)
                {
                    course.Maximum = _maximum;
                }
            }
        }

        // Public Methods
        public override void Cleanup()
        {
            // This must come first: the SelectedCourse setter clears SelectedCourses, which would
            // throw once that list is set to null below.
            SelectedCourse = null;
            if (Courses != null)
            {
                Courses.Clear();
                Courses = null;
            }

            if (SelectedCourses != null)
            {
                SelectedCourses.Clear();
                SelectedCourses = null;
            }

            base.Cleanup();
        }
    }
    /// <summary>
    /// Order delivery row that raises PropertyChanged from each setter so bound views update.
    /// </summary>
    public class OrderDelivery : System.ComponentModel.INotifyPropertyChanged
    {
        private long _orderNumber;
        private string _warehouse;
        private string _consumable;

        public long OrderNumber
        {
            get => _orderNumber;
            // Each setter raises the event with its own name on every assignment, even when the
            // value is unchanged.
            set { this._orderNumber = value; OnPropertyChanged("OrderNumber"); }
        }

        public string Warehouse
        {
            get => _warehouse;
            set { this._warehouse = value; OnPropertyChanged("Warehouse"); }
        }
        public string Consumable
        {
            get => _consumable;
            set { this._consumable = value; OnPropertyChanged("Consumable"); }
        }

        #region INotifyPropertyChanged Members    

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            // Checking for subscribers avoids a NullReferenceException when nothing is listening.
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
