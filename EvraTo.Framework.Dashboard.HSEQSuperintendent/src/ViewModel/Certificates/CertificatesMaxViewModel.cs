/*
 * View model for a maximised certificates tile that shows a filtered certificate list and an
 * overdue/due chart. Refresh stores the navigation parameter and sets the overdue/due check flags
 * from its tab index while _refreshing is set. It then awaits GetData, which fetches certificates
 * from the dashboard service only on first use or when the fleet filter changes, and awaits
 * Populate, which filters the cached list into Details and builds ChartData from it. When the user
 * toggles a check flag outside a refresh, the PropertyChanged handler clears the tab and filter
 * indexes and repopulates from the cached list without fetching. A Messenger message with a token
 * switches graph visibility, and Cleanup undoes the subscriptions made in the constructor.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.PubSubEvents;
using Sdcontracts.Custom;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Model;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Shared.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ModuleNavigation.Certificates;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Certificates
{
    public class CertificatesMaxViewModel : TileViewModel
    {
        /// <summary>
        /// Full list last returned by the service. GetReports filters it, and only GetData replaces
        /// it.
        /// </summary>
        private List<CertificateLite> _certificateDetails;
        private DashboardContentParameters _navParameter;
        private string _selectedFleetId;
        /// <summary>
        /// Set for the length of Refresh so that the flag changes made by SetDueOverdueSelection do
        /// not trigger CheckChanged's own repopulate before the fresh data arrives.
        /// </summary>
        private bool _refreshing;
        private List<CertificatesCategory> _chartData;
        private SpecialisedObservableCollection<CertificateLite> _details;
        private CertificateLite _selectedItem;
        private int _chartInterval;
        private bool _isOverdueChecked;
        private bool _isDueChecked;
        private bool _isGraphVisible;

        private RelayCommand _navigateReportCommand;

        /// <summary>
        /// Stays false until the first fetch. This forces a fetch even when the fleet id has not
        /// changed, for example when both values are null.
        /// </summary>
        public bool _isInitialised { get; set; }

        public List<CertificatesCategory> ChartData
        {
            get => _chartData;
            set => Set(() => ChartData, ref _chartData, value);
        }
        public SpecialisedObservableCollection<CertificateLite> Details
        {
            get => _details;
            set => Set(() => Details, ref _details, value);
        }
        public CertificateLite SelectedItem
        {
            get => _selectedItem;
            set => Set(() => SelectedItem, ref _selectedItem, value);
        }
        public int ChartInterval
        {
            get => _chartInterval;
            set => Set(() => ChartInterval, ref _chartInterval, value);
        }
        public bool IsOverdueChecked
        {
            get => _isOverdueChecked;
            set => Set(() => IsOverdueChecked, ref _isOverdueChecked, value);
        }
        public bool IsDueChecked
        {
            get => _isDueChecked;
            set => Set(() => IsDueChecked, ref _isDueChecked, value);
        }
        public bool IsGraphVisible
        {
            get => _isGraphVisible;
            set => Set(() => IsGraphVisible, ref _isGraphVisible, value);
        }
        public RelayCommand NavigateReportCommand { get => _navigateReportCommand ?? (_navigateReportCommand = new RelayCommand(NavigateReport)); }

        /// <summary>
        /// The flag-change handler is attached only outside design mode. The Messenger registration
        /// uses the same token that Cleanup unregisters.
        /// </summary>
        public CertificatesMaxViewModel(IEventAggregator eventAggregator) : base(eventAggregator, "MarineCertificatesMaxView", false)
        {
            if (!IsInDesignMode)
            {
                PropertyChanged += CertificatesMaxViewModel_PropertyChanged;
            }
            IsGraphVisible = false;
            Messenger.Default.Register<bool>(this, "SetVisibilityForCertificatesGraph", SetVisibilityForCertificatesGraph);
        }

        private void CertificatesMaxViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "IsOverdueChecked":
                    CheckChanged();
                    break;
                case "IsDueChecked":
                    CheckChanged();
                    break;
            }
        }
        private void SetVisibilityForCertificatesGraph(bool isGraphVisible)
        {
            IsGraphVisible = isGraphVisible;
        }
        /// <summary>
        /// Populate contains no await, so it runs to completion before this returns even though it
        /// is not awaited.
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
        /// GetReports must run before PopulateChart because the chart counts are taken from
        /// Details. Any exception is swallowed, and the busy indicator is always removed.
        /// </summary>
        private async Task Populate()
        {
            AddIsBusy();

            try { GetReports(); PopulateChart(); }
            catch (Exception) { }
            finally
            {
                RemoveIsBusy();
            }
        }
        private void GetReports()
        {
            // Null or empty data gives an empty Details collection, which in turn makes
            // PopulateChart produce no categories.
            if (_certificateDetails != null && _certificateDetails.Any())
            {
                List<CertificateLite> sort = new List<CertificateLite>();
                DateTime today = DateTime.Today;

                DateTime todaysDate = System.DateTime.Now.Date;
                // dueDate is today plus the number of days in the current month. On the 10th of a
                // 30-day month, for example, it falls 30 days later.
                int daysInThisMonth = DateTime.DaysInMonth(today.Year, today.Month);
                DateTime dueDate = today.AddDays(daysInThisMonth);

                // Overdue only shows certificates whose ExpiresEnd is before today. Due only shows
                // those whose Due or ExpiresEnd falls after today and on or before today plus 30
                // days. Neither or both shows the overdue ones followed by those expiring before
                // dueDate.
                if (IsOverdueChecked && !IsDueChecked)
                {
                    sort.AddRange(_certificateDetails.Where(x => x.ExpiresEnd < today).OrderBy(x => x.Expiry));
                }
                else if (!IsOverdueChecked && IsDueChecked)
                {
                    sort.AddRange(_certificateDetails.Where(x => (x.Due > todaysDate && x.Due <= todaysDate.AddDays(30.0)) || (x.ExpiresEnd  > todaysDate && x.ExpiresEnd <= todaysDate.AddDays(30.0))).OrderBy(x => x.Expiry));
                }
                else if ((!IsOverdueChecked && !IsDueChecked) || (IsOverdueChecked && IsDueChecked))
                {
                    sort.AddRange(_certificateDetails.Where(x => x.ExpiresEnd < today).OrderBy(x => x.Expiry));
                    // Within this branch, a certificate whose ExpiresEnd is exactly today matches
                    // neither query and is left out.
                    sort.AddRange(_certificateDetails.Where(x => x.ExpiresEnd > today && x.ExpiresEnd < dueDate).OrderBy(x => x.Expiry));
                }
                else
                {
                    sort = _certificateDetails;
                }
                Details = new SpecialisedObservableCollection<CertificateLite>(sort);
            }
            else
            {
                Details = new SpecialisedObservableCollection<CertificateLite>();
            }
        }
       
        /// <summary>
        /// Counts come from the already filtered Details, so they reflect the current check flag
        /// selection. In due-only mode, for example, the overdue count covers only due items that
        /// are also past ExpiresEnd.
        /// </summary>
        private void PopulateChart()
        {
            List<CertificatesCategory> categories = new List<CertificatesCategory>();
            DateTime today = DateTime.Today;
            DateTime dueDate = DateTime.Today;
            DateTime dueToMonthEnd = today.AddDays(31);
            DateTime todaysDate = System.DateTime.Now.Date;

            if (Details != null && Details.Any())
            {
                var overdueCount = Details.Where(x => x.ExpiresEnd < System.DateTime.Today).Count();
                var dueCount = Details.Where(x => x.Due > todaysDate && x.Due <= todaysDate.AddDays(30.0) || x.ExpiresEnd > todaysDate && x.ExpiresEnd <= todaysDate.AddDays(30.0)).Count();

                // Each category sets only its own count field.
                categories.Add(new CertificatesCategory { Label = "Overdue", Overdue = overdueCount });
                categories.Add(new CertificatesCategory { Label = "Due", Due = dueCount });
            }
            ChartData = categories;
        }
        /// <summary>
        /// Does nothing without a selection. Otherwise it navigates to the vessel certificate
        /// search, filtered by the selected row's VesId.
        /// </summary>
        private void NavigateReport()
        {
            if (SelectedItem != null)
            {
                var p = new CertificatesStartParameter();
                p.Filter.UserMenuItem = new DataServices.Shared.Contracts.Common.UserMenuItem() { Identifier = SelectedItem.VesId, UserMenuItemType = DataServices.Shared.Enumerations.Common.UserMenuItemType.VesselCertificatesCurrentSearch };
                VMService.ModuleNavigationService.Certificates.NavigateVesselCertificates(p);

            }
        }
        /// <summary>
        /// Fetches only when a parameter is stored and either the fleet id differs from the last
        /// one or nothing has been fetched yet. The fleet id and _isInitialised are recorded before
        /// the call, so a failed fetch, whose exception is swallowed, is not retried for the same
        /// fleet and leaves the previous list in place.
        /// </summary>
        private async Task GetData()
        {
            bool isEnteringMgmt = false;
            bool isLeftMgmt = false;
            bool isLeavingMgmt = false;
            int typeId = 0;
            if (_navParameter != null && (_selectedFleetId != _navParameter.SelectedFilterId || !_isInitialised))
            {
                _selectedFleetId = _navParameter.SelectedFilterId;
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
                catch (Exception) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }
        /// <summary>
        /// A TabIndex of 0 selects overdue only, 1 selects due only, and any other value clears
        /// both flags. A null TabIndex leaves the flags unchanged.
        /// </summary>
        private void SetDueOverdueSelection(DashboardContentParameters parameter)
        {
            if (parameter != null)
            {
                IsOverdueChecked = parameter.TabIndex.HasValue ? parameter.TabIndex == 0 : IsOverdueChecked;
                IsDueChecked = parameter.TabIndex.HasValue ? parameter.TabIndex == 1 : IsDueChecked;
            }
        }

        /// <summary>
        /// A null parameter skips loading and only calls the base Refresh. Otherwise the base
        /// Refresh runs after both awaited steps have finished.
        /// </summary>
        public override async void Refresh(DashboardContentParameters parameter)
        {
            if (parameter != null)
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
        /// Clears the collections before releasing them, and removes the same handler and Messenger
        /// registration that the constructor added.
        /// </summary>
        public override void Cleanup()
        {
            PropertyChanged -= CertificatesMaxViewModel_PropertyChanged;
            _navigateReportCommand = null;
            _navParameter = null;
            Messenger.Default.Unregister<bool>(this, "SetVisibilityForCertificatesGraph", SetVisibilityForCertificatesGraph);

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
