/*
 * Drives a dashboard tile that lists crew contracts flagged as overdue or due within 30 days, with
 * a two-bar chart of their counts. Refresh stores the navigation parameter. For its own view key
 * it also sets the overdue and due checkboxes from the tab index and runs Populate. Populate
 * fetches crew data from the superintendent dashboard service on first use or when the fleet
 * identifier changes, filters the cache into Details and counts Details into ChartData. Checkbox
 * changes made outside a refresh rerun Populate on the cached data; the _refreshing flag
 * suppresses them while Refresh sets the checkboxes.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.PubSubEvents;
using Sdcontracts.Custom;
using Sdcontracts.Enums.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.Eventing.Reader;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.HSEQManager.Model;
using EvraTo.Framework.Dashboard.HSEQManager.Shared.ViewModels;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.HazOcc
{
    public class CrewMaxViewModel : TileViewModel
    {
        /// <summary>
        /// Result of the last service call; filtering reads from this cache, so checkbox toggles
        /// reuse it without fetching.
        /// </summary>
        private List<CrewContractLite> _crewDetails;
        /// <summary>
        /// Set by the first fetch in GetReports; together with _selectedFleetId it gates the
        /// service call.
        /// </summary>
        public bool _isInitialised { get; set; }
        private DashboardContentParameters _navParameter;
        /// <summary>
        /// Fleet identifier the cached crew data belongs to.
        /// </summary>
        private string _selectedFleetId = string.Empty;
        /// <summary>
        /// True during Refresh, so the checkbox assignments there do not also start Populate
        /// through the PropertyChanged handler.
        /// </summary>
        private bool _refreshing;

        private List<CertificatesCategory> _chartData;
        public List<CertificatesCategory> ChartData
        {
            get
            {
                return _chartData;
            }
            set
            {
                Set(() => ChartData, ref _chartData, value);
            }
        }
        private SpecialisedObservableCollection<CrewContractLite> _details;
        public SpecialisedObservableCollection<CrewContractLite> Details
        {
            get
            {
                return _details;
            }
            set
            {
                Set(() => Details, ref _details, value);
            }
        }

        private CrewContractLite _selectedItem;
        public CrewContractLite SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            set
            {
                Set(() => SelectedItem, ref _selectedItem, value);
            }
        }

        private int _chartInterval;
        public int ChartInterval
        {
            get
            {
                return _chartInterval;
            }
            set
            {
                Set(() => ChartInterval, ref _chartInterval, value);
            }
        }

        private bool _isOverdueChecked;
        public bool IsOverdueChecked
        {
            get { return _isOverdueChecked; }
            set
            {
                Set(() => IsOverdueChecked, ref _isOverdueChecked, value);
            }
        }

        private bool _isDueChecked;
        public bool IsDueChecked
        {
            get { return _isDueChecked; }
            set
            {
                Set(() => IsDueChecked, ref _isDueChecked, value);
            }
        }       

        private RelayCommand _navigateReportCommand;
        public RelayCommand NavigateReportCommand
        {
            get
            {
                return _navigateReportCommand ?? (_navigateReportCommand = new RelayCommand(NavigateReport));
            }
        }

        public CrewMaxViewModel(IEventAggregator eventAggregator) : base(eventAggregator, "CrewMaxView", false)
        {
            if (!IsInDesignMode)
            {
                // Subscribes only at run time; Cleanup removes the handler.
                PropertyChanged += CrewMaxViewModel_PropertyChanged;
            }
        }

        private void CrewMaxViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(IsOverdueChecked):
                    CheckChanged();
                    break;
                case nameof(IsDueChecked):
                    CheckChanged();
                    break;
            }
        }

        /// <summary>
        /// Outside a refresh, clears the tab and filter indexes and starts Populate without
        /// awaiting it. If GetReports has to wait on the service, this handler returns before
        /// filtering finishes.
        /// </summary>
        private void CheckChanged()
        {
            if (!_refreshing)
            {
                ResetTabFilter();
                Populate();
            }
        }

        private void ResetTabFilter()
        {
            TabIndex = null;
            FilterIndex = null;
        }

        /// <summary>
        /// GetReports must finish before PopulateChart, because the chart counts Details.
        /// Exceptions are swallowed and the busy indicator is always released in finally.
        /// </summary>
        private async Task Populate()
        {
            AddIsBusy();
            try
            {
                await GetReports();
                PopulateChart();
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
        /// Get Crew details
        /// </summary>
        private async Task GetReports()
        {
            bool isEnteringMgmt = false;
            bool isLeftMgmt = false;
            bool isLeavingMgmt = false;
            int typeId = 0;
            // With no navigation parameter, the flags stay false and typeId stays 0. No fetch
            // happens in that case, and the existing cache is filtered as it is.
            if (_navParameter != null)
            {
                isEnteringMgmt = _navParameter.IsEnteringMgmt;
                isLeftMgmt = _navParameter.IsLeftMgmt;
                isLeavingMgmt = _navParameter.IsLeavingMgmt;
                typeId = _navParameter.TypeId;
            }
            try
            {
                // Fetches only on first use or when the fleet identifier changes. The flags are
                // set before the await, so if the call throws, the catch below leaves _crewDetails
                // as it was.
                if (_navParameter != null && (_selectedFleetId != _navParameter.SelectedIdenetifier || !_isInitialised))
                {
                    _selectedFleetId = _navParameter.SelectedIdenetifier;
                    _isInitialised = true;
                    _crewDetails = await VMService.DataService.SuperintendentDashboardService.GetCrewOverviewDetailsHSEQManager(typeId, isEnteringMgmt, isLeftMgmt, isLeavingMgmt, _selectedFleetId);
                }
                // With no crew data, Details is set to null rather than to an empty collection,
                // and PopulateChart then yields an empty chart.
                if (_crewDetails != null && _crewDetails.Any())
                {
                    var filtered = new List<CrewContractLite>();
                    // Filters on each contract's own IsOverdue and IsDueIn30 flags, each group
                    // ordered by EndDate. With both checked, the overdue group comes first. With
                    // neither checked, no branch runs and Details becomes an empty collection.
                    if (IsOverdueChecked && !IsDueChecked)
                    {
                        filtered.AddRange(_crewDetails.Where(x => x.IsOverdue).OrderBy(x => x.EndDate));
                    }
                    else if (!IsOverdueChecked && IsDueChecked)
                    {
                        filtered.AddRange(_crewDetails.Where(x => x.IsDueIn30).OrderBy(x => x.EndDate));
                    }
                    else if (IsOverdueChecked && IsDueChecked)
                    {
                        filtered.AddRange(_crewDetails.Where(x => x.IsOverdue).OrderBy(x => x.EndDate));
                        filtered.AddRange(_crewDetails.Where(x => x.IsDueIn30).OrderBy(x => x.EndDate));
                    }

                    //Populate crew details
                    Details = new SpecialisedObservableCollection<CrewContractLite>(filtered);
                }
                else
                {
                    Details = null;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Populate chart overdue and due
        /// </summary>
        private void PopulateChart()
        {
            // Counts over the already filtered Details, so the bars follow the checkbox selection;
            // each category carries only its own count.
            var chartDataCategory = new List<CertificatesCategory>();

            if (Details != null && Details.Any())
            {
                int overdue = Details.Where(x => x.IsOverdue).Count();
                int due = Details.Where(x => x.IsDueIn30).Count();
                chartDataCategory.Add(new CertificatesCategory() { Label = "Overdue", Overdue = overdue });
                chartDataCategory.Add(new CertificatesCategory() { Label = "Due", Due = due });
            }
            ChartData = chartDataCategory;
        }

        private void NavigateReport()
        {
            if (SelectedItem != null)
            {                
            }
        }

        public override void Initialise()
        {
            base.Initialise();
        }

        /// <summary>
        /// Refresh view models, for when vessel switch is done.
        /// </summary>
        public override async void Refresh(DashboardContentParameters parameter)
        {
            // The parameter and _refreshing are set on every call, even for another view key or a
            // null parameter. A later fetch therefore uses whichever parameter arrived last.
            _navParameter = parameter;
            _refreshing = true;
            if (parameter != null && !string.IsNullOrWhiteSpace(parameter.ViewKey) && parameter.ViewKey.Equals("CrewMaxView"))
            {
                // Without a tab index both boxes are checked. Index 0 checks only Overdue and 1
                // only Due. Any other value clears both, which leaves Details empty.
                IsOverdueChecked = !parameter.TabIndex.HasValue || parameter.TabIndex == 0;
                IsDueChecked = !parameter.TabIndex.HasValue || parameter.TabIndex == 1;
                await Populate();
            }
            base.Refresh(parameter);
            // Cleared only after the awaited Populate and base.Refresh, so the checkbox
            // assignments above never start a second Populate.
            _refreshing = false;
        }

        /// <summary>
        /// Cleanup view models
        /// </summary>
        public override void Cleanup()
        {
            // Detaches the constructor's handler, then drops the command, the parameter, the
            // collections and the selection.
            base.PropertyChanged -= CrewMaxViewModel_PropertyChanged;
            _navigateReportCommand = null;
            _navParameter = null;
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
            if (SelectedItem != null)
            {
                SelectedItem = null;
            }
            base.Cleanup();
        }
    }
}
