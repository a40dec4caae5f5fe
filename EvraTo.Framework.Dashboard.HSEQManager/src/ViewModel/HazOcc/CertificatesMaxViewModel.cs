/*
 * Drives a dashboard tile that lists certificates which are overdue or due soon and charts their
 * counts. Refresh acts only on a parameter carrying its own view key. It sets the overdue and due
 * checkboxes from the tab index, and loads certificate data from the superintendent dashboard
 * service only on first use or when the fleet identifier changes. It then filters that data into
 * Details and builds ChartData from Details. Later checkbox changes rerun the same filter and
 * chart on the cached data, but only outside a refresh, which the _refreshing flag marks.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.PubSubEvents;
using Sdcontracts.Custom;
using Sdcontracts.Enums.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.ModuleNavigation.Certificates;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.HSEQManager.Model;
using EvraTo.Framework.Dashboard.HSEQManager.Shared.ViewModels;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.HazOcc
{
    public class CertificatesMaxViewModel : TileViewModel
    {
        /// <summary>
        /// Result set from the last service call; every filter runs over this cache, so toggling a
        /// checkbox never calls the service again.
        /// </summary>
        private List<CertificateLite> _certificateDetails;
        /// <summary>
        /// Set true by the first fetch in GetData; together with _selectedFleetId it decides
        /// whether a refresh calls the service again.
        /// </summary>
        public bool _isInitialised { get; set; }
        private DashboardContentParameters _navParameter;

        /// <summary>
        /// Fleet identifier the cached data belongs to; a different SelectedIdenetifier on the
        /// navigation parameter forces a new fetch.
        /// </summary>
        private string _selectedFleetId;

        /// <summary>
        /// True while Refresh runs, so the checkbox changes made by SetDueOverdueSelection neither
        /// reset the tab filter nor populate before the new data has been fetched.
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
        private SpecialisedObservableCollection<CertificateLite> _details;
        public SpecialisedObservableCollection<CertificateLite> Details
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

        private CertificateLite _selectedItem;
        public CertificateLite SelectedItem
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

        /// <summary>
        /// Navigate to Certificates screen
        /// </summary>
        private RelayCommand _navigateReportCommand;
        public RelayCommand NavigateReportCommand
        {
            get
            {
                return _navigateReportCommand ?? (_navigateReportCommand = new RelayCommand(NavigateReport));
            }
        }
        private QueryParameterType _selectedParamType;
        /// <summary>
        /// Subscribes to its own PropertyChanged only at run time; Cleanup removes the handler
        /// again.
        /// </summary>
        public CertificatesMaxViewModel(IEventAggregator eventAggregator) : base(eventAggregator, "CertificatesMaxView", false)
        {
            if (!IsInDesignMode)
            {
                PropertyChanged += CertificatesMaxViewModel_PropertyChanged;
            }
        }

        /// <summary>
        /// Both checkbox properties lead to the same handler; changes to any other property are
        /// ignored.
        /// </summary>
        private void CertificatesMaxViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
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
        /// Outside a refresh, a user toggle clears the tab and filter indexes, then reruns
        /// filtering and charting on the cached data. Populate contains no await, so it completes
        /// before this method returns even though its task is not awaited.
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
        /// Filters first and charts second, because PopulateChart counts over the Details that
        /// GetReports has just built. Any exception is swallowed and the busy indicator is released
        /// in finally, so Details or ChartData can be left from the previous run.
        /// </summary>
        private async Task Populate()
        {
            AddIsBusy();
            try
            {
                GetReports();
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
        /// Get entities having reports expiring, depending on selection
        /// </summary>
        private void GetReports()
        {
            // With no cached data, Details becomes an empty collection and PopulateChart then
            // produces an empty chart.
            if (_certificateDetails != null && _certificateDetails.Any())
            {
                var filtered = new List<CertificateLite>();

                DateTime todaysDate = DateTime.Today;
                var now = DateTime.Now.Date;
                // dueDate lies one current-month length ahead of today. For example, on 10 April,
                // a 30-day month, it is 10 May. On 10 March, with 31 days, it is 10 April.
                int currentDaysInMonth = DateTime.DaysInMonth(todaysDate.Year, todaysDate.Month);
                DateTime dueDate = todaysDate.AddDays(currentDaysInMonth);
                // Overdue alone: certificates whose ExpiresEnd is before today, ordered by Expiry.
                if (IsOverdueChecked && !IsDueChecked)
                {
                    filtered.AddRange(_certificateDetails.Where(x => x.ExpiresEnd < todaysDate).OrderBy(x => x.Expiry));
                }
                else if (!IsOverdueChecked && IsDueChecked)
                {
                    // Due alone uses a fixed 30-day window. An item matches when either its Due
                    // date or its ExpiresEnd is after today and at most 30 days ahead.
                    filtered.AddRange(_certificateDetails.Where(x =>
                        (x.Due > now && x.Due <= now.AddDays(30)) ||
                        (x.ExpiresEnd > now && x.ExpiresEnd <= now.AddDays(30))
                    ).OrderBy(x => x.Expiry));
                }
                else if ((!IsOverdueChecked && !IsDueChecked) || (IsOverdueChecked && IsDueChecked))
                {
                    // Both or neither checked: overdue items come first, then items whose
                    // ExpiresEnd lies strictly between today and dueDate, each group ordered by
                    // Expiry. Here the window is the month-length one, not 30 days, and an
                    // ExpiresEnd equal to today falls in neither group.
                    filtered.AddRange(_certificateDetails.Where(x => x.ExpiresEnd < todaysDate).OrderBy(x => x.Expiry));
                    filtered.AddRange(_certificateDetails.Where(x => x.ExpiresEnd > todaysDate && x.ExpiresEnd < dueDate).OrderBy(x => x.Expiry));
                }
                else
                {
                    filtered = _certificateDetails;
                }
                //Populate certificate details
                Details = new SpecialisedObservableCollection<CertificateLite>(filtered);
            }
            else
            {
                Details = new SpecialisedObservableCollection<CertificateLite>();
            }
        }

        /// <summary>
        /// Populate chart overdue and due
        /// </summary>
        private void PopulateChart()
        {
            // Left empty when Details is null or empty, so the chart then shows no bars.
            var chartDataCategory = new List<CertificatesCategory>();
            var now = DateTime.Now.Date;


            if (Details != null && Details.Any())
            {
                // Applies the overdue rule and the 30-day due rule to the already filtered
                // Details, so the counts follow the current checkbox selection. Each category
                // carries only its own count.
                int overdue = Details.Where(x => x.ExpiresEnd < DateTime.Today).Count();
                int due = Details.Where(x => (x.Due > now && x.Due <= now.AddDays(30)) || (x.ExpiresEnd > now && x.ExpiresEnd <= now.AddDays(30))).Count();
                chartDataCategory.Add(new CertificatesCategory() { Label = "Overdue", Overdue = overdue });
                chartDataCategory.Add(new CertificatesCategory() { Label = "Due", Due = due });
            }
            ChartData = chartDataCategory;
        }

        /// <summary>
        /// Navigate to Certificates report.
        /// </summary>
        private void NavigateReport()
        {
            // Does nothing without a selection; otherwise it opens the vessel certificates screen
            // filtered to the selected row's VesId.
            if (SelectedItem != null)
            {
                var parameter = new CertificatesStartParameter();
                parameter.Filter.UserMenuItem = new UserMenuItem()
                {
                    Identifier = SelectedItem.VesId,
                    UserMenuItemType = UserMenuItemType.Vessel
                };
                VMService.ModuleNavigationService.Certificates.NavigateVesselCertificates(parameter);
            }
        }

        private async Task GetData()
        {
            bool isEnteringMgmt = false;
            bool isLeftMgmt = false;
            bool isLeavingMgmt = false;
            int typeId = 0;
            // Skips the service call unless nothing has been loaded yet or the fleet identifier
            // changed. The flags are updated before the await, so if the call throws, the
            // exception is swallowed and _certificateDetails keeps its previous contents.
            if (_navParameter != null && (_selectedFleetId != _navParameter.SelectedIdenetifier || !_isInitialised))
            {
                _selectedFleetId = _navParameter.SelectedIdenetifier;
                _isInitialised = true;
                if (_navParameter != null)
                {
                    isEnteringMgmt = _navParameter.IsEnteringMgmt;
                    isLeftMgmt = _navParameter.IsLeftMgmt;
                    isLeavingMgmt = _navParameter.IsLeavingMgmt;
                    typeId = _navParameter.TypeId;
                }
                AddIsBusy();
                try
                {
                    _certificateDetails = await VMService.DataService.SuperintendentDashboardService.GetCertificatesDetailsHSEQManager(typeId, isEnteringMgmt, isLeftMgmt, isLeavingMgmt, _selectedFleetId);
                }
                catch (Exception)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Get selected tabIndex
        /// </summary>
        /// <param name="parameter"></param>
        private void SetDueOverdueSelection(DashboardContentParameters parameter)
        {
            if (parameter != null)
            {
                // Tab index 0 selects Overdue only and 1 selects Due only. Any other value clears
                // both, which GetReports treats like both checked. Without a tab index the current
                // checkboxes are kept.
                IsOverdueChecked = parameter.TabIndex.HasValue ? parameter.TabIndex == 0 : IsOverdueChecked;
                IsDueChecked = parameter.TabIndex.HasValue ? parameter.TabIndex == 1 : IsDueChecked;
            }
        }

        /// <summary>
        /// Refresh view models, for when vessel switch is done.
        /// </summary>
        public override async void Refresh(DashboardContentParameters parameter)
        {
            // Only a parameter carrying this tile's view key triggers a reload, but base.Refresh
            // runs in every case. _refreshing stays true across both awaits, so the checkbox
            // changes from SetDueOverdueSelection do not start their own Populate, and Populate
            // runs once on the freshly fetched data.
            if (parameter != null && !string.IsNullOrWhiteSpace(parameter.ViewKey) && parameter.ViewKey.Equals("CertificatesMaxView"))
            {
                _navParameter = parameter;
                _refreshing = true;
                SetDueOverdueSelection(parameter);
                await GetData();
                await Populate();
                _refreshing = false;
            }
            base.Refresh(parameter);
        }

        /// <summary>
        /// Cleanup view models
        /// </summary>
        public override void Cleanup()
        {
            // Detaches the handler added in the constructor before the command, parameter and
            // collections are released.
            PropertyChanged -= CertificatesMaxViewModel_PropertyChanged;
            _navigateReportCommand = null;
            _navParameter = null;
            if (ChartData != null)
            {
                ChartData.Clear();
                ChartData = null;
            }
            if (Details != null)
            {
                Details.Clear();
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
