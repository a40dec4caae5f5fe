/*
 * Handles the environmental management landing page's refresh, its loaded/ballast/all discharge
 * tabs, the side list filter and the event-aggregator reactions. RefreshAsync turns a string
 * parameter into _navigationParam, then InitialiseSideListFilter builds or updates SideFilter,
 * then events and logbook status colours load together, and vessel details load last when the side
 * filter has vessels. The tab methods rebuild _filteredEmissionDischargeList from
 * _emissionDischargeList and bind it to DischargeDetails. The methods share state through fields
 * such as _navigationParam, _vesselId, SelectedVessel, _currentDetail and the filtered list, and
 * each load takes its token from GetCurrentCancellationToken.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.EnviromentalManagement;
using Telerik.Windows.Controls.Navigation;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.EnvironmentManagement;
using EvraTo.Framework.Common.Module;
namespace EvraTo.Framework.EnvironmentalManagement.ViewModel
{
    public partial class LandingPageViewModel : BaseNavigationViewModel
    {
        #region NavigateMethods
        private void NavigateLogbookSetup()
        {
            // When no side filter exists yet, the null-conditional passes a null menu item to the
            // logbook setup navigation.
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToLogbookSetupView(SideFilter?.SelectedMenuItem);
        }

        #endregion

        #region Overrides

        public override void RaiseCommandChanges()
        {
            // The null check skips the refresh command when it has not been assigned, so only the
            // base commands are raised.
            if (_refreshCommand != null)
            {
                _refreshCommand.RaiseCanExecuteChanged();
            }
          
            base.RaiseCommandChanges();
        }
        public override async Task RefreshAsync(object parameter)
        {
            // Only a string parameter is transformed; a null or other argument, as the refresh
            // command passes, keeps the previous _navigationParam and its vessel header flag.
            if (parameter is string)
            {
                _navigationParam = await ViewModelLocator.ParameterTransform.Transform(parameter);
                if (_navigationParam != null && !string.IsNullOrWhiteSpace(_navigationParam.VesselId))
                {
                    // The flag is set once a non-blank vessel id arrives and is not cleared
                    // anywhere in this method.
                    _isVesselHeaderRequired = true;
                }
            }

            // The side filter has to exist before the vessel check below reads SideFilter.Vessels;
            // in vessel view this call already loads the vessel's details and header.
            await InitialiseSideListFilter();
            var token = GetCurrentCancellationToken();

            // Both listings share one token and run at the same time; the method waits until both
            // have finished.
            await Task.WhenAll(
                     GetEventsListing(token),
                     GetLogbookStatusColorList(token)
                     );
            // Vessel details are loaded only once the side filter has produced a vessel list;
            // otherwise the refresh ends after the listings.
            if (SideFilter != null && SideFilter.Vessels != null)
            {
                await SetVesselEnviromentManagementDetailsAsync(parameter, token);

            }
        }

        #endregion

        #region Display Tabs
        private void AttachmentOutstanding()
        {
            // Each call flips the column, so two calls bring it back to where it started.
            ShowAttachmentRequiredColumn = !ShowAttachmentRequiredColumn;
        }


        private void ShowLoaded()
        {
            // Any open action panels on the vessel rows are closed before the tab changes, so none
            // stays open over rows that are about to be rebuilt.
            if (VesselEnviromentManagementDischargeDetails != null && VesselEnviromentManagementDischargeDetails.Any(x => x.IsActionsOpen))
            {
                VesselEnviromentManagementDischargeDetails.Where(x => x.IsActionsOpen).ToList().ForEach(x => x.IsActionsOpen = false);
            }
            // Exactly one of the three tab flags ends up true.
            AllSelected = false;
            LoadedSelected = true;
            BallastSelected = false;
            if (_filteredEmissionDischargeList != null)
            {
                // The previous filtered collection is cleaned up and released before a new one
                // replaces it.
                _filteredEmissionDischargeList.Cleanup();
                _filteredEmissionDischargeList = null;
            }

            _filteredEmissionDischargeList = new EmissionDetailCollection(NavigationContext);
            // DischargeDetails is pointed at the new, still empty collection, and the matching
            // rows are then added to that same instance.
            DischargeDetails = _filteredEmissionDischargeList;

            // When the source list has not been loaded, the tab shows an empty collection.
            if (_filteredEmissionDischargeList != null && _emissionDischargeList !=null)
            {           
                // Keeps only rows whose VoyageType equals the key value of PosType.Loading; a row
                // carrying the ballast key is left out.
                _filteredEmissionDischargeList.AddRange(_emissionDischargeList.Where(x=>x.VoyageType == EnumsHelper.GetKeyValue(PosType.Loading)).ToList());
            }

        }


        private void ShowBallast()
        {
            if (VesselEnviromentManagementDischargeDetails != null && VesselEnviromentManagementDischargeDetails.Any(x => x.IsActionsOpen))
            {
                VesselEnviromentManagementDischargeDetails.Where(x => x.IsActionsOpen).ToList().ForEach(x => x.IsActionsOpen = false);
            }
            AllSelected = false;
            LoadedSelected = false;
            BallastSelected = true;
            if (_filteredEmissionDischargeList != null)
            {
                _filteredEmissionDischargeList.Cleanup();
                _filteredEmissionDischargeList = null;
            }

            _filteredEmissionDischargeList = new EmissionDetailCollection(NavigationContext);
            DischargeDetails = _filteredEmissionDischargeList;


            if (_filteredEmissionDischargeList != null && _emissionDischargeList != null)
            {
                // Same filter as the loaded tab, matched against the key value of PosType.Ballast
                // instead.
                _filteredEmissionDischargeList.AddRange(_emissionDischargeList.Where(x => x.VoyageType == EnumsHelper.GetKeyValue(PosType.Ballast)).ToList());
            }
           

        }


        private void ShowAll()
        {
            if (VesselEnviromentManagementDischargeDetails != null && VesselEnviromentManagementDischargeDetails.Any(x => x.IsActionsOpen))
            {
                VesselEnviromentManagementDischargeDetails.Where(x => x.IsActionsOpen).ToList().ForEach(x => x.IsActionsOpen = false);
            }
            AllSelected = true;
            LoadedSelected = false;
            BallastSelected = false;
            if (_filteredEmissionDischargeList != null)
            {
                _filteredEmissionDischargeList.Cleanup();
                _filteredEmissionDischargeList = null;
            }

            _filteredEmissionDischargeList = new EmissionDetailCollection(NavigationContext);
            DischargeDetails = _filteredEmissionDischargeList;

            if (_filteredEmissionDischargeList != null && _emissionDischargeList != null)
            {
                // The all tab copies every source row whatever its voyage type.
                _filteredEmissionDischargeList.AddRange(_emissionDischargeList.ToList());
            }
          
        }

        #endregion

        #region Refresh
        private bool CanRefreshPageDetails()
        {
            // Refresh is enabled only when a side filter exists and at least one vessel discharge
            // detail is loaded; an empty list disables it.
            return SideFilter != null && VesselEnviromentManagementDischargeDetails != null && VesselEnviromentManagementDischargeDetails.Any();
        }
        private void RefreshPageDetails()
        {
            // Passing null keeps the current navigation parameter; the refresh is started and not
            // awaited.
            RefreshAsync(null);
        }

        private void RefreshLandingPage(bool obj)
        {
            // The bool argument is ignored; it triggers the same refresh as the command.
            RefreshAsync(null);
        }

        private bool CanSetupDetails()
        {
            return true;
        }
        private void SetupDetails()
        {
            // The vessel id comes from the first loaded detail and is null when the list is null
            // or empty.
            var navigatinParameter = new EnvironmentalManagementParameter()
            {
                VesselId = (VesselEnviromentManagementDischargeDetails != null && VesselEnviromentManagementDischargeDetails.Any() ? VesselEnviromentManagementDischargeDetails.FirstOrDefault().VesselId : null),

            };
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEventTypeView(NavigationContext, navigatinParameter, "EventLogbookSetupNavigationView");
        }

        #endregion

        #region EventAggregator

        private void OnEnvironmentalManagementLandingPageHideRowDetails(string vesselId)
        {
            // The vesselId argument is not used; the currently shown detail is passed back to
            // DisplayDischargeDetails.
            if (_currentDetail != null)
            {
                DisplayDischargeDetails(_currentDetail);
            }
        }

        private void OnEnviromentManagementDischargeDetail(string vesselId)
        {
            // Messages for a vessel that is not among the loaded details are ignored.
            if (VesselEnviromentManagementDischargeDetails != null && VesselEnviromentManagementDischargeDetails.Any()
                && VesselEnviromentManagementDischargeDetails.Select(obj => obj.VesselId).Contains(vesselId))
            {
                if (_currentDetail != null)
                {
                    DisplayDischargeDetails(_currentDetail);
                }
                // The single-vessel update is started without waiting, so this handler returns
                // before the data arrives.
                _ = UpdateEnviromentManagementDetailForSingleVesselAsync(vesselId);
            }
        }
        #endregion
      
        private MenuItem GetOtherFiltersMenus()
        {
            // Builds a parent menu item holding a single toggle; checking or unchecking it stores
            // the state in AttachmentFilterSelected and reloads the vessel details with a current
            // token.
            MenuItem parentMenuItem = null;
            MenuItemToggleButton attachmentFilterToggle = null;
            Action<MenuItem, bool> onAttachmentFilterChecked = (menuItem, isChecked) =>
            {
                AttachmentFilterSelected = isChecked;
                _ = SetVesselEnviromentManagementDetailsAsync(null, GetCurrentCancellationToken());
            };
            attachmentFilterToggle = new MenuItemToggleButton("Attachment O/S", "AttachmentGeometry", onAttachmentFilterChecked)
            {
                DisplaySize = DisplaySize.SingleLine,
            };

            var otherFiltersMenuItems = new List<MenuItem>() {
                attachmentFilterToggle,
            };
            parentMenuItem = new MenuItem();
            parentMenuItem.Items.AddRange(otherFiltersMenuItems);
            return parentMenuItem;
        }
        /// <summary>
        /// Initialize the side list / vessel items.
        /// </summary>
        private async Task InitialiseSideListFilter()
        {
            // Vessel view takes the vessel from the module service, while office view takes the
            // navigation parameter's menu item or falls back to the Responsibilities programme
            // item.
            if (IsVesselView)
            {
                if (SideFilter == null)
                {
                    // The filter handler is attached only when the side filter is created, so
                    // later refreshes do not attach it a second time.
                    SideFilter = new SideFilterViewModel(NavigationContext);
                    SideFilter.ApplyFilterAction += () =>
                     {
                         var token = GetCurrentCancellationToken();
                         _ = SetVesselEnviromentManagementDetailsAsync(null, token);
                     };
                }
                // With no vessel id from the module service, neither the details nor the header
                // are loaded here.
                if (VMService.ModuleService.VesselDetails != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselDetails.VesselId))
                {
                    _vesselId = VMService.ModuleService.VesselDetails.VesselId;
                    _selectedVessel = new UserMenuItem() { Identifier = _vesselId, UserMenuItemType = UserMenuItemType.Vessel };
                    SideFilter.SelectedMenuItem = _selectedVessel;

                    AddIsBusy();
                    CancellationToken canceltoken = GetCurrentCancellationToken();
                    // The vessel details and the header load together under one token, with the
                    // page marked busy around them.
                    await Task.WhenAll(
                    SetVesselEnviromentManagementDetailsAsync(null, canceltoken),
                    GetVesselHeaderDetail(_vesselId, canceltoken)
                    );
                    // The next position follows the header, whose vessel name it shows when no
                    // position is found.
                    await GetVesselPositionAsync(canceltoken);
                    RemoveIsBusy();
                }
            }
            else
            {
                if (SideFilter == null)
                {
                    SideFilter = new SideFilterViewModel(NavigationContext);
                    if (SideFilter != null)
                    {
                        // A menu item from the navigation parameter takes precedence over the
                        // default selection.
                        if (_navigationParam != null && _navigationParam.MenuItem != null)
                        {
                            SelectedVessel = _navigationParam.MenuItem;
                            SideFilter.SelectedMenuItem = _navigationParam.MenuItem;
                        }
                        else if (SideFilter.Vessels != null && SideFilter.SelectedMenuItem == null)
                        {
                            // The default is a programme item with no identifier, so no single
                            // vessel is marked as selected.
                            SelectedVessel = new UserMenuItem() { UserMenuItemType = UserMenuItemType.Programme, DisplayText = "Responsibilities" };
                            SideFilter.SelectedMenuItem = SelectedVessel;
                            IsVesselSelected = false;
                        }
                    }

                    // The handler picks one case. With no menu item selected it falls back to
                    // Responsibilities without reloading. With a vessel list entry selected it
                    // prefers the lookup's selection and reloads. With a vessel-type menu item
                    // selected it reloads only when the identifier differs from the current
                    // vessel's.
                    SideFilter.ApplyFilterAction += () =>
                    {
                        CancellationToken token = GetCurrentCancellationToken();
                        if (SideFilter != null)
                        {
                            if (SideFilter.Vessels != null && SideFilter.SelectedMenuItem == null)
                            {
                                SelectedVessel = new UserMenuItem() { UserMenuItemType = UserMenuItemType.Programme, DisplayText = "Responsibilities" };
                                IsVesselSelected = false;
                            }
                            else if (SideFilter.Vessels != null && SideFilter.Vessels.SelectedItem != null
                                && SideFilter.Vessels.SelectedItem.Entity != null)
                            {
                                SideFilter.IsVesselsOpen = false;
                                if (SideFilter.VesselLookup.SelectedItem != null)
                                {
                                    // The display text joins the vessel name and accounting
                                    // company id with " - ", for example a name "X" with company
                                    // "Y" gives "X - Y".
                                    SelectedVessel = new UserMenuItem()
                                    {
                                        DisplayText = SideFilter.VesselLookup.SelectedItem.Entity.VesselName + " - " + SideFilter.VesselLookup.SelectedItem.Entity.AccountingCompanyId,
                                        Identifier = SideFilter.VesselLookup.SelectedItem.Entity.VesselId,
                                        UserMenuItemType = UserMenuItemType.Vessel
                                    };
                                    IsVesselSelected = true;
                                    _vesselId = SideFilter.VesselLookup.SelectedItem.Entity.VesselId;
                                }
                                else
                                {
                                    SelectedVessel = SideFilter.Vessels.SelectedItem.Entity;
                                    // A blank identifier marks the entry as no specific vessel;
                                    // IsVesselSelected becomes false, while _vesselId keeps its
                                    // previous value.
                                    if (!string.IsNullOrWhiteSpace(SideFilter.Vessels.SelectedItem.Entity.Identifier))
                                    {
                                        IsVesselSelected = true;
                                        _vesselId = SideFilter.Vessels.SelectedItem.Entity.Identifier;
                                    }
                                    else
                                    {
                                        IsVesselSelected = false;
                                    }
                                }
                                _ = SetVesselEnviromentManagementDetailsAsync(null, token);
                            }
                            else if (SideFilter.SelectedMenuItem != null
                                     && Equals(SideFilter.SelectedMenuItem.UserMenuItemType, UserMenuItemType.Vessel))
                            {
                                SideFilter.IsVesselsOpen = false;
                                // Selecting the vessel that is already shown does nothing, so an
                                // unchanged selection causes no reload.
                                if (!Equals(SideFilter.SelectedMenuItem.Identifier, SelectedVessel.Identifier))
                                {
                                    SelectedVessel = SideFilter.SelectedMenuItem;
                                    if (!string.IsNullOrWhiteSpace(SelectedVessel.Identifier))
                                    {
                                        IsVesselSelected = true;
                                        _vesselId = SelectedVessel.Identifier;
                                    }
                                    else
                                    {
                                        IsVesselSelected = false;
                                    }
                                    _ = SetVesselEnviromentManagementDetailsAsync(null, token);
                                }
                            }
                        }
                    };
                }
                else if (_navigationParam != null && _navigationParam.MenuItem != null && SideFilter != null)
                {
                    // The side filter already exists here, so only the navigation parameter's item
                    // is applied again and no handler is added.
                    SelectedVessel = _navigationParam.MenuItem;
                    SideFilter.SelectedMenuItem = _navigationParam.MenuItem;
                }
            }


            // Office setup is shown only outside vessel view and only when the module's security
            // key grants permission.
            IsOfficeSetupVisible = !IsVesselView && VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "1144A5AF-B6FE-4A5A-9CEF-0F1590D4EB30").Permission;
        }

   
        private async Task GetVesselHeaderDetail(string vesselId, CancellationToken cancelToken)
        {
            // A cancelled request is swallowed and leaves vesselDetail null, which leads to the
            // fallback branch below.
            VesselPreview vesselDetail = null;
            try
            {
                vesselDetail =
                        await VMService.DataService.VesselServiceCoreAPI.GetVesselHeaderDetail(vesselId,
                        cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            if (vesselDetail != null)
            {
                // The identifier comes from the module service's vessel details, not from the
                // vesselId argument, and is null when those details are missing.
                SelectedVessel = new UserMenuItem() { UserMenuItemType = UserMenuItemType.Vessel, DisplayText = vesselDetail.Name, Identifier = VMService.ModuleService.VesselDetails != null ? VMService.ModuleService.VesselDetails.VesselId : null };
            }
            else
            {
                // Without header data the item has no display text, only the vessel identifier.
                SelectedVessel = new UserMenuItem() { UserMenuItemType = UserMenuItemType.Vessel, Identifier = VMService.ModuleService.VesselDetails != null ? VMService.ModuleService.VesselDetails.VesselId : null };
            }

        }
        private async Task GetEnvironmentalManagerAttributeListing(CancellationToken token)
        {
            List<EnvironmentalManagerAttributeLookup> _attributeList = null;
            // The old lookup collection is cleaned up and cleared before the request, so it stays
            // null if the request is cancelled or returns nothing.
            if (LogbookTypeList != null)
            {
                LogbookTypeList.Cleanup();
                LogbookTypeList = null;
            }
            AddIsBusy();
            try
            {
                // Both the logbook type and logbook status attributes are requested in one call.
                _attributeList = await VMService.DataService.VesselEnvManService.GetEnvironmentalManagerAttributeLookup(new List<EnvironmentAttributeLookup> { EnvironmentAttributeLookup.LogbookType, EnvironmentAttributeLookup.LogbookStatus }, token);
            }

            catch (OperationCanceledException)
            {
            }
            finally
            {
                // The busy marker is removed in finally, so it is released whether the request
                // completes, is cancelled or throws.
                RemoveIsBusy();
            }
            if (_attributeList != null)
            {
                if (_attributeList.Any())
                {
                    // Items are ordered by SortOrder, and each wrapper's NavigateEnvManager opens
                    // the environmental management detail.
                    LogbookTypeList = new SpecialisedObservableCollection<EnvironmentalManagerAttributeLookupViewModel>(NavigationContext, _attributeList.OrderBy(y => y.SortOrder).Select(x => new EnvironmentalManagerAttributeLookupViewModel(x, NavigationContext, false)
                    {
                        NavigateEnvManager = NavigateToEnviromentManagmentDetail
                    }));
                }
            }

        }
    }

}
