/*
 * Overview tile that drives refreshes of the whole dashboard. Its parameterless Refresh records
 * the selected vessel id and replaces Parameters with one that has no indexes or view key. After a
 * 250 ms wait it publishes that as RefreshDashboardContentEvent to every tile.
 * RefreshContentRequestEvent payloads get the vessel id too and, when their view key matches
 * Parameters, its tab, filter and property before they are republished. An hourly DispatcherTimer
 * reruns the refresh when the last one is over four minutes old, and the commands open other
 * modules through VMService.
 */
using System;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.ViewModel;
using Microsoft.Practices.Prism.PubSubEvents;
using EvraTo.Framework.Dashboard.TechnicalDirector.Shared.Events;
using CommonServiceLocator;
using EvraTo.Framework.Dashboard.TechnicalDirector.Shared.ViewModels;
using EvraTo.Framework.Dashboard.TechnicalDirector.Model;
using EvraTo.Framework.Common;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Module;
using System.Windows.Threading;
using Sdcontracts;

namespace EvraTo.Framework.Dashboard.TechnicalDirector.ViewModel.Overview
{
    class OverviewViewModel : TileViewModel
    {
        private DispatcherTimer _refreshTimer;
        private readonly IEventAggregator _eventAggregator;
        private string _selectedVesselId;
        private DateTime _refreshed;
        private DashboardContentParameters _parameters;
        private RelayCommand<object> _navigateProcurementNormalCommand;
        private RelayCommand<object> _navigateProcuremenUrgentCommand;
        private RelayCommand _navigateToProcurementModuleCommand;
        private RelayCommand _navigateToHazOccModuleCommand;
        private RelayCommand _navigateToJSAModuleCommand;
        private RelayCommand _navigateToCrewModuleCommand;
        private RelayCommand _navigateToInspectionsModuleCommand;

        public OverviewViewModel(IEventAggregator eventAggregator) : base(eventAggregator, "OverviewView")
        {
            _eventAggregator = eventAggregator;
            _eventAggregator.GetEvent<RefreshContentRequestEvent>().Subscribe((o) => { RefreshDashboard(o); });
            InitialiseTimer();
        }

        #region Properties

        /// <summary>
        /// Hides TileViewModel's public Refreshed field. The two hold separate values: the base's
        /// four-minute check reads the field, while the timer tick here reads this property.
        /// </summary>
        public DateTime Refreshed 
        { 
            get
            {
                return _refreshed;
            }
            set
            {
                Set(() => Refreshed, ref _refreshed, value);
            }
        }
        public DashboardContentParameters Parameters
        {
            get { return _parameters; }
            set { Set(() => Parameters, ref _parameters, value); }
        }
        /// <summary>
        /// Each command is created on first read and the same instance is returned afterwards.
        /// </summary>
        public RelayCommand NavigateToProcurementModuleCommand
        {
            get
            {
                return _navigateToProcurementModuleCommand
                    ?? (_navigateToProcurementModuleCommand = new RelayCommand(NavigateToProcurementModule));
            }
        }
        public RelayCommand NavigateToHazOccModuleCommand
        {
            get
            {
                return _navigateToHazOccModuleCommand
                    ?? (_navigateToHazOccModuleCommand = new RelayCommand(NavigateToHazOccModule));
            }
        }
        public RelayCommand NavigateToJSAModuleCommand
        {
            get
            {
                return _navigateToJSAModuleCommand
                    ?? (_navigateToJSAModuleCommand = new RelayCommand(NavigateToJSAModule));
            }
        }
        public RelayCommand NavigateToCrewModuleCommand
        {
            get
            {
                return _navigateToCrewModuleCommand
                    ?? (_navigateToCrewModuleCommand = new RelayCommand(NavigateToCrewModule));
            }
        }
        public RelayCommand NavigateToInspectionsModuleCommand
        {
            get
            {
                return _navigateToInspectionsModuleCommand
                    ?? (_navigateToInspectionsModuleCommand = new RelayCommand(NavigateToInspectionsModule, CanNavigateToInspectionsModule));
            }
        }

        #endregion

        private async Task LoadData()
        {
            // Returns without clearing the busy state while no vessel is selected.
            if (VesselList.SelectedVesselOption == null) return;
            ClearIsBusy();
        }

        private async Task NavigateDashboard(string key)
        {
            _eventAggregator.GetEvent<NavigateToDashboardContentEvent>().Publish(key);
        }

        private void NavigateToProcurementModule()
        {
            VMService.ModuleNavigationService.Purchasing.PurchasingProcurementOverviewView();
        }

        private void NavigateToHazOccModule()
        {
            VMService.ModuleNavigationService.HazOcs.NavigateLandingPage();
        }

        private void NavigateToJSAModule()
        {
            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateLandingPage();
        }

        private void NavigateToCrewModule()
        {
            VMService.ModuleNavigationService.Crew.CrewListStartView();
        }

        private void NavigateToInspectionsModule()
        {
            VMService.ModuleNavigationService.Inspection.NavigateInspectionDashboard();
        }

        public bool CanNavigateToInspectionsModule()
        {
            return true;
        }

        private void RefreshDashboard(int? tab, int? filter, string viewKey = null, string property = null)
        {
            // Replaces Parameters with a new object instead of editing the old one. A
            // RefreshDashboard(param) call still in its delay therefore copies from whichever
            // object is current when the delay ends.
            Parameters = new DashboardContentParameters();
            Parameters.VesselId = _selectedVesselId;
            Parameters.TabIndex = tab;
            Parameters.FilterIndex = filter;
            Parameters.ViewKey = viewKey;
            Parameters.AdditionalProperty = property;
        }

        /// <summary>
        /// Mutates the received object in place, so the sender's instance takes the overview's
        /// vessel id. For example, a request whose ViewKey differs from Parameters.ViewKey keeps
        /// its own tab, filter and property and only gains the vessel id. While Parameters is still
        /// null, param is published unchanged.
        /// </summary>
        private async Task RefreshDashboard(DashboardContentParameters param)
        {
            await DelayAsync();
            if (Parameters != null)
            {
                param.VesselId = _selectedVesselId;
                if (param.ViewKey == Parameters.ViewKey)
                {
                    param.TabIndex = Parameters.TabIndex;
                    param.FilterIndex = Parameters.FilterIndex;
                    param.AdditionalProperty = Parameters.AdditionalProperty;
                }
            }

            _eventAggregator.GetEvent<RefreshDashboardContentEvent>().Publish(param);
        }

        private async Task DelayAsync()
        {
            await Task.Delay(250);
        }

        /// <summary>
        /// The timer ticks once an hour, and each tick reruns RefreshData unless a refresh finished
        /// within the last four minutes.
        /// </summary>
        private async void DispatcherTimer_Tick(object sender, EventArgs e)
        {
            if (Refreshed < DateTime.Now.AddMinutes(-4)) RefreshData();
        }

        private void InitialiseTimer()
        {
            if (_refreshTimer == null)
            {
                _refreshTimer = new DispatcherTimer();
                _refreshTimer.Tick += DispatcherTimer_Tick;
                _refreshTimer.Interval = new TimeSpan(1, 0, 0);
                _refreshTimer.Start();
            }
        }

        private async Task RefreshData()
        {
            // LoadData is started without being awaited. RefreshDashboard(null, null) then sets
            // Parameters to a new object with the current vessel id and nothing else.
            // RefreshDashboard(Parameters) gets that same object, so unless Parameters is replaced
            // during the delay, the view keys match and the copy writes its own values back.
            // Refreshed is stamped only after the publish.
            LoadData();
            RefreshDashboard(null, null);
            await RefreshDashboard(Parameters);
            Refreshed = DateTime.Now;
        }

        public async override void Refresh()
        {
            // Both RefreshDashboard overloads read the id stored here, which is AllVesselsId when
            // the all-vessels entry is selected.
            _selectedVesselId = VesselList.SelectedVesselOption.VesselId;
            RefreshData();
            // Clears TileViewModel's _refresh flag. RefreshData is not awaited, so this runs
            // before the delayed publish.
            base.Refresh();
        }

        public override void Cleanup()
        {
            if (_refreshTimer != null)
            {
                // Stops the timer and detaches its handler so no tick runs a refresh after
                // cleanup.
                _refreshTimer.Stop();
                _refreshTimer.Tick -= DispatcherTimer_Tick;
                _refreshTimer = null;
            }

            base.Cleanup();
        }
    }
}
