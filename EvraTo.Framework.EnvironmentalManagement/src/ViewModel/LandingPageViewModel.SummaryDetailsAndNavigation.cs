/*
 * Loads the detail list shown under the landing page summary and builds navigation to other pages.
 * Each Set...DetailsAsync method reuses or creates its collection field, clears it, points
 * DischargeDetails at it, holds a busy flag during the service call, and then fills it with
 * wrapped response view models. A cancelled call leaves the list empty. The three set... helpers
 * turn _currentDetail into filter values, and NavigateEnviromentManagmentDetail collects these
 * into the parameter dictionary for the browse page. Before navigating, both vessel navigation
 * methods close any open action menus on the discharge rows.
 */
using System.Collections.Generic;
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.EnvironmentManagement;
using System.Threading.Tasks;
using System.Linq;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.EnviromentalManagement;
using System.Threading;
using static EvraTo.Framework.Common.Module.ViewModelBase.EnvironmentalManagement.Enumerations;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel
{
    public partial class LandingPageViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Maps a summary type to status keys for the browse filter: one specific status gives one
        /// key, the waste logged count gives OPEN and CLOSED, and anything else gives five
        /// statuses.
        /// </summary>
        private List<string> setStatusIds(Enum type)
        {
            // ALL matches the pattern but is excluded here, so it falls through to the full
            // five-status list.
            if (type != null && type is global::EvraTo.DataServices.Shared.Enumerations.Vessel.EnvironmentalStatus status && status != EnvironmentalStatus.ALL)
            {
                return new List<string> { status.GetKeyValue() };

            }

            // The type must be an EnvLAndingCountType, but the value compared is
            // _currentDetail.Type; NavigateEnviromentManagmentDetail passes that same value in.
            if (type != null && type is EnvLAndingCountType && _currentDetail != null && _currentDetail.Type.Equals(EnvLAndingCountType.WasteLoggedCount))
            {
                return new List<string>
                {
                    EnvironmentalStatus.OPEN.GetKeyValue(),
                    EnvironmentalStatus.CLOSED.GetKeyValue()
                };
            }

            // Reached for null, ALL, and every count type other than WasteLoggedCount.
            return new List<string>
            {
                EnvironmentalStatus.NO_ACTION_REQUIRED.GetKeyValue(),
                EnvironmentalStatus.REPORT_GENERATED.GetKeyValue(),
                EnvironmentalStatus.REPORT_FILED.GetKeyValue(),
                EnvironmentalStatus.OPEN.GetKeyValue(),
                EnvironmentalStatus.CLOSED.GetKeyValue()

            };
        }

        /// <summary>
        /// Returns the discharge event codes, as strings, of the filter-applicable entries in
        /// _eventTypeList that belong to the source id. It returns null rather than an empty list
        /// when the list is null or empty, or when nothing matches.
        /// </summary>
        private List<string> setEvetTypeIds(string sourceId)
        {
            if (_eventTypeList != null && _eventTypeList.Any())
            {
                // The two annexure ids match on EalIdAnnexure; every other source id matches on
                // LogbookTypeId.
                if (sourceId != ODSAnnexure.ANNEXUREI.GetKeyValue() && sourceId != ODSAnnexure.ANNEXUREII.GetKeyValue())
                {
                    return _eventTypeList.Any(y => y.LogbookTypeId == sourceId && y.ApplicableForFilter) ? _eventTypeList.Where(y => y.LogbookTypeId == sourceId && y.ApplicableForFilter).Select(x => x.DischargeEventCode.ToString()).ToList() : null;
                }
                else
                {
                    return _eventTypeList.Any(y => y.EalIdAnnexure == sourceId && y.ApplicableForFilter) ? _eventTypeList.Where(y => y.EalIdAnnexure == sourceId && y.ApplicableForFilter).Select(x => x.DischargeEventCode.ToString()).ToList() : null;
                }
            }

            return null;
        }

        /// <summary>
        /// With returnId true, an ordinary source id comes back unchanged and an annexure id maps
        /// to the oil record book key. With returnId false, it looks up the Name of the
        /// LogbookTypeList entry whose EalId matches that key, giving null if none does.
        /// </summary>
        private string setLogbookTypeIdOrName(string sourceId, bool returnId)
        {
            // Even an id request returns null when LogbookTypeList is null or empty.
            if (LogbookTypeList != null && LogbookTypeList.Any())
            {
                if (sourceId != ODSAnnexure.ANNEXUREI.GetKeyValue() && sourceId != ODSAnnexure.ANNEXUREII.GetKeyValue())
                {
                    return returnId ? sourceId : (LogbookTypeList.Any(y => y.EalId == sourceId) ? LogbookTypeList.FirstOrDefault(y => y.EalId == sourceId).Name : null);
                }
                else
                {
                    return returnId ? EnvironmentalManagerLogbookType.OILRECORDBOOK.GetKeyValue() : (LogbookTypeList.Any(y => y.EalId == EnvironmentalManagerLogbookType.OILRECORDBOOK.GetKeyValue()) ? LogbookTypeList.FirstOrDefault(y => y.EalId == EnvironmentalManagerLogbookType.OILRECORDBOOK.GetKeyValue()).Name : null);
                }
            }

            return null;
        }


        /// <summary>
        /// Unlike the other loaders, this one recomputes the voyage counts and calls ShowAll after
        /// the rows are added.
        /// </summary>
        private async Task SetEmmissionDetailsAsync(global::EvraTo.Contracts.Custom.EnvironmentalManagement.EmissionDetailRequest request, CancellationToken token)
        {
            if (_emissionDischargeList == null)
            {
                _emissionDischargeList = new EmissionDetailCollection(this.NavigationContext);
            }
            // Clearing before DischargeDetails is reassigned keeps rows from an earlier load off
            // the screen while the new call runs.
            _emissionDischargeList.Cleanup();
            this.DischargeDetails = this._emissionDischargeList;
            this._emissionDischargeList.AddIsBusy();
            global::System.Collections.Generic.List<EvraTo.Contracts.Custom.EnvironmentalManagement.EmissionDetailResponse> response = null;
            // Only cancellation is swallowed. Any other exception propagates, but the finally
            // block still clears the busy flag first.
            try
            {
                response = await this.VMService.DataService.VesselServiceCoreAPI.GetEmissionDetails(request, token);
            }
            catch (global::System.OperationCanceledException) { }
            finally
            {
                this._emissionDischargeList.RemoveIsBusy();
            }
            // After a cancellation the response is null, so no rows are added and SetCounts then
            // reports zeros.
            if (response != null && response.Any())
            {
                this._emissionDischargeList.AddRange(response.Select(obj => new global::EvraTo.Framework.Common.Module.ViewModelBase.EmissionDetailResponseViewModel(obj, this.NavigationContext)));
            }
            SetCounts();
            this.ShowAll();
        }
        /// <summary>
        /// Counts rows by voyage type. For example, five rows with three "L" and one "B" give a
        /// selected count of 5, a loaded count of 3, and a ballast count of 1; other types count
        /// only in the total. _emissionDischargeList must already exist.
        /// </summary>
        private void SetCounts()
        {
            this.SelectedValueCount = _emissionDischargeList.Count();
            this.LoadedCount = _emissionDischargeList.Count(x => x.VoyageType == PosType.L.GetKeyValue());
            this.BallastCount = _emissionDischargeList.Count(x => x.VoyageType == PosType.B.GetKeyValue());
        }
        /// <summary>
        /// Follows the same clear, busy, load, fill sequence as the emission loader, but leaves the
        /// counts and the view unchanged.
        /// </summary>
        private async Task SetWasteDischargeDetailsAsync(VesselDischargeDetailsRequest request, CancellationToken token)
        {
            if (this._wasteDischargeList == null)
            {
                this._wasteDischargeList = new VesselDischargeDetailCollection(this.NavigationContext);
            }
            this._wasteDischargeList.Cleanup();
            this.DischargeDetails = this._wasteDischargeList;

            this._wasteDischargeList.AddIsBusy();
            global::System.Collections.Generic.List<VesselDischargeDetailsResponse> response = null;
            try
            {
                response = await this.VMService.DataService.VesselEnvManService.GetEnvironmentOverviewLogbookDetail(request, token);

            }
            catch (global::System.OperationCanceledException) { }
            finally
            {
                this._wasteDischargeList.RemoveIsBusy();
            }
            if (response != null && response.Any())
            {
                // Each row is stamped with the request's VesselId on creation.
                this._wasteDischargeList.AddRange(response.Select(obj => new global::EvraTo.Framework.Common.Module.ViewModelBase.VesselDischargeDetailsResponseViewModel(obj, this.NavigationContext) { VesselId = request.VesselId }));
            }
        }


        /// <summary>
        /// Shares _portRestrictionList with SetInadequacyDetailsAsync, so whichever runs later
        /// clears the other's rows. The only difference is the endpoint.
        /// </summary>
        private async Task SetAdvanceNotificationDetailsAsync(VesselNotificationRequest request, CancellationToken token)
        {
            if (this._portRestrictionList == null)
            {
                this._portRestrictionList = new VesselNotificationCollection(this.NavigationContext);
            }
            this._portRestrictionList.Cleanup();
            this.DischargeDetails = this._portRestrictionList;
            this._portRestrictionList.AddIsBusy();
            global::System.Collections.Generic.List<VesselNotificationResponse> response = null;
            try
            {
                response = await this.VMService.DataService.VesselServiceCoreAPI.GetAdvancedPortNotifications(request, token);
            }
            catch (global::System.OperationCanceledException) { }
            finally
            {
                this._portRestrictionList.RemoveIsBusy();
            }
            if (response != null && response.Any())
            {
                this._portRestrictionList.AddRange(response.Select(obj => new global::EvraTo.Framework.Common.Module.ViewModelBase.VesselNotificationResponseViewModel(obj, this.NavigationContext)));
            }
        }
        /// <summary>
        /// Same flow as the advance notification loader, but it calls GetPortInadequacies.
        /// </summary>
        private async Task SetInadequacyDetailsAsync(VesselNotificationRequest request, CancellationToken token)
        {
            if (this._portRestrictionList == null)
            {
                this._portRestrictionList = new VesselNotificationCollection(this.NavigationContext);
            }
            this._portRestrictionList.Cleanup();
            this.DischargeDetails = this._portRestrictionList;
            this._portRestrictionList.AddIsBusy();
            global::System.Collections.Generic.List<VesselNotificationResponse> response = null;
            try
            {
                response = await this.VMService.DataService.VesselServiceCoreAPI.GetPortInadequacies(request, token);
            }
            catch (global::System.OperationCanceledException) { }
            finally
            {
                this._portRestrictionList.RemoveIsBusy();
            }
            if (response != null && response.Any())
            {
                this._portRestrictionList.AddRange(response.Select(obj => new global::EvraTo.Framework.Common.Module.ViewModelBase.VesselNotificationResponseViewModel(obj, this.NavigationContext)));
            }
        }

        /// <summary>
        /// Closes every open action menu on the discharge rows, then opens the position list for
        /// the row's vessel. A null row only closes the menus.
        /// </summary>
        private void NavigatePositionList(Common.Module.ViewModel.EnvironmentManagement.VesselDischargeResponseViewModel environManagementDetail)
        {
            if (this.VesselEnviromentManagementDischargeDetails != null && this.VesselEnviromentManagementDischargeDetails.Any(x => x.IsActionsOpen))
            {
                // ToList copies the matching rows first, so setting IsActionsOpen does not change
                // the sequence being filtered.
                this.VesselEnviromentManagementDischargeDetails.Where(x => x.IsActionsOpen).ToList().ForEach(x => x.IsActionsOpen = false);
            }
            if (environManagementDetail != null)
            {
                this.VMService.ModuleNavigationService.PositionList.NavigateVesselPosition(environManagementDetail.VesselId, environManagementDetail.VesselName);
            }
        }
        /// <summary>
        /// Closes open action menus, then opens the vessel listing item when the argument is a
        /// non-blank string.
        /// </summary>
        private void NavigateVesselDetails(object vesselId)
        {
            if (this.VesselEnviromentManagementDischargeDetails != null && this.VesselEnviromentManagementDischargeDetails.Any(x => x.IsActionsOpen))
            {
                this.VesselEnviromentManagementDischargeDetails.Where(x => x.IsActionsOpen).ToList().ForEach(x => x.IsActionsOpen = false);
            }

            // A non-string argument becomes null through the as cast, so it is ignored like a
            // blank one.
            if (vesselId != null && !string.IsNullOrWhiteSpace(vesselId as string))
            {
                this.VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(vesselId as string);
            }
        }

        /// <summary>
        /// Does nothing without a current summary detail. Otherwise it builds the browse page
        /// filters from that detail and the side filter.
        /// </summary>
        private void NavigateEnviromentManagmentDetail()
        {
            if (_currentDetail != null)
            {
                var parameters = new Dictionary<string, object>();

                // When MinDate is set, the range runs from that date to the end of today. If today
                // is the 10th, ToDate is the 11th at 00:00 minus 1 ms, which is 23:59:59.999 on
                // the 10th. Without MinDate, both dates come from SideFilter, or are null when
                // SideFilter is null.
                parameters["FromDate"] = _currentDetail.MinDate ?? SideFilter?.FromDate;
                parameters["ToDate"] = _currentDetail.MinDate.HasValue ? DateTime.Today.AddDays(1).AddMilliseconds(-1) : SideFilter?.ToDate;
                // Both calls return null when LogbookTypeList is null or empty.
                parameters["LogbookTypeId"] = setLogbookTypeIdOrName(_currentDetail.SourceId, true);
                parameters["LogbookTypeName"] = setLogbookTypeIdOrName(_currentDetail.SourceId, false);
                parameters["SelectedEventTypeIds"] = setEvetTypeIds(_currentDetail.SourceId);
                parameters["SelectedStatusIds"] = setStatusIds(_currentDetail.Type);
                // The vessel id comes only from ParametersData, and a missing key or a non-string
                // value gives null.
                parameters["VesselId"] = (_currentDetail.ParametersData != null && _currentDetail.ParametersData.ContainsKey("VesselId")) ? (_currentDetail.ParametersData["VesselId"] as string) : null;
                // The name is taken from SelectedVessel, not from ParametersData, so it is set
                // separately from VesselId above.
                parameters["VesselName"] = SelectedVessel?.DisplayText;

                this.VMService.ModuleNavigationService.EnvironmentalManagement.EnvironmentalManagementNavigationBrowsePage(parameters);
            }
        }

    }
}
