/*
 * Works out which side-filter selection is active, refreshes one vessel's discharge statistics,
 * and tracks which vessel row and discharge detail are expanded. GetMenuType turns the side
 * filter's selection into a menu type string through FindSelectedItemType.
 * UpdateEnviromentManagementDetailForSingleVesselAsync fetches one vessel's statistics and swaps
 * the new row into VesselEnviromentManagementDischargeDetails at the old row's position. Each
 * row's action command calls DisplayDischargeDetails. That method uses
 * CanFetchEnviromentManagmentDetail to toggle selection and arrow flags through the shared fields
 * _previousVesId, _currentDetail and _selectedVesselEnviromentManagementDetails before it loads
 * details.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Marine.EnvironmentManager;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.EnvironmentManagement;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.EnviromentalManagement;
using VesselDischargeResponseViewModel = EvraTo.Framework.Common.Module.ViewModel.EnvironmentManagement.VesselDischargeResponseViewModel;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel
{
    public partial class LandingPageViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Returns the selected menu item's identifier only when that item is not a vessel. A
        /// selected vessel, no selected item or no side filter gives an empty string.
        /// </summary>
        private string GetFleetId()
        {
            if (SideFilter != null && SideFilter.SelectedMenuItem != null && SideFilter.SelectedMenuItem.UserMenuItemType != UserMenuItemType.Vessel)
            {
                return SideFilter.SelectedMenuItem.Identifier;
            }
            return string.Empty;
        }

        /// <summary>
        /// Resolves the kind of the current selection by checking in order: a selected vessel menu
        /// item, then a selected top-level entry in Vessels (or SelectedVessel when Vessels is
        /// empty), then a selected child, then a selected grandchild. For a child or grandchild,
        /// the owning top-level entry's type is returned. Undefined results when nothing matches.
        /// </summary>
        private UserMenuItemType FindSelectedItemType()
        {
            var currentUserMenuItemType = UserMenuItemType.Undefined;
            //If vessel is selected, menuType will be root
            if (SideFilter != null && SideFilter.SelectedMenuItem != null && SideFilter.SelectedMenuItem.UserMenuItemType == UserMenuItemType.Vessel)
            {
                currentUserMenuItemType = SideFilter.SelectedMenuItem.UserMenuItemType;
            }
            else if (SideFilter != null && SideFilter.Vessels != null &&
                     (SideFilter.Vessels.Any(x => x.IsSelected) || SideFilter.Vessels.Count == 0))
            {
                // When the vessel list is empty, SelectedVessel's type is used. If SelectedVessel
                // is also null, the result stays Undefined.
                if (SideFilter.Vessels.Count == 0 && SelectedVessel != null)
                {
                    currentUserMenuItemType = SelectedVessel.UserMenuItemType;
                }
                else if (SideFilter.Vessels.Any(x => x.IsSelected))
                {
                    // When several top-level entries are selected, the first in list order wins.
                    currentUserMenuItemType = SideFilter.Vessels.Where(x => x.IsSelected).Select(x => x.Entity.UserMenuItemType).First();
                }

            }
            else if (SideFilter != null && SideFilter.Vessels != null)
            {
                // Reached only when Vessels is non-empty and no top-level entry is selected.
                // Children of every entry are searched before any grandchildren.
                foreach (var f in SideFilter.Vessels)
                {
                    if (f.Items.Any(x => x.IsSelected))
                    {
                        return f.Entity.UserMenuItemType;
                    }
                }
                foreach (var f in SideFilter.Vessels)
                {
                    foreach (var m in f.Items)
                    {
                        // Grandchild lists may be null, so they are checked before searching.
                        if (m.Items != null && m.Items.Any(x => x.IsSelected))
                        {
                            return f.Entity.UserMenuItemType;
                        }
                    }
                }
            }

            return currentUserMenuItemType;
        }

        private string GetMenuType()
        {
            var vesselUserMenuItemType = FindSelectedItemType();
            // The mapping from item type to string is done by
            // SharedFunctions.GetSelectedUserMenuType.
            var menuType = SharedFunctions.GetSelectedUserMenuType(vesselUserMenuItemType);
            return menuType;
        }

        private async Task UpdateEnviromentManagementDetailForSingleVesselAsync(string vesselId)
        {
        
            // AddIsBusy is paired with RemoveIsBusy in the finally block, so the busy state is
            // released on success, on cancellation and on any other exception.
            AddIsBusy();
            List<VesselDischargeResponse> response=null;
            try
            {
                var token = GetCurrentCancellationToken();

                // Dates are widened to whole days, from midnight of FromDate to 23:59:59 of
                // ToDate. For example, 3 May 14:20 to 5 May 09:00 becomes 3 May 00:00:00 to 5 May
                // 23:59:59. The request targets the vessel alone, with no fleet and an empty menu
                // type.
                var request = new VesselDischargeRequest
                {
                    StartDate = new DateTime(SideFilter.FromDate.Year, SideFilter.FromDate.Month, SideFilter.FromDate.Day),
                    EndDate = new DateTime(SideFilter.ToDate.Year, SideFilter.ToDate.Month, SideFilter.ToDate.Day,23,59,59),
                    Item = new UserMenuItem
                    {
                        Identifier = vesselId,
                        UserMenuItemType = UserMenuItemType.Vessel
                    },
                    VesselId = vesselId,
                    FleetId = null,
                    MenuType = ""
                };

                response = await VMService.DataService.SSMarineAPI.GetVesselDischargeStatistics(request, token);
            }
            catch (OperationCanceledException)
            {
                // A cancelled fetch returns early and leaves the existing row untouched.
                return;
            }
            finally
            {
                RemoveIsBusy();
            }

            // Nothing is replaced unless the response has data and the list already holds rows.
            // Only the first response entry is used.
            if (response != null && response.Any() && VesselEnviromentManagementDischargeDetails != null && VesselEnviromentManagementDischargeDetails.Any())
            {
                var newItem = new VesselDischargeResponseViewModel(response.First(), NavigationContext)
                {
                    DueDate = DateTime.Now
                };
                newItem.ActionCommandMethod = DisplayDischargeDetails;
                
                // The logbook lookups are built as new view models from LogbookTypeList's
                // entities, and each one navigates through NavigateToEnviromentManagmentDetail. If
                // LogbookTypeList is null, the new row gets no lookups.
                newItem.LogbookTypeList = LogbookTypeList != null ?
                    new SpecialisedObservableCollection<EnvironmentalManagerAttributeLookupViewModel>(LogbookTypeList.ToList().Select(x => new EnvironmentalManagerAttributeLookupViewModel(x.Entity, NavigationContext, false)
                    {
                        NavigateEnvManager = NavigateToEnviromentManagmentDetail,
                    })) : null;
                if (newItem.LogbookTypeList != null && newItem.LogbookTypeList.Any())
                {
                    // Each lookup is given the new row's Paramters.
                    newItem.LogbookTypeList.ToList().ForEach(x => x.Paramters = newItem.Paramters);
                }

                // Only a vessel that already has a row is refreshed. A vessel without a row is not
                // added.
                var oldItem = VesselEnviromentManagementDischargeDetails.FirstOrDefault(obj => obj.VesselId == vesselId);
                if (oldItem != null)
                {
                    // Selection is cleared before the old row is cleaned up and removed. The new
                    // row is then inserted at the same index and selected, so list order is
                    // unchanged.
                    SelectedVesselEnviromentManagementDetails = null;
                    int index = VesselEnviromentManagementDischargeDetails.IndexOf(oldItem);
                    oldItem.Cleanup();
                    VesselEnviromentManagementDischargeDetails.Remove(oldItem);
                    VesselEnviromentManagementDischargeDetails.Insert(index, newItem);
                    SelectedVesselEnviromentManagementDetails = newItem;
                    newItem.ActionCommandMethod = DisplayDischargeDetails;
                }
            }

        }

        /// <summary>
        /// Handles a row's discharge action. A stored _actualcurrentDetail first replaces
        /// _currentDetail, so the toggle check compares against it. The sewage and ODS flags are
        /// reset, and VesselId is read from the detail's parameters, giving null if absent. Details
        /// load only when CanFetchEnviromentManagmentDetail returns true.
        /// </summary>
        private void DisplayDischargeDetails(EnvironmentLandingPageDetails details)
        {
            if (_actualcurrentDetail != null)
            {
                _currentDetail = _actualcurrentDetail;
                _actualcurrentDetail = null;
            }
            IsSewage = false;
            IsODS = false;
            var vesselId = details.ParametersData.ContainsKey("VesselId") ? details.ParametersData["VesselId"].ToString() : null;
            var vesselName = details.ParametersData.ContainsKey("VesselName") ? details.ParametersData["VesselName"].ToString() : null;
            if (CanFetchEnviromentManagmentDetail(vesselId, details))
            {
                SetDischargeDetails(vesselId, details);
                
            }
        }

        /// <summary>
        /// Decides whether to load details and updates the selection state as a toggle. Clicking
        /// the same detail of the same vessel again collapses it and returns false. Another detail
        /// of the same vessel moves the arrow and returns true. A different vessel deselects the
        /// previous row, selects the new one and returns true. With no previous vessel, the row is
        /// selected and true is returned.
        /// </summary>
        bool CanFetchEnviromentManagmentDetail(string vesselId, EnvironmentLandingPageDetails details)
        {
            if (!string.IsNullOrEmpty(_previousVesId) && vesselId == _previousVesId && _currentDetail == details)
            {
                // All tracking is cleared here, so the next click goes through the
                // no-previous-vessel branch.
                _currentDetail.ArrowFlag = false;
                _currentDetail = null;
                _previousVesId = null;
                if (SelectedVesselEnviromentManagementDetails != null)
                {
                    _selectedVesselEnviromentManagementDetails.IsEmissionSelected = false;
                    _selectedVesselEnviromentManagementDetails.SetDischargeArrowFlagsFalse();
                    _selectedVesselEnviromentManagementDetails.IsPortRestrictionSelected = false;
                    _selectedVesselEnviromentManagementDetails.IsSelected = false;
                    _selectedVesselEnviromentManagementDetails = null;
                    RaisePropertyChanged(() => SelectedVesselEnviromentManagementDetails);
                }
                return false;
            }
            else if (!string.IsNullOrEmpty(_previousVesId) && vesselId == _previousVesId && _currentDetail != details)
            {
                // If no detail is tracked, the arrow is not moved, but true is still returned.
                if (_currentDetail != null)
                {
                    _currentDetail.ArrowFlag = false;
                    _currentDetail = details;
                    _currentDetail.ArrowFlag = true;
                }
                return true;
            }
            else if (!string.IsNullOrEmpty(_previousVesId) && vesselId != _previousVesId)
            {
                if (_selectedVesselEnviromentManagementDetails != null)
                {
                    _selectedVesselEnviromentManagementDetails.IsEmissionSelected = false;
                    _selectedVesselEnviromentManagementDetails.SetDischargeArrowFlagsFalse();
                    _selectedVesselEnviromentManagementDetails.IsPortRestrictionSelected = false;
                    _selectedVesselEnviromentManagementDetails.IsSelected = false;
                    _selectedVesselEnviromentManagementDetails = null;
                }
                _currentDetail.ArrowFlag = false;
                _currentDetail = null;

                // The row is looked up by id. If none matches, the selection stays null, while
                // _previousVesId and the detail's arrow are still set.
                var current = VesselEnviromentManagementDischargeDetails.FirstOrDefault(detail => detail.VesselId == vesselId);
                _previousVesId = vesselId;
                _selectedVesselEnviromentManagementDetails = current;



                if (current != null)
                {

                    current.IsSelected = true;
                }
                RaisePropertyChanged(() => SelectedVesselEnviromentManagementDetails);
                _currentDetail = details;
                _currentDetail.ArrowFlag = true;
                return true;
            }
            else if (string.IsNullOrEmpty(_previousVesId))
            {
                // First selection after a collapse or at start: the vessel becomes the tracked one
                // and its row, if found, is marked selected.
                var current = VesselEnviromentManagementDischargeDetails.FirstOrDefault(detail => detail.VesselId == vesselId);
                _previousVesId = vesselId;
                _selectedVesselEnviromentManagementDetails = current;
                if (_selectedVesselEnviromentManagementDetails != null)
                {
                    _selectedVesselEnviromentManagementDetails.IsSelected = true;
                }
                RaisePropertyChanged(() => SelectedVesselEnviromentManagementDetails);
                _currentDetail = details;
                if (_currentDetail != null)
                {
                    _currentDetail.ArrowFlag = true;
                }
                return true;
            }
            return false;
        }

        private async Task GetVesselPositionAsync(CancellationToken cancelToken)
        {
            EvraTo.DataServices.Shared.Contracts.Vessel.VesselPosition vesselNextPosition = null;
            try
            {
                // Queries current positions for _vesselId alone and keeps the one with the
                // earliest DateOfArrival. Cancellation leaves the position null.
                vesselNextPosition = (await
                        VMService.DataService.VesselServiceCoreAPI.GetVesselCurrentPositions(new string[] { _vesselId }, cancelToken)).OrderBy(x => x.DateOfArrival)
                    .FirstOrDefault();
            }
            catch (OperationCanceledException) { }
            // With no position, the header's vessel is shown without one.
            VesselNextPosition = vesselNextPosition != null ? new EvraTo.Framework.Common.Module.ViewModel.Vessel.VesselPostionViewModel(vesselNextPosition, NavigationContext) : new EvraTo.Framework.Common.Module.ViewModel.Vessel.VesselPostionViewModel(NavigationContext, _vesselId, SelectedVessel.DisplayText);
        }

    }
}
