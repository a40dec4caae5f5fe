/*
 * Defines the bindable models of a vessel-status tile and the tile view model that fills its bar
 * chart. Inspection, VS_Time_Single_Clicked_ViewModel and Course raise PropertyChanged from their
 * setters through a CallerMemberName helper. CrewChange and several
 * VS_Time_Single_Clicked_ViewModel members are plain auto-properties that raise nothing when
 * changed. Course holds three collections of VS_Time_Single_Clicked_ViewModel entries, and those
 * entries in turn hold collections of inspections, crew changes and order deliveries.
 * VesselStatusViewModel sets BarGraphValues on Refresh to a fixed list of twelve monthly BarGraph
 * rows built in code, not fetched, then calls the base refresh. Its Cleanup empties and releases
 * that list.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using EvraTo.Framework.Dashboard.HSEQManager.Shared.ViewModels;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Dashboard.HSEQManager.Model;
using Microsoft.Practices.Prism.PubSubEvents;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.VesselStatus
{
	/// <summary>
	/// The setter notifies on every assignment, even when the new text equals the old one.
	/// </summary>
	public class Inspection : INotifyPropertyChanged
	{
		public string InspectionDetail
		{
			get { return _inspectionDetail; }
			set
			{
				_inspectionDetail = value;
				OnPropertyChanged();
			}
		}
		private string _inspectionDetail;
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// CallerMemberName supplies the calling property's name, so setting InspectionDetail
		/// raises PropertyChanged with "InspectionDetail" without passing it explicitly.
		/// </summary>
		protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
	/// <summary>
	/// Name and Role are auto-properties, so changing them after binding does not update the view.
	/// </summary>
	public class CrewChange : INotifyPropertyChanged
	{
		public string Name { get; set; }
		public string Role { get; set; }

		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
	/// <summary>
	/// Time, Duration, Title, Details, Speed, Fuel and WindSpeed are auto-properties without
	/// notification; only ETA, Berth, Agent and the three collections raise PropertyChanged when
	/// assigned.
	/// </summary>
	public class VS_Time_Single_Clicked_ViewModel : INotifyPropertyChanged
	{
		public System.DateTime Time { get; set; }
		public System.TimeSpan Duration { get; set; }
		public string Title { get; set; }
		public string Details { get; set; }
		public int Speed { get; set; }
		public int Fuel { get; set; }
		public double WindSpeed { get; set; }

		public System.DateTime ETA
		{
			get { return _eta; }
			set
			{
				_eta = value;
				OnPropertyChanged();
			}
		}
		private System.DateTime _eta;

		public float Berth
		{
			get { return _berth; }
			set
			{
				_berth = value;
				OnPropertyChanged();
			}
		}
		private float _berth;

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
		/// Replacing the collection raises PropertyChanged here; items added to or removed from it
		/// are reported by ObservableCollection itself, not by this setter.
		/// </summary>
		public ObservableCollection<EvraTo.Contracts.Custom.Inspections.InspectionsDueSummary> Inspections
		{
			get { return _inspections; }
			set
			{
				_inspections = value;
				OnPropertyChanged();
			}
		}
		public ObservableCollection<CrewChange> CrewChanges
		{
			get { return _crewChanges; }
			set
			{
				_crewChanges = value;
				OnPropertyChanged();
			}
		}
		public ObservableCollection<Sdcontracts.DtoClasses.PurchaseOrderStatusDetails> OrderDeliveries
		{
			get { return _orderDeliveries; }
			set
			{
				_orderDeliveries = value;
				OnPropertyChanged();
			}
		}
		private ObservableCollection<EvraTo.Contracts.Custom.Inspections.InspectionsDueSummary> _inspections;
		private ObservableCollection<CrewChange> _crewChanges;
		private ObservableCollection<Sdcontracts.DtoClasses.PurchaseOrderStatusDetails> _orderDeliveries;
		private string _agent;

		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
	/// <summary>
	/// Groups the display strings Name, Coordinates, SpeedFuel and Weather with three collections
	/// of VS_Time_Single_Clicked_ViewModel entries and a Minimum/Maximum DateTime pair, all
	/// notifying on assignment.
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
		private System.DateTime _minimum;
		private System.DateTime _maximum;

		/// <summary>
		/// All collections start out null and the DateTime bounds start at DateTime's default, so
		/// bindings must cope with null until the collections are assigned.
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

		public ObservableCollection<VS_Time_Single_Clicked_ViewModel> PastDays
		{
			get { return _pastDays; }
			set
			{
				_pastDays = value;
				OnPropertyChanged();
			}
		}
		public ObservableCollection<VS_Time_Single_Clicked_ViewModel> Ships
		{
			get { return _ships; }
			set
			{
				_ships = value;
				OnPropertyChanged();
			}
		}
		public ObservableCollection<VS_Time_Single_Clicked_ViewModel> Stops
		{
			get { return _stops; }
			set
			{
				_stops = value;
				OnPropertyChanged();
			}
		}
		public System.DateTime Minimum
		{
			get { return _minimum; }
			set
			{
				_minimum = value;
				OnPropertyChanged();
			}
		}
		public System.DateTime Maximum
		{
			get { return _maximum; }
			set
			{
				_maximum = value;
				OnPropertyChanged();
			}
		}
		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}

	/// <summary>
	/// Declared without an access modifier, so the class is internal to its assembly, unlike the
	/// public models around it.
	/// </summary>
	class VesselStatusViewModel : TileViewModel
	{
		private ObservableCollection<BarGraph> _barGraphValues;

		public VesselStatusViewModel(IEventAggregator eventAggregator) : base(eventAggregator, "VesselStatusView",true)
		{
			
		}

		public ObservableCollection<BarGraph> BarGraphValues
		{
			get { return _barGraphValues; }
			set { Set(ref _barGraphValues, value); }
		}


		/// <summary>
		/// The body contains no await, so GetGraphInfo has filled BarGraphValues before
		/// base.Refresh runs.
		/// </summary>
		public override async void Refresh()
		{
			GetGraphInfo();
			base.Refresh();
		}
		private void GetGraphInfo()
		{
			// Each refresh assigns a new collection instance, so the binding is notified through
			// the property setter rather than through collection item events. The rows run from
			// Jan to Dec, and Rolling6MonthsInspections rises from 20 to 60 across them.
			this.BarGraphValues = new ObservableCollection<BarGraph>
			{
				new BarGraph() { Month="Jan",Findings=6,Inspections=35,Rolling6MonthsInspections=20} ,
				new BarGraph() { Month="Feb",Findings=3,Inspections=25,Rolling6MonthsInspections=25 },
				new BarGraph() { Month="Mar",Findings=10,Inspections=18,Rolling6MonthsInspections=30 },
				new BarGraph() { Month="Apr",Findings=9,Inspections=13,Rolling6MonthsInspections=35 },
				new BarGraph() { Month="May",Findings=17,Inspections=25,Rolling6MonthsInspections=40 },
				new BarGraph() { Month="Jun",Findings=4,Inspections=17,Rolling6MonthsInspections=45 },
				new BarGraph() { Month="Jul",Findings=1,Inspections=24,Rolling6MonthsInspections=50 },
				new BarGraph() { Month="Aug",Findings=13,Inspections=11,Rolling6MonthsInspections=52 },
				new BarGraph() { Month="Sep",Findings=5,Inspections=10,Rolling6MonthsInspections=54 },
				new BarGraph() { Month="Oct",Findings=12,Inspections=32,Rolling6MonthsInspections=56 },
				new BarGraph() { Month="Nov",Findings=15,Inspections=9,Rolling6MonthsInspections=58 },
				new BarGraph() { Month="Dec",Findings=8,Inspections=4,Rolling6MonthsInspections=60 },
			};

			RemoveIsBusy();
		}

		/// <summary>
		/// Clears and nulls the chart data before base cleanup, mirroring the port state control
		/// tile.
		/// </summary>
		public override void Cleanup()
		{
			if (BarGraphValues != null)
			{
				BarGraphValues.Clear();
				BarGraphValues = null;
			}
			base.Cleanup();
		}
	}

	/// <summary>
	/// Plain row type with no change notification, so the chart only picks up new values when
	/// BarGraphValues is replaced.
	/// </summary>
	public class BarGraph
	{
		public string Month { get; set; }
		public int Inspections { get; set; }
		public int Rolling6MonthsInspections { get; set; }
		public int Findings { get; set; }
	}
}
