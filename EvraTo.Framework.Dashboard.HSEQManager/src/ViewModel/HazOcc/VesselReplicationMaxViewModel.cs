/*
 * Dashboard tile listing vessels with overdue replication, split into bands of at least 5 days, 2
 * to under 5, and 1 to under 2. It shows them as a detail list and a three-bar chart. Refresh sets
 * the fleet and the band checkboxes from the parameter's tab index and loads once. While the
 * _refreshing flag is set, checkbox changes do not trigger loads. Afterwards, toggling a checkbox
 * clears the tab and filter indices and reloads. Populate fetches details, filters them by the
 * checked bands, then counts the bands in Details for the chart.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.PubSubEvents;
using Sdcontracts.DtoClasses;
using Sdcontracts.Enums.Common;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.HSEQManager.Model;
using EvraTo.Framework.Dashboard.HSEQManager.Shared.ViewModels;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.HazOcc
{
    public class VesselReplicationMaxViewModel : TileViewModel
    {
        private string _selectedFleetId;
        /// <summary>
        /// True only during Refresh, so its three checkbox assignments do not each start a load.
        /// </summary>
        private bool _refreshing;

        private List<VesselReplicationStatus> _chartData;
        private SpecialisedObservableCollection<ReplicationSummary> _details;
        private ReplicationSummary _selectedItem;

        private int _chartInterval;

        private bool _isOverFiveChecked;
        private bool _isOverTwoChecked;
        private bool _isOverOneChecked;

        private RelayCommand _navigateReportCommand;

        public List<VesselReplicationStatus> ChartData { get => _chartData; set => Set(() => ChartData, ref _chartData, value); }
        public SpecialisedObservableCollection<ReplicationSummary> Details { get => _details; set => Set(() => Details, ref _details, value); }
        public ReplicationSummary SelectedItem { get => _selectedItem; set => Set(() => SelectedItem, ref _selectedItem, value); }
        public int ChartInterval { get => _chartInterval; set => Set(() => ChartInterval, ref _chartInterval, value); }


        public bool IsOverFiveChecked { get => _isOverFiveChecked; set => Set(() => IsOverFiveChecked, ref _isOverFiveChecked, value); }

        public bool IsOverTwoChecked { get => _isOverTwoChecked; set => Set(() => IsOverTwoChecked, ref _isOverTwoChecked, value); }

        public bool IsOverOneChecked { get => _isOverOneChecked; set => Set(() => IsOverOneChecked, ref _isOverOneChecked, value); }

        /// <summary>
        /// Created on first access; Cleanup drops it, so a later access builds a new command.
        /// </summary>
        public RelayCommand NavigateReportCommand { get => _navigateReportCommand ?? (_navigateReportCommand = new RelayCommand(NavigateReport)); }

        public VesselReplicationMaxViewModel(IEventAggregator eventAggregator) : base(eventAggregator, "VesselReplicationMaxView", false)
        {
            // The handler is attached only at run time, so design-time property sets never call
            // the service.
            if (!IsInDesignMode)
            {
                PropertyChanged += VesselReplicationMaxViewModel_PropertyChanged;
            }
        }

        /// <summary>
        /// All three checkboxes lead to the same reload; other property changes are ignored.
        /// </summary>
        private void VesselReplicationMaxViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(IsOverFiveChecked):
                {
                    CheckChanged();
                        break;
                } 
                case nameof(IsOverTwoChecked):
                {
                    CheckChanged();
                    break;
                }
                case nameof(IsOverOneChecked):
                {
                    CheckChanged();
                    break;
                }
            }
        }

        private void CheckChanged()
        {
            if (!_refreshing)
            {
                ResetTabFilter();
                // The returned task is not awaited; Populate catches its own exceptions.
                Populate();
            }
        }

        private void ResetTabFilter()
        {
            TabIndex = null;
            FilterIndex = null;
        }

        private async Task Populate()
        {
            AddIsBusy();

            try
            {
                // Order matters: PopulateChart counts from Details, which GetReports replaces. An
                // exception skips the chart, is swallowed, and the busy flag is still removed.
                await GetReports();
                await PopulateChart();

            }
            catch (System.Exception) { }
            finally { RemoveIsBusy(); }
        }

        private async Task GetReports()
        {
            var result = await VMService.DataService.SuperintendentDashboardService.GetVesselReplicationDetailsHSEQManager(_selectedFleetId);

            // On a null or empty result Details is emptied.
            if ((result != null) && result.Any())
            {
                var filtered = new List<ReplicationSummary>();

                // Bands are appended in the order 5+, 2+, 1, each sorted by vessel name, so the
                // list is grouped by band.
                if (IsOverFiveChecked)
                {
                    filtered.AddRange(result.Where(x => (x.OverdueReplicationDays >= 5)).OrderBy(x => x.VesName));
                }

                if (IsOverTwoChecked)
                {
                    filtered.AddRange(result.Where(x => ((x.OverdueReplicationDays < 5) && (x.OverdueReplicationDays >= 2))).OrderBy(x => x.VesName));
                }

                if (IsOverOneChecked)
                {
                    filtered.AddRange(result.Where(x => ((x.OverdueReplicationDays < 2) && ( x.OverdueReplicationDays >= 1))).OrderBy(x => x.VesName));
                }

                // When no row falls in a checked band, or no box is checked, the whole result is
                // shown, including rows under 1 day. Example: only IsOverOneChecked with no 1-day
                // rows shows every row.
                if (!filtered.Any())
                {
                    filtered = result;
                }

                Details = new SpecialisedObservableCollection<ReplicationSummary>(filtered);
            }
            else
            {
                Details = new SpecialisedObservableCollection<ReplicationSummary>(new List<ReplicationSummary>());
            }
        }

        private async Task PopulateChart()
        {
            var chartData = new List<VesselReplicationStatus>();
            // Empty Details gives an empty chart list rather than null.
            if (Details != null && Details.Any())
            {
                // Counts come from the filtered Details, so the chart follows the checkboxes; rows
                // under 1 day are never counted.
                int overFive = Details.Where(x => (x.OverdueReplicationDays >= 5)).Count();
                int overTwo = Details.Where(x => ((x.OverdueReplicationDays < 5) && (x.OverdueReplicationDays >= 2))).Count();
                int overOne = Details.Where(x => ((x.OverdueReplicationDays < 2) && (x.OverdueReplicationDays >= 1))).Count();

                // Each entry sets only its own count property; the other two keep their default.
                chartData.Add(new VesselReplicationStatus { Label = "5+ Days", OverFiveDays = overFive });
                chartData.Add(new VesselReplicationStatus { Label = "2+ Days", OverTwoDays = overTwo });
                chartData.Add(new VesselReplicationStatus { Label = "One Day", OverOneDay = overOne });
            }

            ChartData = chartData;
        }

        private void NavigateReport()
        {
            if (SelectedItem != null)
            {
               
            }
        }

        /// <summary>
        /// async void; _refreshing stays true across the awaited load, and base.Refresh runs after
        /// it.
        /// </summary>
        public async override void Refresh(DashboardContentParameters parameter)
        {
            _refreshing = true;

            // Only parameters for this view reload it; other parameters just toggle the flag and
            // reach the base refresh.
            if ((parameter != null) && !string.IsNullOrWhiteSpace(parameter.ViewKey) && parameter.ViewKey.Equals("VesselReplicationMaxView"))
            {
                _selectedFleetId = parameter.SelectedIdenetifier;
                // Example: TabIndex null checks all three bands; TabIndex 1 checks only
                // IsOverTwoChecked.
                IsOverFiveChecked = (parameter.TabIndex == 0) || (parameter.TabIndex == null);
                IsOverTwoChecked = (parameter.TabIndex == 1) || (parameter.TabIndex == null);
                IsOverOneChecked = (parameter.TabIndex == 2) || (parameter.TabIndex == null);
                await Populate();
            }

            // Cleared only after the load, so checkbox changes made above never cause a second
            // load.
            _refreshing = false;

            base.Refresh(parameter);
        }

        public override void Cleanup()
        {
            // Detaching the handler first keeps the property resets below from triggering reloads.
            PropertyChanged -= VesselReplicationMaxViewModel_PropertyChanged;
            _navigateReportCommand = null;

            SelectedItem = null;

            if (ChartData != null)
            {
                ChartData.Clear();
                ChartData = null;
            }
            if (Details != null)
            {
                Details.Cleanup();
                Details = null;
            }

            base.Cleanup();
        }
    }
}
