/*
 * Dashboard tile view model that shows vessels on a map, either the whole fleet or one selected
 * vessel, with port and crew details in the single-vessel case. Refresh reads the current choice
 * from VesselList, builds a VesselPreviewFilter and awaits LoadFleet. LoadFleet pages vessel
 * previews into Vessels and then refreshes them in batches of ten. In single-vessel view, Refresh
 * also sets Vessel to the first preview and loads ports and crew for that vessel id. Each preview
 * is handed CentreMap as a callback that moves MapCenter at the current ZoomLevel, and Cleanup
 * releases the commands and collections.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.PubSubEvents;
using Sdcontracts.Custom.Activities;
using Sdcontracts.Custom.VesselStatus;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Telerik.Windows.Controls.Map;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModel.Dashboard;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.TechnicalManager.Shared.ViewModels;
using EvraTo.Framework.Resource.Helpers;
using Sdcontracts.DtoClasses;
using InspectionsDueSummary = EvraTo.Contracts.Custom.Inspections.InspectionsDueSummary;
using VesselPreviewViewModel = EvraTo.Framework.Common.Module.ViewModel.Dashboard.VesselPreviewViewModel;

namespace EvraTo.Framework.Dashboard.TechnicalManager.ViewModel.VesselStatus
{
    public class VesselStatusViewModel : TileViewModel
    {
        /// <summary>
        /// Vessel id taken from VesselList on each Refresh. An empty string selects the fleet view,
        /// and GetPortInfo and GetCrewInfo query by this id.
        /// </summary>
        private string _selectedVesselId;
        /// <summary>
        /// Rebuilt on every Refresh and sent unchanged with each page request in LoadFleet, so only
        /// the paging values differ between requests.
        /// </summary>
        private VesselPreviewFilter _vesselPreviewFilter;

        private bool _isLoaded;
        private List<PortPlanningDetails> _ports;
        private List<CrewDetails> _crewInfo;
        private bool _isSingleVesselView;
        private bool _sCollapseVisible;
        private Location _mapCenter;
        private int _zoomLevel;
        private SpecialisedObservableCollection<VesselPreviewViewModel> _vessels;
        private VesselPreviewViewModel _vessel;

        private RelayCommand<InspectionsDueSummary> _navigateToInspectionCommand;
        private RelayCommand<CrewDetails> _navigateToCrewCommand;
        private RelayCommand<PurchaseOrderStatusDetails> _navigateToOrderCommand;
        private RelayCommand _collapseSideCommand;

        public bool IsLoaded
        {
            get { return _isLoaded; }
            private set { Set(() => IsLoaded, ref _isLoaded, value); }
        }

        public List<PortPlanningDetails> Ports
        {
            get { return _ports; }
            set { Set(ref _ports, value); }
        }

        public List<CrewDetails> CrewInfo
        {
            get { return _crewInfo; }
            set { Set(ref _crewInfo, value); }
        }

        public bool IsSingleVesselView
        {
            get { return _isSingleVesselView; }
            set
            {
                // IsCollapseVisible is reset to match on every assignment, so the side panel opens
                // in single-vessel view and closes in fleet view until CollapseSide toggles it.
                Set(ref _isSingleVesselView, value);
                IsCollapseVisible = IsSingleVesselView;
            }
        }

        public bool IsCollapseVisible
        {
            get { return _sCollapseVisible; }
            set { Set(() => IsCollapseVisible, ref _sCollapseVisible, value); }
        }

        public Location MapCenter
        {
            get
            {
                return _mapCenter;
            }
            set { Set(() => MapCenter, ref _mapCenter, value); }
        }

        public int ZoomLevel
        {
            get
            {
                // A zero value counts as unset and becomes 2, the fleet zoom Refresh uses, so the
                // getter never returns 0 to the pixel conversions in CentreMap.
                if (_zoomLevel == 0)
                { _zoomLevel = 2; }
                return _zoomLevel;
            }
            set { Set(() => ZoomLevel, ref _zoomLevel, value); }
        }

        public SpecialisedObservableCollection<VesselPreviewViewModel> Vessels
        {
            get
            {
                return _vessels;
            }
            set { Set(() => Vessels, ref _vessels, value); }
        }

        public VesselPreviewViewModel Vessel
        {
            get { return _vessel; }
            set { Set(() => Vessel, ref _vessel, value); }
        }

        /// <summary>
        /// The PropertyChanged subscription made here is removed in Cleanup.
        /// </summary>
        public VesselStatusViewModel(IEventAggregator eventAggregator)
            : base(eventAggregator, "VesselStatusMapView", true)
        {
            PropertyChanged += VesselStatusMapViewModel_PropertyChanged;
        }

        public RelayCommand<InspectionsDueSummary> NavigateToInspectionCommand
        {
            get
            {
                return _navigateToInspectionCommand ?? (_navigateToInspectionCommand = new RelayCommand<InspectionsDueSummary>(NavigateToInspection));
            }
        }

        public RelayCommand<CrewDetails> NavigateToCrewCommand
        {
            get
            {
                return _navigateToCrewCommand ?? (_navigateToCrewCommand = new RelayCommand<CrewDetails>(NavigateToCrew));
            }
        }

        public RelayCommand<PurchaseOrderStatusDetails> NavigateToOrderCommand
        {
            get
            {
                return _navigateToOrderCommand ?? (_navigateToOrderCommand = new RelayCommand<PurchaseOrderStatusDetails>(NavigateToOrder));
            }
        }

        public RelayCommand CollapseSideCommand
        {
            get
            {
                return _collapseSideCommand ?? (_collapseSideCommand = new RelayCommand(CollapseSide));
            }
        }

        private void VesselStatusMapViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {

            switch (e.PropertyName)
            {
            }
        }

        /// <summary>
        /// Converts the location to pixel coordinates at the current ZoomLevel, shifts them by half
        /// of each non-zero offset, and converts back. When both offsets are zero, the location is
        /// used as given.
        /// </summary>
        private void CentreMap(Location location, int offsetY, int offsetX)
        {
            if (offsetY != 0 || offsetX != 0)
            {
                int transformedLocationX;
                int transformedLocationY;
                MapLocationHelper.LatLongToPixelXY(location.Latitude, location.Longitude, ZoomLevel, out transformedLocationX, out transformedLocationY);

                if (offsetX != 0)
                {
                    // Integer division truncates, so offsetX 300 shifts 150 pixels, 301 also
                    // shifts 150, and 1 shifts nothing.
                    transformedLocationX = transformedLocationX + (offsetX / 2);
                }
                if (offsetY != 0)
                {
                    transformedLocationY = transformedLocationY + (offsetY / 2);
                }
                double longitude;
                double latitude;
                MapLocationHelper.PixelXYToLatLong(transformedLocationX, transformedLocationY, ZoomLevel, out latitude, out longitude);
                MapCenter = new Location(latitude, longitude);
            }
            else
            {
                MapCenter = location;
            }
        }

        private async Task LoadFleet()
        {
            // The same token goes to every page request, so a cancellation stops the paging
            // between pages.
            var token = GetCurrentCancellationToken();
            try
            {
                {
                    var request = new PagedRequest();
                    var totalPages = 1;
                    var isFirstPage = true;

                    // After each non-empty page, the next request asks for the returned page
                    // number plus one. The loop runs while that is below TotalPages. For instance,
                    // a response for page 0 of 3 leads to requests for pages 1 and 2, then stops
                    // at 3.
                    do
                    {
                        var corePageRequest = new CorePagedRequest<VesselPreviewFilter>(request, _vesselPreviewFilter);
                        var data = await VMService.DataService.VesselServiceCoreAPI.GetVesselPreviewsPaged(corePageRequest, token);

                        // A null or empty response ends paging at once, so Vessels keeps whatever
                        // it held when the first page comes back empty.
                        if (data != null && data.Result != null && data.Result.Any())
                        {
                            request.TotalRecords = data.TotalRecords;
                            request.PageSize = data.PageSize;
                            request.PageNumber = data.PageNumber + 1;
                            totalPages = data.TotalPages;

                            if (Vessels != null)
                            {
                                // Clearing only on the first page makes later pages append, while
                                // a new Refresh replaces the earlier vessel list.
                                if (isFirstPage)
                                {
                                    Vessels.Clear();
                                }
                            }
                            else
                            {
                                Vessels = new SpecialisedObservableCollection<VesselPreviewViewModel>(NavigationContext);
                            }
                            Vessels.AddRange(data.Result.Select(x => new VesselPreviewViewModel(NavigationContext, x, CentreMap)));
                            isFirstPage = false;
                        }
                        else
                        {
                            break;
                        }
                    } while (request.PageNumber < totalPages);


                    // Second phase: walk Vessels by index in batches of ten. Because the count is
                    // read after paging, later changes to Vessels are not seen.
                    var vesselCount = Vessels.Count;
                    var pageCount = 10;

                    var start = 0;
                    while (start < vesselCount)
                    {
                        try
                        {
                            // Each batch is matched back by Imo in the next loop, so vessels
                            // sharing an Imo are all refreshed together.
                            var imos = Vessels.Select(x => x.Entity.Imo).Skip(start).Take(pageCount).ToList();

                            // routeInfo stays empty, so route evaluates to null and RefreshVessel
                            // receives no route.
                            var routeInfo = new List<Framework.Common.Model.VesselRoutingInfo.RouteDetails>();

                            foreach (var vessel in Vessels.Where(x => imos.Contains(x.Entity.Imo)))
                            {
                                // A vessel is refreshed when its location is the (0,0) origin or
                                // when Refreshed is earlier than fifteen minutes from now.
                                if (vessel.Location == new Location(0, 0) || Refreshed < DateTime.Now.AddMinutes(15))
                                {
                                    var route = routeInfo != null && routeInfo.Any() ? routeInfo.Where(x => x.imo == vessel.Entity.Imo).FirstOrDefault() : null;
                                    // The 50 ms pause between vessels and the 100 ms pause between
                                    // batches spread the refresh calls over time.
                                    await Task.Delay(50);
                                    // The history window starts seven days before midnight today.
                                    vessel.RefreshVessel(IsSingleVesselView, DateTime.Today.AddDays(-7), null, route);
                                    route = null;
                                }
                            }
                        }
                        catch (Exception)
                        {
                            //continue and ignore any issues with getting a single vessel
                        }

                        // Control reaches here even after an exception, which ends only the
                        // current batch, so the remaining batches still run.
                        await Task.Delay(100);

                        // For example, 23 vessels give batches starting at 0, 10 and 20, and the
                        // last batch holds 3.
                        start = start + pageCount;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Depends on Refresh having set _selectedVesselId first.
        /// </summary>
        private async Task<List<PortPlanningDetails>> GetPortInfo()
        {
            var portInfo = await VMService.DataService.SuperintendentDashboardService.GetPortPlanningDetails(_selectedVesselId);
            return portInfo;
        }

        /// <summary>
        /// Refresh cannot await this async void method, so RemoveIsBusy may run before the crew
        /// data arrives, and Refresh's try block does not cover its errors.
        /// </summary>
        private async void GetCrewInfo()
        {
            CrewInfo = await VMService.DataService.SuperintendentDashboardService.GetActivitiesOverviewCrew(_selectedVesselId);

            if (CrewInfo == null)
            {
                return;
            }

            foreach (var item in CrewInfo)
            {
                if (item.SetEndDate.HasValue)
                {
                    // Only calendar days count. An end date ten days ahead gives 10, today gives
                    // 0, and past dates give negative values.
                    item.DaysLeft = (item.SetEndDate.Value.Date - DateTime.Today.Date).Days;
                }
            }
        }

        public void CollapseSide()
        {
            IsCollapseVisible = !IsCollapseVisible;
        }

        private void NavigateToOrder(PurchaseOrderStatusDetails parameter)
        {
            // Nothing happens unless the order number is set and the selected vessel option has a
            // non-empty CoyId.
            if (parameter.OrderNo != null && !string.IsNullOrEmpty(VesselList.SelectedVesselOption.CoyId))
            {
                VMService.ModuleNavigationService.Purchasing.PurchasingNavigateItemExisting(parameter.OrderNo, VesselList.SelectedVesselOption.CoyId);
            }
        }

        private void NavigateToCrew(CrewDetails parameter)
        {
            if (parameter != null)
            {
                // The crew id and names are copied into a new list view model, which is passed on
                // together with the id.
                var viewModel = new CrewWorkingListViewModel(NavigationContext, false)
                {
                    CrewId = parameter.CrwId,
                    CrewForeName = parameter.CrwForeName,
                    CrewSurName = parameter.CrwSurname,
                };
                VMService.ModuleNavigationService.Crew.CrewNavigateCrewSummary(viewModel, parameter.CrwId, null, false);
            }
        }

        private void NavigateToInspection(InspectionsDueSummary selectedInspection)
        {
            // Inspections without LastOccured are ignored. Otherwise LastOccured fills both of the
            // first two parameters, and the vessel is wrapped in a vessel menu item.
            if (selectedInspection.LastOccured != null)
            {

                var selectedFromFleetComparison = new UserMenuItem()
                {
                    UserMenuItemType = UserMenuItemType.Vessel,
                    DisplayText = selectedInspection.VesselName,
                    Identifier = selectedInspection.VesselId
                };
                var inspectionStartParameter = new InspectionsStartParameters(selectedInspection.LastOccured, selectedInspection.LastOccured, selectedInspection.VesselId, selectedInspection.LastOccurranceInspectionId, null, selectedFromFleetComparison, "", "");
                VMService.ModuleNavigationService.Inspection.InspectionNavigateStart(inspectionStartParameter);

            }
        }

        public override async void Refresh()
        {
            // Clearing before adding leaves exactly one busy marker for this refresh, whatever
            // earlier refreshes left.
            ClearIsBusy();
            AddIsBusy();

            _selectedVesselId = VesselList.SelectedVesselOption.VesselId;
            _vesselPreviewFilter = new VesselPreviewFilter();
            _vesselPreviewFilter.SearchText = "%";
            try
            {
                // An empty id with no vessel options falls through to the single-vessel branch,
                // which then filters by the empty id.
                if (_selectedVesselId == "" && VesselList.VesselOptions != null && VesselList.VesselOptions.Any())
                {
                    IsSingleVesselView = false;
                    ZoomLevel = 2;
                    // The first option is dropped, and the remaining options supply the vessel ids
                    // for the fleet filter.
                    var vessels = VesselList.VesselOptions.Skip(1).ToList();

                    _vesselPreviewFilter.VesselIds = vessels.Select(x => x.VesselId).ToList();
                    Vessel = null;
                    await LoadFleet();
                }
                else
                {
                    IsSingleVesselView = true;
                    ZoomLevel = 4;
                    _vesselPreviewFilter.VesselId = _selectedVesselId;

                    await LoadFleet();
                    // Set only after the awaited load, and null when no preview came back.
                    Vessel = Vessels != null ? Vessels.FirstOrDefault() : null;
                    Ports = await GetPortInfo();
                    GetCrewInfo();
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Runs even when loading throws, and base.Refresh is called afterwards in every
                // case.
                RemoveIsBusy();
            }

            base.Refresh();
        }
        public override void Cleanup()
        {
            // Commands are nulled below so their getters create new instances on next access. The
            // handler is also removed again at the end, where removing an absent handler has no
            // effect.
            PropertyChanged -= VesselStatusMapViewModel_PropertyChanged;
            if (_navigateToInspectionCommand != null)
            {
                _navigateToInspectionCommand = null;
            }
            if (_navigateToCrewCommand != null)
            {
                _navigateToCrewCommand = null;
            }
            if (_navigateToOrderCommand != null)
            {
                _navigateToOrderCommand = null;
            }
            if (_collapseSideCommand != null)
            {
                _collapseSideCommand = null;
            }

            if (Vessel != null)
            {
                Vessel.Cleanup();
                Vessel = null;
            }

            if (Vessels != null)
            {
                Vessels.Cleanup();
                Vessels = null;
            }

            if (Ports != null)
            {
                // The list is cleared before the reference is dropped, so any other holder of the
                // same list instance sees it empty.
                Ports.Clear();
                Ports = null;
            }

            if (CrewInfo != null)
            {
                CrewInfo.Clear();
                CrewInfo = null;
            }

            PropertyChanged -= VesselStatusMapViewModel_PropertyChanged;
            base.Cleanup();
        }
    }
}
