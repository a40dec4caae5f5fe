/*
 * Builds the hazardous-occurrence chart data from the incident summary carried on the dashboard
 * navigation parameter. Refresh stores the parameter and, when the conditions are met, starts
 * GetHazOcs, which reads that stored parameter. GetHazOcs produces four labelled category rows, an
 * open-item total and an axis step for the chart. The view binds to HazOcsVesselData, Total and
 * ChartInterval. Cleanup drops the parameter and releases every collection.
 */
using Contracts.Custom;
using Microsoft.Practices.Prism.PubSubEvents;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Model;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Shared.ViewModels;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.HazOcc
{
    /// <summary>
    /// View Model representation of HazardousOccurences.xaml file
    /// </summary>
    public class HazardousOccurrencesViewModel : TileViewModel
    {
        /// <summary>
        /// Filter id of the last load. Refresh compares against it so the same filter is reloaded
        /// only when auto-refresh is set. Because it starts empty, the first non-empty filter id
        /// triggers a load.
        /// </summary>
        private string _selectedVesselId = string.Empty;
        /// <summary>
        /// Parameter from the latest Refresh. GetHazOcs reads its flags and HazOccsData, and
        /// Cleanup clears it.
        /// </summary>
        private DashboardContentParameters _navParameter = null;
      
        private SpecialisedObservableCollection<HazardousOccurence> _hazardousOccurences = null;
        private SpecialisedObservableCollection<HazardousOccurence> _unsafeActs = null;
        private SpecialisedObservableCollection<HazardousOccurence> _nearMisses = null;
        private SpecialisedObservableCollection<HazardousOccurence> _accidents = null;
        private SpecialisedObservableCollection<HazardousOccurence> _incidents = null;
        private int _total = 0;
        /// <summary>
        /// Chart axis step: about a tenth of the largest category total, and at least 1 after a
        /// successful load.
        /// </summary>
        private int _chartInterval;

        public SpecialisedObservableCollection<HazardousOccurence> HazardousOccurences
        {
            get { return _hazardousOccurences; }
            set
            {
                Set(ref _hazardousOccurences, value, "HazardousOccurences");
                // Assigning the collection recomputes Total as closed plus open over every item,
                // or 0 when the collection is set to null. This replaces whatever GetHazOcs last
                // wrote to Total.
                Total = HazardousOccurences == null ? 0 : HazardousOccurences.Sum(x => x.Closed + x.Open);
            }
        }
        public SpecialisedObservableCollection<HazardousOccurence> UnsafeActs { get { return _unsafeActs; } set { Set(ref _unsafeActs, value, "UnsafeActs"); } }
        public SpecialisedObservableCollection<HazardousOccurence> NearMisses { get { return _nearMisses; } set { Set(ref _nearMisses, value, "NearMisses"); } }
        public SpecialisedObservableCollection<HazardousOccurence> Accidents { get { return _accidents; } set { Set(ref _accidents, value, "Accidents"); } }
        public SpecialisedObservableCollection<HazardousOccurence> Incidents { get { return _incidents; } set { Set(ref _incidents, value, "Incidents"); } }
        public int Total { get { return _total; } set { Set(ref _total, value, "Total"); } }

        private List<HazOcsCategoryDetail> _hazOcsVesselData = null;
        public List<HazOcsCategoryDetail> HazOcsVesselData
        {
            get { return _hazOcsVesselData; }
            set { Set(() => HazOcsVesselData, ref _hazOcsVesselData, value); }
        }

        public int ChartInterval
        {
            get => _chartInterval;
            set => Set(() => ChartInterval, ref _chartInterval, value);
        }

        public HazardousOccurrencesViewModel(IEventAggregator eventAggregator) : base(eventAggregator, "HazardousOccurencesView", true)
    
        {
        }

        private async Task GetHazOcs()
        {
            bool isEnteringMgmt = false;
            bool isLeftMgmt = false;
            bool isLeavingMgmt = false;
            int typeId = 0;

            if (_navParameter != null)
            {
                isEnteringMgmt = _navParameter.IsEnteringMgmt;
                isLeftMgmt = _navParameter.IsLeftMgmt;
                isLeavingMgmt = _navParameter.IsLeavingMgmt;
                typeId = _navParameter.TypeId;
            }

            List<IncidentDashboardSummary> incidentDashboardSummaryDetails = new List<IncidentDashboardSummary>();

            SpecialisedObservableCollection<HazardousOccurence> unsafeActsSummaries = new SpecialisedObservableCollection<HazardousOccurence>();
            SpecialisedObservableCollection<HazardousOccurence> nearMissSummaries = new SpecialisedObservableCollection<HazardousOccurence>();
            SpecialisedObservableCollection<HazardousOccurence> accidentsSummaries = new SpecialisedObservableCollection<HazardousOccurence>();
            SpecialisedObservableCollection<HazardousOccurence> incidentsSummaries = new SpecialisedObservableCollection<HazardousOccurence>();
            // Cleared before loading so the chart empties. It stays null if the summary is missing
            // or building the rows fails.
            HazOcsVesselData = null;
            // Paired with RemoveIsBusy in the finally block, so the busy indicator is lowered even
            // when the load throws.
            AddIsBusy();
            try
            {
                // The 'as' cast yields null when HazOccsData is some other type. In that case
                // neither the rows, Total nor ChartInterval change.
                IncidentDashboardSummary result = _navParameter.HazOccsData as IncidentDashboardSummary;

                if (result != null) 
                {
                    // Counts open items only, with null counts read as 0; for example, 2
                    // observations, no near misses, 1 accident and 3 incidents give 6.
                    Total = result.ObservationOpen.GetValueOrDefault() + result.NearMissOpen.GetValueOrDefault() + result.AccidentOpen.GetValueOrDefault() + result.IncidentOpen.GetValueOrDefault();

                    var summaries = new List<HazOcsCategoryDetail>();

                    // Each row fills only its own category's pair of fields, so each chart series
                    // picks values from one row. Convert.ToInt32 turns a null count into 0.
                    summaries.Add(new HazOcsCategoryDetail
                    {
                        Label = "Incident",
                        IncidentClosed = Convert.ToInt32(result.IncidentClosed),
                        IncidentOpen = Convert.ToInt32(result.IncidentOpen),
                    });

                    summaries.Add(new HazOcsCategoryDetail
                    {
                        Label = "Accident",
                        AccidentClosed = Convert.ToInt32(result.AccidentClosed),
                        AccidentOpen = Convert.ToInt32( result.AccidentOpen),
                    });

                    summaries.Add(new HazOcsCategoryDetail
                    {
                        Label = "Near Miss",
                        NearMissClosed = Convert.ToInt32(result.NearMissClosed),
                        NearMissOpen = Convert.ToInt32(result.NearMissOpen),
                    });

                    // The Unsafe Act row takes its numbers from the observation counts.
                    summaries.Add(new HazOcsCategoryDetail
                    {
                        Label = "Unsafe Act",
                        UnsafeActClosed = Convert.ToInt32(result.ObservationClosed),
                        UnsafeActOpen = Convert.ToInt32(result.ObservationOpen),
                    });

                    var highest = GetLargestNo(result);
                    // Midpoint values round away from zero: a largest total of 45 gives 4.5, which
                    // becomes 5, and 47 gives 4.7, which also becomes 5.
                    ChartInterval = Convert.ToInt32(Math.Round((double)highest / 10, MidpointRounding.AwayFromZero));
                    // Small totals round to 0; for example, 4 gives 0.4, which becomes 0. This
                    // raises such steps to 1.
                    if (ChartInterval < 1)
                        ChartInterval = 1;

                    // Assigned only after all four rows exist, so the view receives one change
                    // notification with the full list.
                    HazOcsVesselData = summaries;
                }
            }
            catch (Exception)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

        }

        /// <summary>
        /// Adds open and closed per category with nullable arithmetic, so a category with either
        /// side null becomes null. Max skips nulls and returns null when all four are null, which
        /// Convert.ToInt32 turns into 0. Example: accidents 3+2=5, incidents null+4=null, near
        /// misses 10, observations 7 gives 10.
        /// </summary>
        private int GetLargestNo(IncidentDashboardSummary result)
        {
            var knownData = new[] {
                            result.AccidentOpen + result.AccidentClosed,
                            result.IncidentClosed + result.IncidentOpen,
                            result.NearMissClosed + result.NearMissOpen,
                            result.ObservationClosed + result.ObservationOpen,        
                        };

            return Convert.ToInt32(knownData.Max());
        }

        /// <summary>
        /// Resets the busy count first, then records the parameter even when it is null. GetHazOcs
        /// is started without awaiting, so base.Refresh runs before the load completes.
        /// </summary>
        public override async void Refresh(DashboardContentParameters parameter)
        {
            ClearIsBusy();

            _navParameter = parameter;

            if (parameter != null)
            {
                // Reloads only for tiles marked always-refresh, and then only when the selected
                // filter changed or auto-refresh is on.
                if (parameter.IsAlwaysRefresh && (parameter.SelectedFilterId != _selectedVesselId || parameter.IsAutoRefresh))
                {
                    _selectedVesselId = parameter.SelectedFilterId;
                    GetHazOcs();
                }
            }

            base.Refresh(parameter);
        }

        /// <summary>
        /// Each collection has Cleanup called on it before its property is set to null. Nulling
        /// HazardousOccurences also sets Total back to 0 through its setter.
        /// </summary>
        public override void Cleanup()
        {
            _navParameter = null;

            if (HazardousOccurences != null)
            {
                HazardousOccurences.Cleanup();
                HazardousOccurences = null;
            }
            if (UnsafeActs != null)
            {
                UnsafeActs.Cleanup();
                UnsafeActs = null;
            }
            if (NearMisses != null)
            {
                NearMisses.Cleanup();
                NearMisses = null;
            }
            if (Accidents != null)
            {
                Accidents.Cleanup();
                Accidents = null;
            }
            if (Incidents != null)
            {
                Incidents.Cleanup();
                Incidents = null;
            }
            if (HazOcsVesselData != null)
            {
                // The list is emptied before the reference is dropped, so anything still holding
                // the list sees no rows.
                HazOcsVesselData.Clear();
                HazOcsVesselData = null;
            }

            // The base tile is cleaned up last, after this tile's own data is released.
            base.Cleanup();
        }
    }

}
