/*
 * Drives the office summary details tile: it builds the toggle and link commands, tracks which
 * office row and which fleet row are expanded, loads child rows for a clicked office or fleet, and
 * routes a clicked vessel row to another module's start page. Refresh awaits GetData before
 * handing on to the base refresh. ExpandAndCollapse and ExpandAndCollapseFleetLevel keep a single
 * SelectedItem and SelectedFleet, and ChangeIsExpanded and ChangeFleetIsExpanded collapse every
 * other row in their list. Most navigation handlers act only on a VesselLevelDetails argument and
 * send its vessel id and name with a date window that ends at the current time.
 */
using EvraTo.Framework.Common.Module.ViewModel.Data;
namespace EvraTo.Framework.Dashboard.TechnicalManager.ViewModel
{
    using System;
    using Telerik.Windows.Controls;
    using EvraTo.Framework.Common;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Dashboard.TechnicalManager.ViewModels;
    using System.Linq;
    using EvraTo.DataServices.Shared.Enumerations.Common;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using GalaSoft.MvvmLight.Command;
    using EvraTo.Contracts.Custom.EnvironmentalManagement;
    using DataServices.Shared.Enumerations;
    using EvraTo.Framework.Common.ModuleNavigation.Inspection;
    using DataServices.Shared.Enumerations.Vessel;
    using System.Collections.Generic;
    using EvraTo.Framework.Common.Model.Dashboards;
    using EvraTo.Framework.Common.Model.Dashboards.TechnicalManager;
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
    using EvraTo.DataServices.Shared.Contracts.Vessel;
    using EvraTo.Framework.Common.ModuleNavigation.HazOcs;

    public partial class OfficeSummaryDetailsViewModel : BaseTileViewModel
    {
        #region Constructor
        /// <summary>
        /// The callback is kept only so ToggleDetailsCommand can wrap it later. The footer tooltip
        /// view model is created here, so it exists before any data loads.
        /// </summary>
        public OfficeSummaryDetailsViewModel(Action toggleDetails)
        {
            _toggleDetails = toggleDetails;
            OfficeSummaryFooterCellToolTip = new OfficeSummaryFooterCellToolTipViewModel();
        }

        #endregion Constructor

        #region Commands

        /// <summary>
        /// Because this is async void, callers cannot await it. base.Refresh runs only after
        /// GetData has completed.
        /// </summary>
        public override async void Refresh(object parameter)
        {
            await GetData();
            base.Refresh(parameter);
        }

        /// <summary>
        /// The command is created on first access and then cached, so every later read returns the
        /// same instance wrapping the constructor's callback.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand ToggleDetailsCommand => _toggleDetailsCommand ?? (_toggleDetailsCommand = new GalaSoft.MvvmLight.Command.RelayCommand(_toggleDetails));

        /// <summary>
        /// Created lazily and cached, the same way as ToggleDetailsCommand.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand NavigateToUrlLinkCommand => _navigateToUrlLinkCommand ?? (_navigateToUrlLinkCommand = new GalaSoft.MvvmLight.Command.RelayCommand(NavigateToUrlLink));

        #endregion Commands

        /// <summary>
        /// Acts as a toggle. Clicking the row that is already selected, matched by Id rather than
        /// by reference, collapses it and clears the selection. Any other OfficeMatrixFleet becomes
        /// selected and expanded. Arguments of any other type are ignored. This method does not
        /// collapse the row selected before; ChangeIsExpanded is the method that collapses every
        /// row except a given one.
        /// </summary>
        private void ExpandAndCollapse(object obj)
        {
            if (SelectedItem != null && obj is OfficeMatrixFleet fleet && fleet.Id == SelectedItem.Id)
            {
                SelectedItem.IsExpanded = false;
                SelectedItem = null;
            }
            else if (obj is OfficeMatrixFleet newFleet)
            {
                SelectedItem = newFleet;
                SelectedItem.IsExpanded = true;
            }
        }

        /// <summary>
        /// Same toggle rule as ExpandAndCollapse, applied to fleet rows and matched by FleetCellId.
        /// </summary>
        private void ExpandAndCollapseFleetLevel(object obj)
        {
            if (SelectedFleet != null && obj is FleetLevelDetails fleet && fleet.FleetCellId == SelectedFleet.FleetCellId)
            {
                SelectedFleet.IsExpanded = false;
                SelectedFleet = null;
            }
            else if (obj is FleetLevelDetails newFleet)
            {
                SelectedFleet = newFleet;
                SelectedFleet.IsExpanded = true;
            }
        }

        /// <summary>
        /// Collapses every office row whose Id differs from item's; the matching row's own flag is
        /// not touched. For example, with rows of Id 1, 2 and 3 and an item of Id 2, rows 1 and 3
        /// are collapsed and row 2 keeps its state. A null item collapses all rows, and a null list
        /// does nothing.
        /// </summary>
        private void ChangeIsExpanded(OfficeMatrixFleet item)
        {
            if (OfficeDetailsList != null)
            {
                if (item != null)
                {
                    foreach (var i in OfficeDetailsList.Where(x => x.Id != item.Id))
                        i.IsExpanded = false;
                }
                else
                {
                    foreach (var i in OfficeDetailsList)
                        i.IsExpanded = false;
                }
            }
        }

        /// <summary>
        /// Fleet-row counterpart of ChangeIsExpanded over OfficeChildItems, keyed by FleetCellId. A
        /// null item collapses every row.
        /// </summary>
        private void ChangeFleetIsExpanded(FleetLevelDetails item)
        {
            if (OfficeChildItems != null)
            {
                if (item != null)
                {
                    foreach (var i in OfficeChildItems.Where(x => x.FleetCellId != item.FleetCellId))
                        i.IsExpanded = false;
                }
                else
                {
                    foreach (var i in OfficeChildItems)
                        i.IsExpanded = false;
                }
            }
        }

        /// <summary>
        /// Opens the inspection module for the clicked vessel over the last six months. It selects
        /// the overview tab, the oil major vetting observation type, and the rejection action type,
        /// which is the only thing that sets this apart from NavigateOilMajorVetting. The null
        /// check after the cast can never fail once the type check has passed.
        /// </summary>
        private void NavigateOilMajorVettingRejection(object parameter)
        {
            if (parameter is VesselLevelDetails)
            {                
                var selectedItemVessel = parameter as VesselLevelDetails;
                if (selectedItemVessel != null)
                {
                    // This vessel menu item goes in as the inspection filter, alongside the raw
                    // VesselId.
                    UserMenuItem item = new UserMenuItem
                    {
                        UserMenuItemType = UserMenuItemType.Vessel,
                        DisplayText = selectedItemVessel.Vessel,
                        Identifier = selectedItemVessel.VesselId
                    };
                    var parameters = new InspectionsStartParameters()
                    {
                        FromDate = DateTime.Now.AddMonths(-6),
                        ToDate = DateTime.Now,
                        VesselId = selectedItemVessel.VesselId,
                        Filter = item,
                        SelectedTab = nameof(InspectionViewModels.OverviewViewModel),
                        InspectionTypeId = InspectionTypes.Oil_Major_Vetting_Observation_Report.GetKeyValue(),
                        OMAId = InspectionOMVActionType.Rejection.GetKeyValue()
                    };
                    VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(parameters);
                }
            }
        }

        /// <summary>
        /// Sends the port state control inspection type over a three-month window. It selects the
        /// findings tab through IsFindingTabSelected rather than by naming a tab.
        /// </summary>
        private void NavigatePSCDetention(object parameter)
        {
            if (parameter is VesselLevelDetails)
            {
                var selectedItemVessel = parameter as VesselLevelDetails;
                if (selectedItemVessel != null)
                {
                    UserMenuItem item = new UserMenuItem
                    {
                        UserMenuItemType = UserMenuItemType.Vessel,
                        DisplayText = selectedItemVessel.Vessel,
                        Identifier = selectedItemVessel.VesselId
                    };

                    var parameters = new InspectionsStartParameters()
                    {
                        FromDate = DateTime.Now.AddMonths(-3),
                        ToDate = DateTime.Now,
                        VesselId = selectedItemVessel.VesselId,
                        Filter = item,
                        IsFindingTabSelected = true,
                        InspectionTypeId = InspectionTypes.PSC_Inspection_Report.GetKeyValue()
                    };
                    VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(parameters);
                }
            }
        }

        /// <summary>
        /// Opens the crew list for the vessel by id and name, with no date range.
        /// </summary>
        private void NavigateOverdueRelief(object parameter)
        {
            if(parameter is VesselLevelDetails)
            {
                var selectedItemVessel = parameter as VesselLevelDetails;
                if(selectedItemVessel != null)
                {
                    VMService.ModuleNavigationService.Crew.CrewListStartView(selectedItemVessel.VesselId, selectedItemVessel.Vessel);
                }
            }
        }

        /// <summary>
        /// Passes the vessel and a three-month window as a string-keyed dictionary to the voyage
        /// reporting landing page. No null check is needed after the cast, because the type check
        /// guarantees a non-null value.
        /// </summary>
        private void NavigateFuelEfficiency(object parameter)
        {
            if (parameter is VesselLevelDetails)
            {
                var selectedItemVessel = parameter as VesselLevelDetails;
                var navigationDictionary = new Dictionary<string, object>
                {
                    { "VesselId", selectedItemVessel.VesselId },
                    { "VesselName", selectedItemVessel.Vessel },
                    { "FromDate", DateTime.Now.AddMonths(-3) },
                    { "ToDate", DateTime.Now }
                };
                VMService.ModuleNavigationService.TechnicalManagerDashboardNavigation.OpenVoyageReportingLandingPage(navigationDictionary);
            }
        }

        /// <summary>
        /// The start and end dates are both the moment of the click, so the request carries a
        /// zero-length range together with the vessel menu item.
        /// </summary>
        private void NavigateCarbonDioxideEmmission(object parameter)
        {
            if (parameter is VesselLevelDetails)
            {
                var selectedItemVessel = parameter as VesselLevelDetails;
                var request = new VesselDischargeRequest()
                {
                    Item = new UserMenuItem() {  Identifier = selectedItemVessel.VesselId, DisplayText = selectedItemVessel.Vessel, UserMenuItemType = UserMenuItemType.Vessel },
                    StartDate = System.DateTime.Now,
                    EndDate = System.DateTime.Now
                };
                VMService.ModuleNavigationService.TechnicalManagerDashboardNavigation.OpenEnvironmentalManagementLandingPage(request);
            }
        }

        /// <summary>
        /// Uses the constructor form of InspectionsStartParameters with a four-month window, then
        /// adds the overdue filter, the Inter_Consolidation inspection type and the findings tab
        /// flag through the initializer.
        /// </summary>
        private void NavigateOverdueInspections(object parameter)
        {
            if (parameter is VesselLevelDetails)
            {
                var selectedItemVessel = parameter as VesselLevelDetails;
                if (selectedItemVessel != null)
                {
                    UserMenuItem menuItem = new UserMenuItem
                    {
                        UserMenuItemType = UserMenuItemType.Vessel,
                        DisplayText = selectedItemVessel.Vessel,
                        Identifier = selectedItemVessel.VesselId
                    };

                    VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(new InspectionsStartParameters(startDate: DateTime.Now.AddMonths(-4), endDate: DateTime.Now, selectedItemVessel.VesselId, userMenuItem: menuItem) { InspectionFilter = InspectionsFilter.Overdue, InspectionTypeId = InspectionTypes.Inter_Consolidation.GetKeyValue(), IsFindingTabSelected = true });
                }
            }
        }

        /// <summary>
        /// Same dictionary shape and three-month window as NavigateFuelEfficiency, but the target
        /// is the HazOcc landing page.
        /// </summary>
        private void NavigateLostTimeInjury(object parameter)
        {
            if (parameter is VesselLevelDetails)
            {
                var selectedItemVessel = parameter as VesselLevelDetails;
                var navigationDictionary = new Dictionary<string, object>
                {
                    { "VesselId", selectedItemVessel.VesselId },
                    { "VesselName", selectedItemVessel.Vessel },
                    { "FromDate", DateTime.Now.AddMonths(-3) },
                    { "ToDate", DateTime.Now }
                };
                VMService.ModuleNavigationService.TechnicalManagerDashboardNavigation.NavigateHazoccLandingPage(navigationDictionary);
            }
        }

        private void NavigateProcurementAndBudget(object parameter)
        {
        }

        /// <summary>
        /// For a vessel row, it opens the planned maintenance work basket filtered to Criticality
        /// 1, with both dates set to now.
        /// </summary>
        private void NavigateCriticalPMS(object parameter)
        {
            var dataset = new WorkBasketDetailRequest();
            if(parameter is VesselLevelDetails)
            {
                var selectedItemVessel = parameter as VesselLevelDetails;
                var vessel = GetSelectedVesselMenuItem(selectedItemVessel);
                var filter = new WorkBasketDetailRequest() { Criticality = 1, FromDate = DateTime.Now, ToDate = DateTime.Now };
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkBasket(vessel,filter);
            }
        }

        /// <summary>
        /// Returns null when no vessel is given, so callers can pass that null straight on as the
        /// vessel argument.
        /// </summary>
        private UserMenuItem GetSelectedVesselMenuItem(VesselLevelDetails selectedVessel)
        {
            if(selectedVessel != null)
            {
                return new UserMenuItem() { DisplayText = selectedVessel.Vessel, Identifier = selectedVessel.VesselId, UserMenuItemType = UserMenuItemType.Vessel };
            }
            return null;
        }

        /// <summary>
        /// Opens an external website through the operating system's default handler. The parameter
        /// is ignored, so this works with any row or with none.
        /// </summary>
        private void NavigateRightShip(object parameter)
        {
            System.Diagnostics.Process.Start("https://www.rightship.com/");
        }

        /// <summary>
        /// Opens the voyage list for the last three months. The vessel id is set both inside
        /// VesselDetail, along with the name, and on VesselId itself.
        /// </summary>
        private void NavigateOffhireDays(object parameter)
        {
            if (parameter is VesselLevelDetails)
            {
                var selectedItemVessel = parameter as VesselLevelDetails;
                VMService.ModuleNavigationService.VoyageReporting.NavigateStart(new Common.ModuleNavigation.VoyageReporting.VoyageListParameter()
                {
                    FilterStartDate = DateTime.Now.AddMonths(-3),
                    FilterEndDate = DateTime.Now,
                    VesselDetail = new VesselPreview
                    {
                        Id = selectedItemVessel.VesselId,
                        Name = selectedItemVessel.Vessel
                    },
                    VesselId = selectedItemVessel.VesselId
                });
            }
        }

        /// <summary>
        /// Builds an incident filter for this one vessel over the last three months. It fills the
        /// IncidentFilter that HazOcsParameter supplies instead of assigning a new filter.
        /// </summary>
        private void NavigateSeriousIncident(object parameter)
        {
            if (parameter is VesselLevelDetails)
            {
                var selectedItemVessel = parameter as VesselLevelDetails;
                if (selectedItemVessel != null)
                {
                    var parameters = new HazOcsParameter();
                    parameters.IncidentFilter.StartDateTime = DateTime.Now.AddMonths(-3);
                    parameters.IncidentFilter.EndDateTime = DateTime.Now;
                    parameters.IncidentFilter.VesselIds = new List<string> { selectedItemVessel.VesselId };
                    // Restricts incident severity to these two fixed codes. These are the codes
                    // the HazOcs navigation receives as they stand.
                    parameters.IncidentFilter.IncidentSeverity = new List<string> { "INCMAN000004", "INCMAN000002" };
                    VMService.ModuleNavigationService.HazOcs.NavigateVesselStartExisting(parameters);
                }
            }
        }

        /// <summary>
        /// Same as NavigateOilMajorVettingRejection but without OMAId, so the inspection list is
        /// not narrowed to rejections.
        /// </summary>
        private void NavigateOilMajorVetting(object parameter)
        {
            if (parameter is VesselLevelDetails)
            {
                var selectedItemVessel = parameter as VesselLevelDetails;
                if (selectedItemVessel != null)
                {
                    UserMenuItem item = new UserMenuItem
                    {
                        UserMenuItemType = UserMenuItemType.Vessel,
                        DisplayText = selectedItemVessel.Vessel,
                        Identifier = selectedItemVessel.VesselId
                    };
                    var parameters = new InspectionsStartParameters()
                    {
                        FromDate = DateTime.Now.AddMonths(-6),
                        ToDate = DateTime.Now,
                        VesselId = selectedItemVessel.VesselId,
                        Filter = item,
                        SelectedTab = nameof(InspectionViewModels.OverviewViewModel),
                        InspectionTypeId = InspectionTypes.Oil_Major_Vetting_Observation_Report.GetKeyValue()
                    };
                    VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(parameters);
                }
            }
        }

        /// <summary>
        /// Port state control over three months like NavigatePSCDetention, but it opens the
        /// findings tab by naming it in SelectedTab.
        /// </summary>
        private void NavigatePortStateControlDefiences(object parameter)
        {
            if (parameter is VesselLevelDetails)
            {
                var selectedItemVessel = parameter as VesselLevelDetails;
                if (selectedItemVessel != null)
                {
                    UserMenuItem item = new UserMenuItem
                    {
                        UserMenuItemType = UserMenuItemType.Vessel,
                        DisplayText = selectedItemVessel.Vessel,
                        Identifier = selectedItemVessel.VesselId
                    };
                    var parameters = new InspectionsStartParameters()
                    {
                        FromDate = System.DateTime.Now.AddMonths(-3),
                        ToDate = System.DateTime.Now,
                        VesselId = selectedItemVessel.VesselId,
                        Filter = item,
                        SelectedTab = nameof(InspectionViewModels.FindingsTabViewModel),
                        InspectionTypeId = InspectionTypes.PSC_Inspection_Report.GetKeyValue()
                    };
                    VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(parameters);
                }
            }
        }

        /// <summary>
        /// Loads the next level of rows for a clicked parent. An OfficeMatrixFleet fetches its
        /// fleet cells by office into OfficeChildItems, and a FleetLevelDetails fetches its vessels
        /// by fleet cell id into FleetChildItems. Both calls share the current cancellation token.
        /// The busy marker is added first and removed in finally, so it stays balanced whether the
        /// call succeeds, throws or returns early.
        /// </summary>
        private async void FetchChilds(object parentParameter)
        {
            AddIsBusy();
            try
            {
                if (parentParameter != null)
                {
                    if (parentParameter is OfficeMatrixFleet)
                    {
                        var item = parentParameter as OfficeMatrixFleet;
                        var data = await VMService.DataService.TechnicalManagerDashboardService.GetOltFleetCellPerformanceByOffice(item.Office, GetCurrentCancellationToken());
                        OfficeChildItems = data;
                    }
                    else if (parentParameter is FleetLevelDetails)
                    {
                        var item = parentParameter as FleetLevelDetails;
	                    var data = await VMService.DataService.TechnicalManagerDashboardService.GetOltFleetCellVesselPerformanceByFleetCell(item.FleetCellId, GetCurrentCancellationToken());
                        FleetChildItems = data;
                    }
                    // OfficeDetailsList is re-announced so the office grid rebinds and shows the
                    // new child rows. This is raised for any non-null parameter, even one of an
                    // unrecognised type.
                    RaisePropertyChanged(() => OfficeDetailsList);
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
    }
}
