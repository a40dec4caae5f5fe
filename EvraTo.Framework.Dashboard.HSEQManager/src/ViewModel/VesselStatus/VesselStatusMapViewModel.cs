/*
 * Supplies a dashboard tile with twelve fixed monthly rows of findings, inspections and rolling
 * six-month inspections for a bar chart. Each Refresh rebuilds the whole collection from the same
 * literal values before the base tile refresh runs, and Cleanup empties and releases the
 * collection.
 */
using EvraTo.Framework.Dashboard.HSEQManager.Shared.ViewModels;
using Microsoft.Practices.Prism.PubSubEvents;
using EvraTo.Framework.Common.Services.Default;
using System.Collections.ObjectModel;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.VesselStatus
{
    /// <summary>
    /// Chart data is replaced as a whole collection on each refresh rather than edited item by
    /// item.
    /// </summary>
    class VesselStatusMapViewModel : TileViewModel
    {
        #region Private Fields
        private SeaRoutesService _seaRoutesService;
        string _selectedVesselId;
        private ObservableCollection<BarGraph> _barGraphValues;
        #endregion

        #region Public Properties

        public ObservableCollection<BarGraph> BarGraphValues
        {
            get => _barGraphValues;
            set => Set(ref _barGraphValues, value, nameof(BarGraphValues));
        }

        #endregion
 

        #region Constructors
        /// <summary>
        /// Only the view key and flag go to the base tile; BarGraphValues stays null until the
        /// first Refresh.
        /// </summary>
        public VesselStatusMapViewModel(IEventAggregator eventAggregator)
            : base(eventAggregator, "VesselStatusMapView", true)
        {
        }
        #endregion

        #region Public Methods
        public async override void Refresh()
        {
           
            // The rows are built before base.Refresh runs, so the base refresh already sees the
            // filled collection.
            GetGraphInfo();

            base.Refresh();
        }

        void GetGraphInfo()
        {
            // The same January-to-December rows come back on every call; nothing here depends on a
            // selected vessel.
            BarGraphValues = new ObservableCollection<BarGraph>()
             {
                new BarGraph{Month="Jan",Findings=6,Inspections=15,Rolling6MonthsInspections=40},
                new BarGraph{Month="Feb",Findings=3,Inspections=25,Rolling6MonthsInspections=10},
                new BarGraph{Month="Mar",Findings=10,Inspections=8,Rolling6MonthsInspections=25},
                new BarGraph{Month="Apr",Findings=9,Inspections=3,Rolling6MonthsInspections=60},
                new BarGraph{Month="May",Findings=17,Inspections=15,Rolling6MonthsInspections=20},
                new BarGraph{Month="Jun",Findings=4,Inspections=17,Rolling6MonthsInspections=80},
                new BarGraph{Month="Jul",Findings=1,Inspections=4,Rolling6MonthsInspections=90},
                new BarGraph{Month="Aug",Findings=13,Inspections=1,Rolling6MonthsInspections=15},
                new BarGraph{Month="Sep",Findings=5,Inspections=10,Rolling6MonthsInspections=30},
                new BarGraph{Month="Oct",Findings=12,Inspections=12,Rolling6MonthsInspections=40},
                new BarGraph{Month="Nov",Findings=15,Inspections=9,Rolling6MonthsInspections=85},
                new BarGraph{Month="Dec",Findings=8,Inspections=4,Rolling6MonthsInspections=5},
            };
            // Clears the busy indicator once the rows are in place.
            RemoveIsBusy();
        }
        #endregion

        #region Public Methods

        public override void Cleanup()
        {
            _seaRoutesService = null;
            // The null check covers Cleanup running before any Refresh has filled the collection.
            if (BarGraphValues != null)
            {
                BarGraphValues.Clear();
                BarGraphValues = null;
            }

            base.Cleanup();
        }


        #endregion
    }
        
    /// <summary>
    /// Plain holder with the same four properties as the rows above; its setters raise no change
    /// notifications.
    /// </summary>
    public class BarGraph1
    {
        public string   Month { get; set; }
        public int Inspections { get; set; }
        public int Rolling6MonthsInspections { get; set; }
        public int Findings { get; set; }
    }
}
