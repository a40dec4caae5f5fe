/*
 * Shows a fleet on a map tile hosted in an embedded Chromium browser, and lets the page's script
 * call back into the application to navigate. Refresh builds a vessel filter from the dashboard
 * parameters, holding either the one selected vessel or a list of ids fetched from the
 * superintendent dashboard service. LoadFleet then pages through vessel previews with that filter,
 * fills Vessels, and builds ReportURL from the fleet tracker address in app settings plus one
 * imoList query entry per vessel. When the view supplies WebBrowser, a property-change handler
 * registers a broker wrapping this object with the page's JavaScript. The Messenger registration
 * made in the constructor is undone in Cleanup.
 */
using CefSharp.Wpf;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.Prism.PubSubEvents;
using Sdcontracts.Custom.Activities;
using Sdcontracts.Custom.VesselStatus;
using Sdcontracts.DtoClasses;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Chromium;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModel.Dashboard;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Shared.ViewModels;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Model;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Contracts.Common;
using InspectionsDueSummary = EvraTo.Contracts.Custom.Inspections.InspectionsDueSummary;
using VesselPreviewViewModel = EvraTo.Framework.Common.Module.ViewModel.Dashboard.VesselPreviewViewModel;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.VesselStatus
{
    internal class VesselStatusMapViewModel :
        TileViewModel,
        IVesselWeatherRoutingViewModel
    {
        #region Private Properties
        /// <summary>
        /// Filter built afresh by each qualifying Refresh and read by LoadFleet, so LoadFleet
        /// depends on Refresh having set it first; Cleanup drops it.
        /// </summary>
        private VesselPreviewFilter _vesselPreviewFilter;
        /// <summary>
        /// Fleet tracker base address from the FleetTrackerURL app setting, kept without a trailing
        /// slash so that appending "/Home/Index" gives a single separator.
        /// </summary>
        private string _fleetTrackerURL;
        #endregion

        #region Properties
        private List<PortPlanningDetails> _ports;
        public List<PortPlanningDetails> Ports
        {
            get => this._ports;
            set => this.Set(ref this._ports, value);
        }

        private List<CrewDetails> _crewInfo;
        public List<CrewDetails> CrewInfo
        {
            get => this._crewInfo;
            set => Set(ref _crewInfo, value);
        }

        private bool _isSingleVesselView;
        public bool IsSingleVesselView
        {
            get => _isSingleVesselView;
            // Setting this also overwrites IsCollapseVisible with the same value, so a toggle made
            // through CollapseSideCommand is reset whenever the view mode is assigned.
            set
            {
                Set(ref _isSingleVesselView, value);
                IsCollapseVisible = IsSingleVesselView;
            }
        }
        private bool _isCollapseVisible;
        public bool IsCollapseVisible
        {
            get => _isCollapseVisible;
            set => Set(() => IsCollapseVisible, ref _isCollapseVisible, value);
        }

        private SpecialisedObservableCollection<VesselPreviewViewModel> _vessels;
        public SpecialisedObservableCollection<VesselPreviewViewModel> Vessels
        {
            get => _vessels;
            set => Set(() => Vessels, ref _vessels, value);
        }

        private VesselPreviewViewModel _vessel;
        public VesselPreviewViewModel Vessel
        {
            get => _vessel;
            set => Set(() => Vessel, ref _vessel, value);
        }

        /// <summary>
        /// Assigned by the view; the PropertyChanged handler reacts to each non-null assignment by
        /// attaching download handling and the script broker.
        /// </summary>
        private IWpfWebBrowser _webBrowser;
        public IWpfWebBrowser WebBrowser
        {
            get { return _webBrowser; }
            set { Set(() => WebBrowser, ref _webBrowser, value); }
        }

        /// <summary>
        /// Address the map browser loads; it is rebuilt at the end of each LoadFleet that gets past
        /// paging.
        /// </summary>
        private string _reportURL;
        public string ReportURL
        {
            get => _reportURL;
            set => Set(() => ReportURL, ref _reportURL, value);
        }

        private RelayCommand<InspectionsDueSummary> _navigateToInspectionCommand;
        /// <summary>
        /// Commands are created on first access and then reused; Cleanup nulls these fields, so an
        /// access after cleanup would build new ones.
        /// </summary>
        public RelayCommand<InspectionsDueSummary> NavigateToInspectionCommand => _navigateToInspectionCommand
            ?? (_navigateToInspectionCommand = new RelayCommand<InspectionsDueSummary>(NavigateToInspection));

        private RelayCommand<CrewDetails> _navigateToCrewCommand;
        public RelayCommand<CrewDetails> NavigateToCrewCommand => _navigateToCrewCommand
            ?? (_navigateToCrewCommand = new RelayCommand<CrewDetails>(NavigateToCrew));

        private RelayCommand<PurchaseOrderStatusDetails> _navigateToOrderCommand;
        public RelayCommand<PurchaseOrderStatusDetails> NavigateToOrderCommand => _navigateToOrderCommand
            ?? (_navigateToOrderCommand = new RelayCommand<PurchaseOrderStatusDetails>(NavigateToOrder));

        private RelayCommand _collapseSideCommand;
        public RelayCommand CollapseSideCommand => _collapseSideCommand
            ?? (_collapseSideCommand = new RelayCommand(CollapseSide));
        #endregion

        #region Constructors
        public VesselStatusMapViewModel(IEventAggregator eventAggregator)
            : base(eventAggregator, "VesselStatusMapView", true)
        {
            // A missing setting leaves the field null, and the string concatenation in LoadFleet
            // then treats it as empty.
            _fleetTrackerURL = ConfigurationManager.AppSettings["FleetTrackerURL"];
            // Only one trailing slash is removed: "x/" becomes "x", but "x//" becomes "x/".
            if (!string.IsNullOrWhiteSpace(_fleetTrackerURL) && _fleetTrackerURL.EndsWith("/"))
            {
                _fleetTrackerURL = _fleetTrackerURL.Substring(0, _fleetTrackerURL.Length - 1);
            }
            PropertyChanged += VesselStatusMapViewModel_PropertyChanged;
            // Registered with this instance as recipient and a string token; Cleanup unregisters
            // with the same token and handler so the static Messenger stops calling into a
            // cleaned-up tile.
            Messenger.Default.Register<bool>(this, "HSEQSupOnMarinMaxVesselPosionMap", OnMinimisingVesselPositionMap);
        }
        #endregion

        #region Events
        private void VesselStatusMapViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "WebBrowser":
                    if (WebBrowser != null)
                    {
                        WebBrowser.DownloadHandler = new DownloadHandler();
                        // Exposes a VesselWeatherRoutingBroker wrapping this view model to page
                        // script as "vwrBroker"; the true argument registers it with CefSharp as
                        // an async bound object, so its methods return promises in script.
                        WebBrowser.JavascriptObjectRepository.Register("vwrBroker", new VesselWeatherRoutingBroker(this), true, CefSharp.BindingOptions.DefaultBinder);
                    }
                    break;
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Loads every page of vessel previews for _vesselPreviewFilter into a new Vessels
        /// collection, then rebuilds ReportURL. Vessels is replaced before the first request, so
        /// the view sees an empty list while pages arrive.
        /// </summary>
        private async Task LoadFleet()
        {
            var token = GetCurrentCancellationToken();

            try
            {
                Vessels = new SpecialisedObservableCollection<VesselPreviewViewModel>(NavigationContext);
                PagedRequest request = new PagedRequest();
                int totalPages = 1;

                do
                {
                    // Each iteration wraps the same request object, whose paging fields were
                    // updated from the previous response.
                    CorePagedRequest<VesselPreviewFilter> corePageRequest = new(request, _vesselPreviewFilter);
                    var data = await VMService.DataService.VesselServiceCoreAPI.GetVesselPreviewsPaged(corePageRequest, token);

                    if (data != null && data.Result != null && data.Result.Any())
                    {
                        request.TotalRecords = data.TotalRecords;
                        request.PageSize = data.PageSize;
                        // The next page number is the one the server reports plus one; the loop
                        // stops when that reaches the server's TotalPages, or when a page comes
                        // back null or empty, which also covers an empty fleet on the first call.
                        request.PageNumber = data.PageNumber + 1;
                        totalPages = data.TotalPages;

                        Vessels.AddRange(data.Result.Select(x => new VesselPreviewViewModel(NavigationContext, x, null)));
                    }
                    else
                    {
                        break;
                    }

                } while (request.PageNumber < totalPages);

                // For vessels with IMOs 1111111 and 2222222 this gives
                // "imoList=1111111&imoList=2222222", passing each IMO as a repeated query
                // parameter; with no vessels the URL ends at "?".
                string imoList = Vessels != null && Vessels.Any() ? string.Join("&", Vessels.Select(s => "imoList=" + s.Entity.Imo)) : string.Empty;
                ReportURL = _fleetTrackerURL + "/Home/Index?" + imoList;
            }
            catch (Exception e)
            {
            }
        }
        private void CollapseSide()
        {
            // Toggles the side panel on its own, separate from IsSingleVesselView, which otherwise
            // sets it.
            IsCollapseVisible = !IsCollapseVisible;
        }
        private void OnMinimisingVesselPositionMap(bool obj)
        {
            // Replies to the maximise message with a Lookup whose Description is the Id of the
            // first checked vessel that has an entity, or null when none is checked.
            Lookup lookup = new() { Identifier = "Maximized" };
            // The Any check guarantees that FirstOrDefault below finds a match, so .Entity is
            // never read from null.
            if (Vessels != null && Vessels.Any(x => x.Entity != null && x.IsChecked))
            {
                lookup.Description = Vessels.Where(x => x.Entity != null && x.IsChecked).FirstOrDefault().Entity.Id;
            }
            Messenger.Default.Send(lookup, "HSEQSupOnMarinMinMaxVesselPosionMap");
        }
        #endregion

        #region Command Methods
        private void NavigateToOrder(PurchaseOrderStatusDetails parameter)
        {
            // Navigation happens only when an order number is present; the company id is passed
            // along unchanged.
            if (parameter.OrderNo != null)
            {
                VMService.ModuleNavigationService.Purchasing.PurchasingNavigateItemExisting(parameter.OrderNo, parameter.CoyId);
            }
        }
        private void NavigateToCrew(CrewDetails parameter)
        {
            if(parameter != null)
            {
                // A crew list item carrying only the id and names is built as the payload for crew
                // summary navigation.
                CrewWorkingListViewModel crew = new CrewWorkingListViewModel(NavigationContext, false)
                {
                    CrewId = parameter.CrwId,
                    CrewForeName = parameter.CrwForeName,
                    CrewSurName = parameter.CrwSurname
                };
                VMService.ModuleNavigationService.Crew.CrewNavigateCrewSummary(crew, parameter.CrwId);
            }
        }
        private void NavigateToInspection(InspectionsDueSummary selectedInspection)
        {
            // An inspection that never occurred has no date to open, so the command does nothing
            // for it.
            if (!selectedInspection.LastOccured.HasValue)
                return;

            UserMenuItem searchedVessel = new UserMenuItem
            {
                UserMenuItemType = UserMenuItemType.Vessel,
                DisplayText = selectedInspection.VesselName,
                Identifier = selectedInspection.VesselId
            };
            // LastOccured is passed as both the start and the end of the date range, narrowing the
            // inspection view to that one date, together with the last occurrence's inspection id.
            InspectionsStartParameters startParameters =
                   new InspectionsStartParameters(selectedInspection.LastOccured,
                                                  selectedInspection.LastOccured,
                                                  selectedInspection.VesselId,
                                                  selectedInspection.LastOccurranceInspectionId,
                                                  null,
                                                  searchedVessel, "", "");
            VMService.ModuleNavigationService.SuperintendentDashboardNavigation.NavigateInspections(startParameters);
        }

        public void NavigateVesselDashboard(string vesselId)
        {
            // Dispatcher.Invoke runs the navigation synchronously on the UI thread, so these
            // public methods can be called from a non-UI thread, such as one serving browser
            // script; the caller blocks until navigation returns.
            Application.Current.Dispatcher.Invoke(() =>
            {
                VMService.ModuleNavigationService.Home.NavigateVesselOverview(vesselId);
            });
        }

        public void NavigateVesselDetails(string vesselId)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(vesselId);
            });
        }

        public void NavigateVoyageReporting(string vesselId, string vesselName)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                // The voyage list opens with a window from 30 days before to 30 days after the
                // current local time.
                VMService.ModuleNavigationService.VoyageReporting.NavigateStart(new VoyageListParameter
                {
                    FilterStartDate = DateTime.Now.AddDays(-30),
                    FilterEndDate = DateTime.Now.AddDays(30),
                    VesselDetail = new VesselPreview { Id = vesselId, Name = vesselName },
                    VesselId = vesselId
                });
            });
        }
        #endregion

        #region Refresh Methods
        /// <summary>
        /// Last SelectedFilterId that triggered a load; a repeat of the same id is skipped unless
        /// the refresh is automatic.
        /// </summary>
        public string _selectedId = String.Empty;
        public override async void Refresh(DashboardContentParameters parameter)
        {
            // Reloads only for always-refresh parameters, and only when the selected filter
            // changed or the refresh is automatic; selecting the same vessel twice loads once, but
            // each auto refresh loads again.
            if (parameter != null && parameter.IsAlwaysRefresh && (parameter.SelectedFilterId != _selectedId || parameter.IsAutoRefresh))
            {
                bool isEnteringMgmt = false;
                bool isLeftMgmt = false;
                bool isLeavingMgmt = false;
                int typeId = 0;
                isEnteringMgmt = parameter.IsEnteringMgmt;
                isLeftMgmt = parameter.IsLeftMgmt;
                isLeavingMgmt = parameter.IsLeavingMgmt;
                typeId = parameter.TypeId;
                _selectedId = parameter.SelectedFilterId;
                // The busy state is cleared and set again before loading, and the RemoveIsBusy in
                // finally ends it even when loading throws.
                ClearIsBusy();
                AddIsBusy();
                try
                {
                    // A new filter is built on each refresh, so vessel ids from an earlier
                    // selection do not carry over.
                    _vesselPreviewFilter = new() { SearchText = "%" };
                    if (parameter.ParameterType == Sdcontracts.Enums.Common.QueryParameterType.Single)
                    {
                        IsSingleVesselView = false;
                        _vesselPreviewFilter.VesselIds = new List<string>() { _selectedId };
                        // Vessel is taken from the collection of the previous load, because
                        // LoadFleet has not yet run for the new filter.
                        Vessel = Vessels?.FirstOrDefault();
                    }
                    else
                    {
                        IsSingleVesselView = false;
                        Vessel = null;
                        // For non-single selections the vessel ids come from the service, chosen
                        // by the type id and the management transition flags from the parameters.
                        _vesselPreviewFilter.VesselIds = await VMService.DataService.SuperintendentDashboardService.GetVesselIds(typeId, isEnteringMgmt, isLeftMgmt, isLeavingMgmt, _selectedId);
                    }
                    // LoadFleet is awaited inside the try, so the busy state lasts until all pages
                    // and the report URL are done.
                    await LoadFleet();
                }
                catch (Exception ex)
                {
                    
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }
        #endregion

        #region Cleanup/Disposal Methods
        public override void Cleanup()
        {
            // Unregistering and detaching come first, so no message or property change reaches the
            // object while its state is being cleared.
            Messenger.Default.Unregister<bool>(this, "HSEQSupOnMarinMaxVesselPosionMap", OnMinimisingVesselPositionMap);
            PropertyChanged -= VesselStatusMapViewModel_PropertyChanged;
            if (_vesselPreviewFilter != null)
            {
                _vesselPreviewFilter = null;
            }
            if (_ports != null)
            {
                _ports.Clear();
                _ports = null;
            }
            if (_crewInfo != null)
            {
                _crewInfo.Clear();
                _crewInfo = null;
            }
            if (_navigateToInspectionCommand != null) _navigateToInspectionCommand = null;
            if (_navigateToCrewCommand != null) _navigateToCrewCommand = null;
            if (_navigateToOrderCommand != null) _navigateToOrderCommand = null;
            if (_collapseSideCommand != null) _collapseSideCommand = null;
            // Vessel can be the first item of Vessels, because Refresh assigns it from there.
            if (Vessel != null)
            {
                Vessel.Cleanup();
                Vessel = null;
            }
            if (Vessels != null)
            {
                // Each vessel preview is cleaned before the collection itself is cleaned and
                // dropped.
                foreach (var vessel in Vessels)
                {
                    vessel.Cleanup();
                }
                Vessels.Cleanup();
                Vessels = null;
            }
            Ports = null;
            CrewInfo = null;
            base.Cleanup();
        }
        #endregion
    }
}
