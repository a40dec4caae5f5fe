/*
 * Three async helpers load data for a vessel-inspection start screen from remote vessel services
 * and copy the results into view-model state. Each brackets its remote call with AddIsBusy and a
 * RemoveIsBusy in a finally block, so the busy count is restored even when the call throws or is
 * cancelled. One loads a single inspection by id into the selected item and header stats. One
 * decides from a vessel's management dates whether adding an inspection is allowed. One caches the
 * vessel's current fleet mapping in a field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Marine.VesselDashboard;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase.Inspections;

namespace EvraTo.Framework.Inspection.ViewModel.Start
{
    public sealed partial class StartItemsViewModel : SideListViewModel<VesselInspectionItemViewModel>
    {
        /// <summary>
        /// Loads the single inspection matching inspectionId and copies its entity into the
        /// selected item. The previous request token is released before a new one is created, so
        /// this lookup runs under a fresh token.
        /// </summary>
        private async Task GetAndSetEntityDetails(string inspectionId)
        {
            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();

            InspectionsOverviewForVesselsRequest searchParameters = null;
            if (this._searchParameters != null)
            {
                // Copies the current filters, sets all three finding-status flags to true, clears
                // due and overdue with InDays 0, and adds the inspection id. When
                // _searchParameters is null, the criteria stay null and the request is sent
                // without them.
                searchParameters = new InspectionsOverviewForVesselsRequest()
                {
                    OfficeId = _searchParameters.OfficeId,
                    MenuType = _searchParameters.MenuType,
                    FleetId = _searchParameters.FleetId,
                    VesselId = _searchParameters.VesselId,
                    VesselIds = _searchParameters.VesselIds,
                    InspectionTypeIds = _searchParameters.InspectionTypeIds,
                    InspectionFindingTypes = _searchParameters.InspectionFindingTypes,
                    InspectionsFilter = _searchParameters.InspectionsFilter,
                    IsFindingOutstanding = true,
                    IsFindingOverdue = true,
                    IsPendingClosure = true,
                    IsClosed = _searchParameters.IsClosed,
                    IsAllSelected = _searchParameters.IsAllSelected,
                    StartDate = _searchParameters.StartDate,
                    EndDate = _searchParameters.EndDate,
                    FilterString = _searchParameters.FilterString,
                    IsDetention = this._showDetainedVessels,
                    IsShowDetained = this._showDetainedVessels,
                    IsAtPort = this._showAtPort,
                    IsAtSea = this._showAtSea,
                    InDays = 0,
                    IsDue = false,
                    IsOverdue = false,
                    InspectionId = inspectionId,
                    DetentionStatusIds = this._searchParameters.DetentionStatusIds,
                    PageRequest = new PagedRequest()
                    {
                        PageSize = 1,
                        PageNumber = 1,
                    },
                };
            }

            // This outer page request, like the embedded one, asks for page 1 with size 1, so at
            // most the first match comes back.
            var pagedRequest = new PagedRequest
            {
                PageSize = 1,
                PageNumber = 1,
            };

            PagedResponse<List<VesselInspectionMenuItem>> result = null;
            try
            {
                result = await this.VMService.DataService.VesselServiceCoreAPI.GetVesselInspectionDetailList(new CorePagedRequest<InspectionsOverviewForVesselsRequest>(pagedRequest, searchParameters), token);
            }
            catch (Exception e)
            {

            }
            finally
            {
                // Pairs with the AddIsBusy at the start of the method, and runs on success,
                // failure and cancellation alike.
                this.RemoveIsBusy();
            }

            // Nothing on screen changes when the result is null, its list is null, or the list is
            // empty.
            if (result != null && result.Result != null && result.Result.Any())
            {
                var firstInspection = result.Result.Select(x => new VesselInspectionItemViewModel(x, this)).FirstOrDefault();

                // The menu label is set to the vessel name only when the screen was opened for a
                // specific vessel id.
                if (!string.IsNullOrWhiteSpace(this._startParameters.VesselId))
                {
                    this.DashboardSideView.MenuLabel = firstInspection.Entity.VesselName;
                }

                if (firstInspection != null)
                {
                    this.SelectedItem.SetEntityDetails(firstInspection.Entity);

                    // Header stats are recalculated only after the selected item holds the new
                    // entity.
                    this.RefreshHeaderStats();
                }

                firstInspection = null;
            }
        }

        /// <summary>
        /// Loads the vessel header and sets _isVesselInManagement. An empty or whitespace vesselId
        /// skips the call and leaves the flag as it was.
        /// </summary>
        private async Task GetIsEnableAddButton(string vesselId, CancellationToken token)
        {
            this.AddIsBusy();

            VesselPreview vesselDetail = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    vesselDetail = await this.VMService.DataService.SSMarineAPI.GetVesselHeaderDetail(vesselId, token);
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                this.RemoveIsBusy();
            }

            if (vesselDetail != null)
            {
                // Management counts as inactive when both dates are missing, the end date has
                // passed, or the start has not yet come. For example, a start last year with no
                // end date is active. Times are compared against local DateTime.Now.
                if ((vesselDetail.MangagementEnd == null && vesselDetail.MangagementStart == null)
                    || (vesselDetail.MangagementEnd != null && vesselDetail.MangagementEnd < DateTime.Now)
                    || vesselDetail.MangagementStart != null && vesselDetail.MangagementStart > DateTime.Now)
                {
                    this._isVesselInManagement = false;
                    this.VMService.DialogService.Alert("To add Inspection report, vessel management should be full management or technical management, and in active state.");
                }
                else
                {
                    this._isVesselInManagement = true;
                }
            }

            // Runs whether or not a vessel header was loaded, so command states are re-evaluated
            // against the current flag.
            this.RaiseCommandChange();
        }

        private async Task GetVesselCurrentFleetAsync(CancellationToken token)
        {
            // Cleared first, so after a missing vessel id, a null result or a cancellation the
            // field is null rather than holding an earlier fleet.
            this._currentFleetDetails = null;

            this.AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(this._vesselId))
                {
                    var result = await this.VMService.DataService.VesselServiceCoreAPI.GetCurrentMappedFleetByVesId(this._vesselId, token);

                    if (result != null)
                    {
                        this._currentFleetDetails = result;
                    }
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                this.RemoveIsBusy();
            }
        }
    }
}
