/*
 * Drives a WPF screen that lists fleet voyages with forecast wind alerts and shows them on an
 * embedded Chromium fleet-tracker map. Load fetches alerts and the user's fleet, rolls them up per
 * voyage, keeps the strongest alert per forecast time, and sets the Beaufort force 8–12 counts.
 * LoatalteFenReporting turns these into voyage rows held in both a full list and the shown
 * VoyageList. ApplyWeatherAlertsFilter narrows the shown list from the full list by the checked
 * forces and the DaysInFuture horizon. Changes to the shown or selected voyages, to the
 * globe/index view, or opening route analysis rebuild FleetTrackerURL, and a changed URL is loaded
 * into the browser while the busy state is raised and lowered.
 */
using CefSharp.Wpf;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Chromium;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.Module.ViewModel.VesselRouting
{
    internal class VesselWeatherAlertsViewModel : BaseNavigationViewModel, IVesselWeatherRoutingViewModel
    {
        #region Private Properties
        /// <summary>
        /// Fleet tracker root read from app settings in Load, with one trailing slash removed so
        /// that paths such as /Home/Index can be appended to it.
        /// </summary>
        private string _baseFleetTrackerUrl;
        /// <summary>
        /// Every voyage row built by LoatalteFenReporting; ApplyWeatherAlertsFilter always filters
        /// from this list, so it must be filled before the filter runs, while VoyageList holds only
        /// the rows passing the current filter.
        /// </summary>
        private List<VoyageLandingPageDetailsViewModel> _fullVoyageList;
        /// <summary>
        /// IMO numbers of voyages the user has selected; while it has any entry, the map URL lists
        /// only these vessels instead of every shown voyage.
        /// </summary>
        private List<string> _selectetalteFens;
        /// <summary>
        /// Map page segment placed after /Home/ in the URL: Index by default, Globe while
        /// IsDimensionsChecked is set.
        /// </summary>
        private string _twoThreeDView;


        /// <summary>
        /// Browser created at construction on about:blank, used by InitialiseWebBrowser when no
        /// browser has been assigned to WebBrowser.
        /// </summary>
        private ChromiumWebBrowser _warmupBrowser;
        private SpecialisedObservableCollection<VoyageLandingPageDetailsViewModel> _voyageList;
        private VoyageLandingPageDetailsViewModel _selectetalteFen;
        private bool _isCollapseVisible;
        private string _isCollapsed;
        private bool _isDimensionsChecked;
        private IWpfWebBrowser _webBrowser;
        private string _fleetTrackerURL;
        /// <summary>
        /// Forecast horizon in days for the alert filter; the constructor sets it to 10.
        /// </summary>
        private int _daysInFuture;

        /// <summary>
        /// Each force level from 8 to 12 has a label carrying a vessel count, an enabled flag set
        /// when any alert has that force, and a checked flag read by ApplyWeatherAlertsFilter.
        /// </summary>
        private string _f8Count;
        private bool _isF8Enabled;
        private bool _isF8Checked;

        private string _f9Count;
        private bool _isF9Enabled;
        private bool _isF9Checked;

        private string _f10Count;
        private bool _isF10Enabled;
        private bool _isF10Checked;

        private string _f11Count;
        private bool _isF11Enabled;
        private bool _isF11Checked;

        private string _f12Count;
        private bool _isF12Enabled;
        private bool _isF12Checked;
        #endregion

        #region Public Properties

        public SpecialisedObservableCollection<VoyageLandingPageDetailsViewModel> VoyageList
        {
            get => _voyageList;
            set => Set(() => VoyageList, ref _voyageList, value);
        }

        public VoyageLandingPageDetailsViewModel SelectetalteFen
        {
            get => _selectetalteFen;
            set => Set(() => SelectetalteFen, ref _selectetalteFen, value);
        }

        public bool IsCollapseVisible
        {
            get { return _isCollapseVisible; }
            set { Set(() => IsCollapseVisible, ref _isCollapseVisible, value); }
        }

        public string IsCollapsed
        {
            get { return _isCollapsed; }
            set { Set(() => IsCollapsed, ref _isCollapsed, value); }
        }

        public bool IsDimensionsChecked
        {
            get { return _isDimensionsChecked; }
            set
            {
                Set(() => IsDimensionsChecked, ref _isDimensionsChecked, value);
                // The setter always rebuilds the map URL, even when the value is unchanged;
                // FleetTrackerURL itself reloads the page only if the resulting text differs.
                _twoThreeDView = value ? "Globe" : "Index";
                VoyageListItemsChanged();
            }
        }

        public IWpfWebBrowser WebBrowser
        {
            get { return _webBrowser; }
            set
            {
                // Load events are hooked on the incoming browser before it is stored, so its first
                // page load already drives the busy state.
                OnWebBrowserChanging(ref value);
                Set(() => WebBrowser, ref _webBrowser, value);
            }
        }

        public string FleetTrackerURL
        {
            get { return _fleetTrackerURL; }
            set
            {
                // Set returns true only when the text differs, so assigning the same URL again
                // does not reload the page.
                if (Set(() => FleetTrackerURL, ref _fleetTrackerURL, value))
                {
                    LoadFleetTrackerUrl();
                }
            }
        }

        public int DaysInFuture
        {
            get => _daysInFuture;
            set => Set(() => DaysInFuture, ref _daysInFuture, value);
        }

        public string F8Count
        {
            get => _f8Count;
            set => Set(() => F8Count, ref _f8Count, value);
        }

        public bool IsF8Enabled
        {
            get => _isF8Enabled;
            set => Set(() => IsF8Enabled, ref _isF8Enabled, value);
        }

        public bool IsF8Checked
        {
            get => _isF8Checked;
            set => Set(() => IsF8Checked, ref _isF8Checked, value);
        }

        public string F9Count
        {
            get => _f9Count;
            set => Set(() => F9Count, ref _f9Count, value);
        }

        public bool IsF9Enabled
        {
            get => _isF9Enabled;
            set => Set(() => IsF9Enabled, ref _isF9Enabled, value);
        }

        public bool IsF9Checked
        {
            get => _isF9Checked;
            set => Set(() => IsF9Checked, ref _isF9Checked, value);
        }

        public string F10Count
        {
            get => _f10Count;
            set => Set(() => F10Count, ref _f10Count, value);
        }

        public bool IsF10Enabled
        {
            get => _isF10Enabled;
            set => Set(() => IsF10Enabled, ref _isF10Enabled, value);
        }

        public bool IsF10Checked
        {
            get => _isF10Checked;
            set => Set(() => IsF10Checked, ref _isF10Checked, value);
        }

        public string F11Count
        {
            get => _f11Count;
            set => Set(() => F11Count, ref _f11Count, value);
        }

        public bool IsF11Enabled
        {
            get => _isF11Enabled;
            set => Set(() => IsF11Enabled, ref _isF11Enabled, value);
        }

        public bool IsF11Checked
        {
            get => _isF11Checked;
            set => Set(() => IsF11Checked, ref _isF11Checked, value);
        }

        public string F12Count
        {
            get => _f12Count;
            set => Set(() => F12Count, ref _f12Count, value);
        }

        public bool IsF12Enabled
        {
            get => _isF12Enabled;
            set => Set(() => IsF12Enabled, ref _isF12Enabled, value);
        }

        public bool IsF12Checked
        {
            get => _isF12Checked;
            set => Set(() => IsF12Checked, ref _isF12Checked, value);
        }

        /// <summary>
        /// Each command is created on first read and cached in its backing field, so bindings
        /// always get the same instance.
        /// </summary>
        public RelayCommand CollapseSideCommand
        {
            get { return _collapseSideCommand ?? (_collapseSideCommand = new RelayCommand(CollapseSide)); }
        }

        public RelayCommand<VoyageLandingPageDetailsViewModel> NavigateVoyageReportingCommand
        {
            get { return _navigateVoyageReportingCommand ?? (_navigateVoyageReportingCommand = new RelayCommand<VoyageLandingPageDetailsViewModel>(NavigateVoyageReporting)); }
        }

        public RelayCommand<VoyageLandingPageDetailsViewModel> NavigateVoyageReportingWithAutoOpenCommand
        {
            get { return _navigateVoyageReportingWithAutoOpenCommand ?? (_navigateVoyageReportingWithAutoOpenCommand = new RelayCommand<VoyageLandingPageDetailsViewModel>(NavigateVoyageReportingWithAutoOpen)); }
        }

        public RelayCommand<VoyageLandingPageDetailsViewModel> VoyageSelectedCommand
        {
            get { return _voyageSelectedCommand ?? (_voyageSelectedCommand = new RelayCommand<VoyageLandingPageDetailsViewModel>(VoyageSelected)); }
        }

        public RelayCommand<VoyageLandingPageDetailsViewModel> VoyageDeselectedCommand
        {
            get { return _voyageDeselectedCommand ?? (_voyageDeselectedCommand = new RelayCommand<VoyageLandingPageDetailsViewModel>(VoyageDeselected)); }
        }

        public RelayCommand<VoyageLandingPageDetailsViewModel> VoyageRefreshRequest
        {
            get { return _voyageRefreshRequest ?? (_voyageRefreshRequest = new RelayCommand<VoyageLandingPageDetailsViewModel>(VoyageRefresh)); }
        }

        public RelayCommand<VoyageLandingPageDetailsViewModel> VoyageAnalysisSelectedCommand
        {
            get { return _voyageAnalysisSelectedCommand ?? (_voyageAnalysisSelectedCommand = new RelayCommand<VoyageLandingPageDetailsViewModel>(VoyageAnalysisSelected)); }
        }

        public RelayCommand VoyageAnalysisDeselectedCommand
        {
            // Deselecting analysis rebuilds the normal map URL from the selected or shown voyages,
            // replacing the route planner page opened by VoyageAnalysisSelected.
            get { return _voyageAnalysisDeselectedCommand ?? (_voyageAnalysisDeselectedCommand = new RelayCommand(VoyageListItemsChanged)); }
        }

        public RelayCommand WeatherAlertsFilterCommand
        {
            get
            {
                // Runs the filter with the current force checks and horizon.
                return _weatherAlertsFilterCommand ?? (_weatherAlertsFilterCommand = new RelayCommand(ApplyWeatherAlertsFilter));
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Sets the start state before any load: side panel visible, a 10 day horizon and the Index
        /// map view; IsCollapsed stays null until the first toggle.
        /// </summary>
        public VesselWeatherAlertsViewModel() : base("Vessel Alerts", "Vessel Alerts", new ResourceIcon("VesselGeometry"))
        {
            _warmupBrowser = new ChromiumWebBrowser("about:blank");
            _selectetalteFens = new List<string>();
            IsCollapseVisible = true;
            DaysInFuture = 10;
            _twoThreeDView = "Index";
        }

        /// <summary>
        /// Handles a property change event by name: a new DaysInFuture reapplies the alert filter,
        /// and other names are ignored.
        /// </summary>
        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "DaysInFuture":
                    ApplyWeatherAlertsFilter();
                    break;
            }
        }

        /// <summary>
        /// Rebuilds VoyageList from _fullVoyageList, keeping a voyage when at least one of its
        /// alerts both has a checked force and falls on or before the cutoff. With no force checked
        /// every force matches, so only the date limits the list.
        /// </summary>
        private void ApplyWeatherAlertsFilter()
        {
            List<int> forceFilter = new List<int>();
            if (IsF8Checked)
            {
                forceFilter.Add(8);
            }
            if (IsF9Checked)
            {
                forceFilter.Add(9);
            }
            if (IsF10Checked)
            {
                forceFilter.Add(10);
            }
            if (IsF11Checked)
            {
                forceFilter.Add(11);
            }
            if (IsF12Checked)
            {
                forceFilter.Add(12);
            }

            // The cutoff is midnight of today plus DaysInFuture plus one day; with 10 days it
            // lands 11 days ahead, so alerts through the whole tenth day after today pass, as does
            // one exactly at that midnight.
            DateTime forecastDateCutOff = DateTime.Today.AddDays(DaysInFuture+1);

            List<VoyageLandingPageDetailsViewModel> voyageData = new List<VoyageLandingPageDetailsViewModel>();
            foreach (VoyageLandingPageDetailsViewModel item in _fullVoyageList)
            {
                // Example: with Force 9 and 10 checked, a voyage whose only alerts are Force 8 is
                // dropped, while one with a Force 10 alert inside the cutoff is kept.
                if (item.RouteForecastAlerts.Any(x =>
                        ((!forceFilter.Any() || forceFilter.Contains(x.SpeedBeaufort)) 
                         && x.WeatherDate <= forecastDateCutOff)
                        ))
                {
                    voyageData.Add(item);
                }
            }

            // The map URL is rebuilt only when the shown voyages change.
            List<string> currentVoyages = VoyageList.Select(s => s.VesselImoNumber).ToList();
            // The collection instance is kept and only its items are replaced, so anything bound
            // to VoyageList sees the change without a property swap.
            VoyageList.Clear();
            VoyageList.AddRange(voyageData);
            // The check compares IMO numbers in order, so the same vessels in the same order leave
            // the current page loaded, while a reordering alone triggers a reload.
            if (!VoyageList.Select(s => s.VesselImoNumber).SequenceEqual(currentVoyages))
            {
                VoyageListItemsChanged();
            }
        }

        /// <summary>
        /// Labels count distinct IMO numbers per force over all fetched fleet alerts, not the
        /// filtered list; for example Force 9 alerts for IMOs A, A and B give "Force 9 (2)". A
        /// force with no alert gets "(0)" and its filter option is disabled.
        /// </summary>
        private void SetWindForceCounts(List<RouteForecastAlert> routeForecastAlerts)
        {
            F8Count = "Force 8 (" + routeForecastAlerts.Where(x => x.WeatherWarning.SpeedBeaufort == 8).Select(s => s.Imo).Distinct().Count() + ")";
            F9Count = "Force 9 (" + routeForecastAlerts.Where(x => x.WeatherWarning.SpeedBeaufort == 9).Select(s => s.Imo).Distinct().Count() + ")";
            F10Count = "Force 10 (" + routeForecastAlerts.Where(x => x.WeatherWarning.SpeedBeaufort == 10).Select(s => s.Imo).Distinct().Count() + ")";
            F11Count = "Force 11 (" + routeForecastAlerts.Where(x => x.WeatherWarning.SpeedBeaufort == 11).Select(s => s.Imo).Distinct().Count() + ")";
            F12Count = "Force 12 (" + routeForecastAlerts.Where(x => x.WeatherWarning.SpeedBeaufort == 12).Select(s => s.Imo).Distinct().Count() + ")";

            IsF8Enabled = routeForecastAlerts.Any(x => x.WeatherWarning.SpeedBeaufort == 8);
            IsF9Enabled = routeForecastAlerts.Any(x => x.WeatherWarning.SpeedBeaufort == 9);
            IsF10Enabled = routeForecastAlerts.Any(x => x.WeatherWarning.SpeedBeaufort == 10);
            IsF11Enabled = routeForecastAlerts.Any(x => x.WeatherWarning.SpeedBeaufort == 11);
            IsF12Enabled = routeForecastAlerts.Any(x => x.WeatherWarning.SpeedBeaufort == 12);
        }

        private void VoyageListItemsChanged()
        {
            // Example: selected IMOs 111 and 222 give imoList=111&imoList=222; with none selected
            // every voyage in VoyageList is listed, and an empty VoyageList gives an empty query.
            string imoList = _selectetalteFens.Any() ? string.Join("&", _selectetalteFens.Select(s => $"imoList={s}")) : string.Join("&", VoyageList.Select(s => $"imoList={s.VesselImoNumber}"));
            // Assigning through the property loads the page only when the URL text changes.
            FleetTrackerURL = $"{_baseFleetTrackerUrl}/Home/{_twoThreeDView}?{imoList}";
        }

        /// <summary>
        /// AddIsBusy and RemoveIsBusy are paired through finally, so the busy count drops even when
        /// a service call throws.
        /// </summary>
        private async Task Load()
        {
            AddIsBusy();
            try
            {
                _baseFleetTrackerUrl = ConfigurationManager.AppSettings["FleetTrackerURL"];
                // Only one trailing slash is removed; a value ending in two keeps one.
                if (_baseFleetTrackerUrl.EndsWith("/"))
                {
                    _baseFleetTrackerUrl = _baseFleetTrackerUrl.Substring(0, _baseFleetTrackerUrl.Length - 1);
                }

                List<RouteForecastAlert> forecastAlerts = await VMService.DataService.RoutingForVesselService.GetAlertData();
                List<VesselDetails> vessels = await VMService.DataService.VesselServiceCoreAPI.GetUserFleetVessels();
                List<string> vesselIds = vessels.Select(s => s.VesselId).ToList();
                // Alerts are kept only for vessels in the user's fleet, matched on vessel ID.
                forecastAlerts = forecastAlerts.Where(x => vesselIds.Contains(x.VesselDetailsObj.VesselId)).ToList();
                // Alerts are grouped per voyage on vessel, ports, coordinates and journey dates,
                // so one vessel with two journeys yields two rows. DistanceTravelled is the
                // elapsed share of the journey in percent, truncated: a journey started 5 days ago
                // out of 20 gives 25. Rows are ordered by vessel name, then by end port.
                List<RolledUpForecastAlert> rolledUpForecastAlerts = forecastAlerts
                    .GroupBy(g => new
                    {
                        g.VesselName,
                        g.Imo,
                        g.StartPortName,
                        g.StartPortCountry,
                        g.JourneyStartDate,
                        g.StartPortCoordinate,
                        g.EndPortName,
                        g.EndPortCountry,
                        g.JourneyCompletedDate,
                        g.EndPortCoordinate,
                        g.VesselDetails
                    })
                    .Select(s => new RolledUpForecastAlert
                    {
                        VesselName = s.Key.VesselName,
                        Imo = s.Key.Imo,
                        DistanceTravelled = (int)(((DateTime.Now - s.Key.JourneyStartDate).TotalSeconds /
                                                   (s.Key.JourneyCompletedDate - s.Key.JourneyStartDate).TotalSeconds) * 100),
                        StartPortName = s.Key.StartPortName,
                        StartPortCountry = s.Key.StartPortCountry,
                        JourneyStartDate = s.Key.JourneyStartDate,
                        StartCoordinate = s.Key.StartPortCoordinate,
                        EndPortName = s.Key.EndPortName,
                        EndPortCountry = s.Key.EndPortCountry,
                        JourneyCompletedDate = s.Key.JourneyCompletedDate,
                        EndCoordinate = s.Key.EndPortCoordinate,
                        WindWarning = GetDTGroupedAlert(s),
                        RouteForecastAlerts = GroupByDateTime(s, s.Key.JourneyStartDate,
                            s.Key.JourneyCompletedDate),
                        VesselDetails = s.Key.VesselDetails
                    }).OrderBy(o => o.VesselName).ThenBy(o => o.EndPortName).ToList();
                // The first map URL lists every rolled-up voyage and is set before the voyage rows
                // are fetched.
                string imoList = string.Join("&", rolledUpForecastAlerts.Select(s => $"imoList={s.Imo}"));
                FleetTrackerURL = $"{_baseFleetTrackerUrl}/Home/{_twoThreeDView}?{imoList}";
                await LoatalteFenReporting(rolledUpForecastAlerts);
                // Counts use the fleet-filtered raw alerts, not the per-time strongest ones, so
                // any alert of a vessel at a force puts that vessel in that force's count.
                SetWindForceCounts(forecastAlerts);
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Returns the eight speed and consumption tolerances as name/value pairs; if fetching the
        /// settings is cancelled, the list comes back empty.
        /// </summary>
        private async Task<List<KeyValuePair<string, int>>> GetVesselPerformanceGlobalSettings()
        {
            List<KeyValuePair<string, int>> vesselPerformanceGlobalSettings = new List<KeyValuePair<string, int>>();
            try
            {
                GlobalSettings globalSettings = await VMService.UserSessionData.GetGlobalSettings();
                vesselPerformanceGlobalSettings.Add(new KeyValuePair<string, int>("SpeedToleranceOverCPGreen", globalSettings.SpeedToleranceOverCPGreen));
                vesselPerformanceGlobalSettings.Add(new KeyValuePair<string, int>("SpeedToleranceUnderCPGreen", globalSettings.SpeedToleranceUnderCPGreen));
                vesselPerformanceGlobalSettings.Add(new KeyValuePair<string, int>("SpeedToleranceOverCPAmber", globalSettings.SpeedToleranceOverCPAmber));
                vesselPerformanceGlobalSettings.Add(new KeyValuePair<string, int>("SpeedToleranceUnderCPAmber", globalSettings.SpeedToleranceUnderCPAmber));
                vesselPerformanceGlobalSettings.Add(new KeyValuePair<string, int>("ConsumptionToleranceOverCPGreen", globalSettings.ConsumptionToleranceOverCPGreen));
                vesselPerformanceGlobalSettings.Add(new KeyValuePair<string, int>("ConsumptionToleranceUnderCPGreen", globalSettings.ConsumptionToleranceUnderCPGreen));
                vesselPerformanceGlobalSettings.Add(new KeyValuePair<string, int>("ConsumptionToleranceOverCPAmber", globalSettings.ConsumptionToleranceOverCPAmber));
                vesselPerformanceGlobalSettings.Add(new KeyValuePair<string, int>("ConsumptionToleranceUnderCPAmber", globalSettings.ConsumptionToleranceUnderCPAmber));
            }
            catch (OperationCanceledException) { }

            return vesselPerformanceGlobalSettings;
        }

        /// <summary>
        /// Rebuilds both voyage lists from scratch with one landing page request for all vessels,
        /// then one sea passage request per voyage. The lists are replaced before the awaits, so
        /// VoyageList starts empty and grows row by row while loading.
        /// </summary>
        private async Task LoatalteFenReporting(List<RolledUpForecastAlert> rolledUpForecastAlerts)
        {
            try
            {
                // Current local time with its kind cleared, sent as CurrentDate in the landing
                // page request.
                DateTime currentDate = DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Unspecified);
                var token = GetCurrentCancellationToken();
                AddIsBusy();
                VoyageList = new SpecialisedObservableCollection<VoyageLandingPageDetailsViewModel>();
                _fullVoyageList = new List<VoyageLandingPageDetailsViewModel>();
                List<KeyValuePair<string, int>> vesselPerformanceGlobalSettings = await GetVesselPerformanceGlobalSettings();
                List<EvraTo.Framework.Common.Model.Marine.VoyageReporting.VoyageLandingPageDetails> result = null;
                try
                {
                    // Vessel IDs of all rolled-up voyages are sent as one comma-separated
                    // identifier with the fleet menu type.
                    string vesselIds = string.Join(",", rolledUpForecastAlerts.Select(s => s.VesselDetailsObj.VesselId));
                    result = await VMService.DataService.VesselServiceCoreAPI.GetVoyageLandingPageDetail(new GetVoyageLandingPageDetailRequest
                    {
                        ItemType = new UserMenuItem
                        {
                            Identifier = vesselIds,
                            UserMenuItemType = UserMenuItemType.MenuFleet
                        },
                        CurrentDate = currentDate
                    }, token);
                }
                catch (OperationCanceledException) { }
                // Voyages with blank VesselDetails get no row. Each row uses the first landing
                // page entry whose VES_ID matches; if none matches, First throws and the outer
                // catch ends the loop silently, keeping the rows already added.
                foreach (RolledUpForecastAlert rolledUpForecastAlert in rolledUpForecastAlerts.Where(x => !string.IsNullOrWhiteSpace(x.VesselDetails)))
                {
                    VoyageLandingPageDetailsViewModel voyageReporting =
                        new VoyageLandingPageDetailsViewModel(
                            result.First(x => x.VES_ID == rolledUpForecastAlert.VesselDetailsObj.VesselId),
                            NavigationContext);
                    if (voyageReporting.BadWeatherDetails != null)
                    {
                        // Bad weather entries are tagged with this voyage's POS_ID.
                        voyageReporting.BadWeatherDetails.ForEach(x => x.PosId = voyageReporting.POS_ID);
                    }

                    // Alert track positions are spaced out before the alert list is attached to
                    // the row.
                    SpaceOutAlerts(voyageReporting, rolledUpForecastAlert.RouteForecastAlerts);

                    voyageReporting.RouteForecastAlerts = rolledUpForecastAlert.RouteForecastAlerts;
                    voyageReporting.VesselPerformanceTolerances = vesselPerformanceGlobalSettings;

                    PosseapassageRequest request = new PosseapassageRequest { PosIds = new List<string> { voyageReporting.POS_ID } };
                    try
                    {
                        // A cancelled sea passage request leaves SeaPassages unset for this row,
                        // but the row is still added.
                        List<PosseapassageDetails> seaPassages =
                            await VMService.DataService.SSMarineVoyageReportingAPI.GetPosSeaPassageList(request, GetCurrentCancellationToken());
                        voyageReporting.SeaPassages = seaPassages;
                    }
                    catch (OperationCanceledException) { }

                    VoyageList.Add(voyageReporting);
                    // The row goes into both lists; _fullVoyageList is the unfiltered source for
                    // later filtering.
                    _fullVoyageList.Add(voyageReporting);
                }
            }
            catch (Exception)
            { }
            finally { RemoveIsBusy(); }
        }

        /// <summary>
        /// Sets TrackDistance on alerts that lie closer than a minimum gap after the previous
        /// alert, and may raise the entity's TotalDistance so the last alert plus one gap fits. The
        /// gap is TotalDistance divided by 53, truncated.
        /// </summary>
        private void SpaceOutAlerts(VoyageLandingPageDetailsViewModel voyageReporting, List<JourneyRoutesWeather> routeForecastAlerts)
        {
            

            // Returning early on an empty list keeps the later Last() calls from throwing.
            if (!routeForecastAlerts.Any()) return;
            // Example: a TotalDistance of 5300 gives a gap of 100.
            var weatherWarningInterval = (int)(voyageReporting.TotalDistance / 53m);
            int lastWarningDistance = 0;
            foreach (JourneyRoutesWeather routeForecastAlert in routeForecastAlerts)
            {
                // With a gap of 100, alerts at 40, 90 and 300 go as follows: 40 gets TrackDistance
                // 100 × 1852, 90 gets 140 × 1852, and 300 is far enough and keeps its
                // TrackDistance as it was.
                if (routeForecastAlert.Distance < (lastWarningDistance + weatherWarningInterval))
                {
                    routeForecastAlert.TrackDistance = (lastWarningDistance + weatherWarningInterval) * 1852;
                }

                // The next comparison starts from this alert's own Distance, not its pushed
                // position, so one pushed alert does not push later ones further.
                lastWarningDistance = routeForecastAlert.Distance;
            }

            // When TotalDistance is below the last alert's Distance plus DistanceTravelled plus
            // one gap, Entity.TotalDistance is set to that sum; for example 300 + 5000 + 100 =
            // 5400 against 5300.
            if (voyageReporting.TotalDistance < routeForecastAlerts.Last().Distance + voyageReporting.DistanceTravelled + weatherWarningInterval)
            {
                voyageReporting.Entity.TotalDistance = routeForecastAlerts.Last().Distance + voyageReporting.DistanceTravelled + weatherWarningInterval;

            }

            
        }

        /// <summary>
        /// Keeps one warning per distinct WeatherDate, the one with the highest SpeedMS. Groups
        /// come out in the order each date first appears, and ties go to the earliest warning in
        /// input order.
        /// </summary>
        private List<JourneyRoutesWeather> GroupByDateTime(IEnumerable<RouteForecastAlert> routeForecastAlerts, DateTime journeyStartDate, DateTime journeyCompletedDate)
        {
            var groupedWarnings = routeForecastAlerts.Select(s => s.WeatherWarning)
                .GroupBy(g => g.WeatherDate, (key, gs) => gs.OrderByDescending(o => o.SpeedMS).First())
                .ToList();
            return groupedWarnings;
        }

        /// <summary>
        /// Applies the same per-time reduction and writes one line per kept warning with force,
        /// direction, location, time and day with month name, separated by newlines; no alerts give
        /// an empty string.
        /// </summary>
        private string GetDTGroupedAlert(IEnumerable<RouteForecastAlert> routeForecastAlerts)
        {
            string alertGrouped = string.Empty;
            var groupedWarnings = routeForecastAlerts.Select(s => s.WeatherWarning)
                .GroupBy(g => g.WeatherDate, (key, gs) => gs.OrderByDescending(o => o.SpeedMS).First())
                .ToList();
            foreach (var warning in groupedWarnings)
            {
                alertGrouped += $"{(!string.IsNullOrWhiteSpace(alertGrouped) ? "\n" : string.Empty)}Wind: [F{warning.SpeedBeaufort}, {warning.Direction}°] location: [{warning.LocationStr}] at {warning.WeatherDate:HH:mm} {warning.WeatherDate:d MMMM}";
            }

            return alertGrouped;
        }
        #endregion

        #region Commands

        private RelayCommand _collapseSideCommand;
        private RelayCommand<VoyageLandingPageDetailsViewModel> _navigateVoyageReportingCommand;
        private RelayCommand<VoyageLandingPageDetailsViewModel> _navigateVoyageReportingWithAutoOpenCommand;

        private RelayCommand<VoyageLandingPageDetailsViewModel> _voyageSelectedCommand;
        private RelayCommand<VoyageLandingPageDetailsViewModel> _voyageDeselectedCommand;
        private RelayCommand<VoyageLandingPageDetailsViewModel> _voyageRefreshRequest;
        private RelayCommand<VoyageLandingPageDetailsViewModel> _voyageAnalysisSelectedCommand;
        private RelayCommand _voyageAnalysisDeselectedCommand;

        private RelayCommand _weatherAlertsFilterCommand;

        private void CollapseSide()
        {
            IsCollapseVisible = !IsCollapseVisible;
            IsCollapsed = IsCollapseVisible ? "*" : "Auto";
        }

        /// <summary>
        /// Adds the IMO only once and then refreshes the map; a repeated select changes nothing.
        /// </summary>
        private void VoyageSelected(VoyageLandingPageDetailsViewModel selectetalteFen)
        {
            if (!_selectetalteFens.Contains(selectetalteFen.VesselImoNumber))
            {
                _selectetalteFens.Add(selectetalteFen.VesselImoNumber);
                VoyageListItemsChanged();
            }
        }

        /// <summary>
        /// Removes every copy of the IMO; once none remain, the map falls back to all shown
        /// voyages.
        /// </summary>
        private void VoyageDeselected(VoyageLandingPageDetailsViewModel selectetalteFen)
        {
            if (_selectetalteFens.Contains(selectetalteFen.VesselImoNumber))
            {
                _selectetalteFens.RemoveAll(x => x == selectetalteFen.VesselImoNumber);
                VoyageListItemsChanged();
            }
        }

        /// <summary>
        /// Asks the routing service to update the journey by POS_ID and tells the user the result
        /// comes later; the list is not reloaded here.
        /// </summary>
        private void VoyageRefresh(VoyageLandingPageDetailsViewModel selectetalteFen)
        {
            VMService.DataService.RoutingForVesselService.JourneyUpdated(selectetalteFen.POS_ID);
            VMService.DialogService.AlertOnUI(MessageType.Information, $"Your route refresh will be processed shortly.\nPlease check back later for updates");

        }

        /// <summary>
        /// Replaces the map with the route planner for one voyage. A missing average speed is sent
        /// as 0, others are rounded to two places, so 12.3456 becomes 12.35.
        /// </summary>
        private void VoyageAnalysisSelected(VoyageLandingPageDetailsViewModel selectetalteFen)
        {
            double averageSpeed = !selectetalteFen.AverageSpeed.HasValue ? 0 : Math.Round((double)selectetalteFen.AverageSpeed.Value, 2);
            FleetTrackerURL = $"{_baseFleetTrackerUrl}/Home/RoutePlanner?imo={selectetalteFen.VesselImoNumber}&journeyId={selectetalteFen.POS_ID}&averageSpeedKts={averageSpeed}";

        }

        /// <summary>
        /// Opens voyage reporting for the vessel with a filter from 30 days before to 30 days after
        /// now.
        /// </summary>
        private void NavigateVoyageReporting(VoyageLandingPageDetailsViewModel selectetalteFen)
        {
            VMService.ModuleNavigationService.VoyageReporting.NavigateStart(new VoyageListParameter
            {
                FilterStartDate = DateTime.Now.AddDays(-30),
                FilterEndDate = DateTime.Now.AddDays(30),
                VesselDetail = new VesselPreview
                {
                    Id = selectetalteFen.VES_ID,
                    Name = selectetalteFen.VesselName
                },
                VesselId = selectetalteFen.VES_ID
            });
        }

        /// <summary>
        /// Needs a row with a VES_ID. The filter runs from one month before FromDate to one month
        /// after ToDate, or after FromDate when ToDate is null; with no FromDate both ends stay
        /// null. PosId, PlaId and IsAutoViewOpen pass the voyage to open straight away.
        /// </summary>
        private void NavigateVoyageReportingWithAutoOpen(VoyageLandingPageDetailsViewModel selectetalteFen)
        {
            if (selectetalteFen == null || string.IsNullOrWhiteSpace(selectetalteFen.VES_ID)) { return; }
            VMService.ModuleNavigationService.VoyageReporting.NavigateStart(new VoyageListParameter
            {
                FilterStartDate = selectetalteFen.FromDate?.Date.AddMonths(-1),
                FilterEndDate = selectetalteFen.ToDate?.Date.AddMonths(1) ?? selectetalteFen.FromDate?.Date.AddMonths(1),
                VesselDetail = new VesselPreview
                {
                    Id = selectetalteFen.VES_ID,
                    Name = selectetalteFen.VesselName,
                    VesselBuiltDate = selectetalteFen.VesselBuiltDate
                },
                VesselId = selectetalteFen.VES_ID,
                PosId = selectetalteFen.POS_ID,                
                PlaId = selectetalteFen.PLA_ID,
                IsAutoViewOpen = true
            });
        }

        /// <summary>
        /// These public navigation methods use Dispatcher.Invoke, which runs the call on the UI
        /// thread and blocks the caller until it finishes, so they can be called from another
        /// thread.
        /// </summary>
        public void NavigateVesselDashboard(string vesselId)
        {
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                VMService.ModuleNavigationService.Home.NavigateVesselOverview(vesselId);
            }));
        }

        public void NavigateVesselDetails(string vesselId)
        {
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(vesselId);
            }));
        }

        /// <summary>
        /// String overload of NavigateVoyageReporting with the same 30-day window around now.
        /// </summary>
        public void NavigateVoyageReporting(string vesselId, string vesselName)
        {
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                VMService.ModuleNavigationService.VoyageReporting.NavigateStart(new VoyageListParameter
                {
                    FilterStartDate = DateTime.Now.AddDays(-30),
                    FilterEndDate = DateTime.Now.AddDays(30),
                    VesselDetail = new VesselPreview
                    {
                        Id = vesselId,
                        Name = vesselName
                    },
                    VesselId = vesselId
                });
            }));
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Falls back to the warm-up browser when none is set, then attaches the download handler
        /// and exposes a VesselWeatherRoutingBroker wrapping this view model to page script as
        /// vwrBroker, registered as async.
        /// </summary>
        private void InitialiseWebBrowser()
        {
            if (WebBrowser == null)
            {
                WebBrowser = _warmupBrowser;
            }

            if (WebBrowser != null)
            {
                WebBrowser.DownloadHandler = new DownloadHandler();
                WebBrowser.JavascriptObjectRepository.Register("vwrBroker", new VesselWeatherRoutingBroker(this), true, CefSharp.BindingOptions.DefaultBinder);
            }
        }
        #endregion

        #region Events

        private void OnWebBrowserChanging(ref IWpfWebBrowser value)
        {
            if (value != null)
            {
                value.FrameLoadStart += WebBrowser_FrameLoadStart;
                value.FrameLoadEnd += WebBrowser_FrameLoadEnd;
            }
        }

        /// <summary>
        /// Marks busy when the main frame begins loading, unless already busy; subframe loads are
        /// ignored.
        /// </summary>
        private void WebBrowser_FrameLoadStart(object sender, CefSharp.FrameLoadStartEventArgs e)
        {
            if (e.Frame.IsMain)
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    if (!IsBusy)
                        AddIsBusy();
                }));
            }
        }

        /// <summary>
        /// Clears busy two seconds after the main frame finishes; the wait is queued with
        /// InvokeAsync, so this handler returns at once.
        /// </summary>
        private void WebBrowser_FrameLoadEnd(object sender, CefSharp.FrameLoadEndEventArgs e)
        {
            if (e.Frame.IsMain)
            {
                Application.Current.Dispatcher.InvokeAsync(async () =>
                {
                    await Task.Delay(2000);
                    RemoveIsBusy();
                });
            }
        }

        /// <summary>
        /// Does nothing while no browser is assigned or the URL is blank; otherwise marks busy and
        /// loads the URL.
        /// </summary>
        private void LoadFleetTrackerUrl()
        {
            if (WebBrowser != null)
            {
                if (!string.IsNullOrWhiteSpace(FleetTrackerURL))
                {
                    AddIsBusy();
                    WebBrowser.Load(FleetTrackerURL);
                }
            }
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// WebBrowser is cleared before FleetTrackerURL, so the URL change reaches
        /// LoadFleetTrackerUrl with no browser and loads nothing.
        /// </summary>
        public override void Cleanup()
        {
            if (VoyageList != null)
            {
                VoyageList.Cleanup();
            }
            VoyageList = null;
            SelectetalteFen = null;
            IsCollapsed = null;
            WebBrowser = null;
            FleetTrackerURL = null;
            _fullVoyageList = null;

            if (_warmupBrowser != null)
            {
                _warmupBrowser = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
