/*
 * Handles a selection on the environmental management landing page and loads the matching detail
 * panel into DischargeDetails. SetDischargeDetails first clears arrow and selection flags on the
 * discharge rows, then branches on the selected item's Type. Most branches start an async loader
 * that is not awaited, stamped with the current cancellation token. The outstanding-approvals
 * branch instead refreshes a reusable collection synchronously. FilterDischargeDetails is attached
 * as the action command of the selected details object, so picking one of its sub-items reloads
 * waste discharge rows filtered by that sub-item's status. _currentDetail and _actualcurrentDetail
 * carry the active detail across both methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.EnvironmentManagement;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;
using EvraTo.DataServices.Shared.Enumerations;
using static EvraTo.Framework.Common.Module.ViewModelBase.EnvironmentalManagement.Enumerations;
using EvraTo.Contracts;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.EnviromentalManagement;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel
{
    public partial class LandingPageViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Unless MinDate is set, date ranges come from SideFilter and cover whole days: a FromDate
        /// at 14:30 becomes 00:00:00 of that day, and ToDate becomes 23:59:59 of its day. Every
        /// recognised Type returns early. Only a missing or unrecognised Type reaches the reset at
        /// the end.
        /// </summary>
        private void SetDischargeDetails(string vesselId, EnvironmentLandingPageDetails details)
        {
            // Clears the arrow on every discharge row before anything new is marked, so at most
            // the newly chosen row ends up highlighted.
            if(VesselEnviromentManagementDischargeDetails != null)
                VesselEnviromentManagementDischargeDetails.ToList().ForEach(x => x.SetDischargeArrowFlagsFalse());
            SelectedDetailsObject = details.DetailsObject;
            if (SelectedDetailsObject != null)
            {
                if (SelectedDetailsObject.Event != null)
                {
                    // Clears all sub-item arrows, then marks Event, so Event is the highlighted
                    // sub-item right after a selection.
                    SelectedDetailsObject.SetArrowFlagsFalse();
                    SelectedDetailsObject.Event.ArrowFlag = true;
                    // Copies the parameter bag of the previous current detail into the five
                    // sub-items. FilterDischargeDetails later reads "VesselId" from it. This must
                    // happen before _currentDetail is replaced below.
                    SelectedDetailsObject.Event.ParametersData = _currentDetail.ParametersData;
                    SelectedDetailsObject.Pending.ParametersData = _currentDetail.ParametersData;
                    SelectedDetailsObject.ApprovalPending.ParametersData = _currentDetail.ParametersData;
                    SelectedDetailsObject.AwaitingVerification.ParametersData = _currentDetail.ParametersData;
                    SelectedDetailsObject.Reopened.ParametersData = _currentDetail.ParametersData;
                    // Only the first detail is kept here; once _actualcurrentDetail is set, later
                    // selections leave it unchanged.
                    if (_actualcurrentDetail == null)
                        _actualcurrentDetail = _currentDetail;
                    _currentDetail = SelectedDetailsObject.Event;
                    // Routes sub-item commands to FilterDischargeDetails, which reloads discharge
                    // rows for the chosen status.
                    SelectedDetailsObject.ActionCommandMethod = new Action<EnvironmentLandingPageDetails>(FilterDischargeDetails);
                }
            }
            // The description is captured before the Type branches; some branches then overwrite
            // it with a fixed description.
            SelectedValue = details != null ? details.Description : "";
            // Resets the displayed counters to zero; the outstanding branches set
            // SelectedValueCount again.
            SelectedValueCount = LoadedCount = LoadedCount = BallastCount = 0;
            // Closes every row whose action panel is open and clears its emission and
            // port-restriction selections, so no stale selection survives the switch.
            if (VesselEnviromentManagementDischargeDetails != null && VesselEnviromentManagementDischargeDetails.Any(x => x.IsActionsOpen))
                VesselEnviromentManagementDischargeDetails.Where(x => x.IsActionsOpen).ToList().ForEach(x => { x.IsActionsOpen = false; x.IsEmissionSelected=false; x.IsPortRestrictionSelected = false; });
            if (details.Type != null)
            {
                // Individual restrictions load advance notifications for the vessel over the
                // side-filter range.
                if (details.Type.Equals(PortRestrictionsType.IndividualRestrictions))
                {
                    if (SelectedVesselEnviromentManagementDetails != null)
                        SelectedVesselEnviromentManagementDetails.IsPortRestrictionSelected = true;
                    VesselNotificationRequest request = new VesselNotificationRequest()
                    {
                        StartDate = new DateTime(SideFilter.FromDate.Year, SideFilter.FromDate.Month, SideFilter.FromDate.Day),
                        EndDate = new DateTime(SideFilter.ToDate.Year, SideFilter.ToDate.Month, SideFilter.ToDate.Day, 23, 59, 59),
                        VesselId = vesselId

                    };
                    // The task is kept in a local and not awaited, so this method returns before
                    // the load completes.
                    var setAttachmentOutstanding = SetAdvanceNotificationDetailsAsync(request, GetCurrentCancellationToken());
                    // Returning here skips the reset at the end, which would otherwise null
                    // DischargeDetails and clear the arrow.
                    return;
                }
                else if (details.Type.Equals(PortRestrictionsType.CompleteRestrictions))
                {
                    if (SelectedVesselEnviromentManagementDetails != null)
                        SelectedVesselEnviromentManagementDetails.IsPortRestrictionSelected = true;
                    VesselNotificationRequest request = new VesselNotificationRequest()
                    {
                        StartDate = new DateTime(SideFilter.FromDate.Year, SideFilter.FromDate.Month, SideFilter.FromDate.Day),
                        EndDate = new DateTime(SideFilter.ToDate.Year, SideFilter.ToDate.Month, SideFilter.ToDate.Day, 23, 59, 59),
                        VesselId = vesselId

                    };
                    // Complete restrictions use the same request shape but load inadequacy details
                    // instead.
                    var setAttachmentOutstanding = SetInadequacyDetailsAsync(request, GetCurrentCancellationToken());
                    return;
                }
                else if (details.Type.Equals(EnvironmentalManagerLogbookType.Garbage)
                    || details.Type.Equals(EnvironmentalManagerLogbookType.Oil)
                    || details.Type.Equals(EnvironmentalManagerLogbookType.ResidueOil)
                    || details.Type.Equals(EnvironmentalManagerLogbookType.Sewage)
                    || details.Type.Equals(ODSAnnexure.OdsChargingAnnexureVI)
                    || details.Type.Equals(ODSAnnexure.OdsSupplyingAnnexureVI)
                    || details.Type.Equals(EnvironmentalManagerLogbookType.CargoResidue))
                {
                    // IsSewage and IsODS are worked out from SourceId, not Type. IsODS can be true
                    // only when IsSewage is false and SourceId matches one of the two ODS annexure
                    // keys.
                    IsSewage = details.SourceId.Equals(EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.Sewage));
                    IsODS = !IsSewage && (details.SourceId.Equals(EnumsHelper.GetKeyValue(ODSAnnexure.OdsChargingAnnexureVI)) || details.SourceId.Equals(EnumsHelper.GetKeyValue(ODSAnnexure.OdsSupplyingAnnexureVI)));
                    // Lets the parent row mark the arrow for this specific logbook entry.
                    if (SelectedVesselEnviromentManagementDetails != null)
                        SelectedVesselEnviromentManagementDetails.SetDischargeArrowFlagTrue(details);
                    // With MinDate set, the range runs from MinDate to the last millisecond of
                    // today (today plus one day, minus 1 ms). For either ODS annexure source,
                    // LogbookTypeId becomes the Ods logbook key and AnnexureId carries the source
                    // id. For every other source, LogbookTypeId is the source id and AnnexureId is
                    // null. setEvetTypeIds is evaluated twice; its non-null result is converted to
                    // ints.
                    VesselDischargeDetailsRequest request = new VesselDischargeDetailsRequest()
                    {
                        StartDate = details.MinDate == null?new DateTime(SideFilter.FromDate.Year, SideFilter.FromDate.Month, SideFilter.FromDate.Day): (DateTime)details.MinDate,
                        EndDate = details.MinDate == null? new DateTime(SideFilter.ToDate.Year, SideFilter.ToDate.Month, SideFilter.ToDate.Day, 23, 59, 59): DateTime.Today.AddDays(1).AddMilliseconds(-1),
                        VesselId = vesselId,
                        LogbookTypeId = details.SourceId != EnumsHelper.GetKeyValue(ODSAnnexure.OdsChargingAnnexureVI) && details.SourceId != EnumsHelper.GetKeyValue(ODSAnnexure.OdsSupplyingAnnexureVI) ? details.SourceId : EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.Ods),
                        AnnexureId = details.SourceId == EnumsHelper.GetKeyValue(ODSAnnexure.OdsChargingAnnexureVI) || details.SourceId == EnumsHelper.GetKeyValue(ODSAnnexure.OdsSupplyingAnnexureVI) ? details.SourceId : null,
                        Status = new List<EnvironmentalStatus>() { EnvironmentalStatus.Rejected, EnvironmentalStatus.Pending, EnvironmentalStatus.ApprovalPending, EnvironmentalStatus.Accepted, EnvironmentalStatus.AwaitingVerification },
                        StatusIds = setStatusIds(details.Type),
                        DischargeTypeCodes = setEvetTypeIds(details.SourceId) != null ? new List<int>(setEvetTypeIds(details.SourceId).Select(x=>Convert.ToInt32(x))) : null,
                    };
                    var setAttachmentOutstanding = SetWasteDischargeDetailsAsync(request, GetCurrentCancellationToken());
                    return;
                }

                else if (details.Type.Equals(EmissionType.EEOIPerMileLadenBallast)
                    || details.Type.Equals(EmissionType.COemissionSummary)
                    || details.Type.Equals(EmissionType.NOxEmissionSummary)
                    || details.Type.Equals(EmissionType.SOxEmissionSummary)
                    || details.Type.Equals(EmissionType.PMEstimationSummary))
                {
                    // Emission summaries flag the parent row, not an individual arrow.
                    if (SelectedVesselEnviromentManagementDetails != null)
                        SelectedVesselEnviromentManagementDetails.IsEmissionSelected = true;
                    // Exactly one of these five flags ends up true, matching the emission type of
                    // this branch.
                    IsEEOI = details.Type.Equals(EmissionType.EEOIPerMileLadenBallast);
                    IsCO = details.Type.Equals(EmissionType.COemissionSummary);
                    IsSox = details.Type.Equals(EmissionType.SOxEmissionSummary);
                    IsNox = details.Type.Equals(EmissionType.NOxEmissionSummary);
                    IsPM = details.Type.Equals(EmissionType.PMEstimationSummary);
                    EmissionDetailRequest request = new EmissionDetailRequest()
                    {
                        EmissionType = (EmissionType)details.Type,
                        StartDate = new DateTime(SideFilter.FromDate.Year, SideFilter.FromDate.Month, SideFilter.FromDate.Day),
                        EndDate = new DateTime(SideFilter.ToDate.Year, SideFilter.ToDate.Month, SideFilter.ToDate.Day, 23, 59, 59),
                        VesselId = vesselId

                    };
                    // The vessel id is stored in the field before the emission load starts.
                    _emissionVesselId = vesselId;
                    var setEmmissionDetails = SetEmmissionDetailsAsync(request, GetCurrentCancellationToken());
                    return;
                }
                else if (details.Type.Equals(EnvLAndingCountType.OutStandingApprovals))
                {
                    // Outstanding approvals is the only synchronous branch. It reuses one
                    // collection view model, creating it on first use.
                    SelectedValue = EnumsHelper.GetDescription(EnvLAndingCountType.OutStandingApprovals);
                    SelectedValueCount = details.ValueData;
                    if (SelectedVesselEnviromentManagementDetails != null)
                        SelectedVesselEnviromentManagementDetails.AttachmentOutstanding.ArrowFlag = true;
                    if (OutstandingAttachmentDetail == null)
                        OutstandingAttachmentDetail = new OutstandingAttachmentDetailCollectionViewModel();
                    // RequestObject is set before RefreshCollection so the refresh queries this
                    // vessel.
                    OutstandingAttachmentDetail.RequestObject = new VesselDischargeDetailsRequest() { VesselId = vesselId };
                    OutstandingAttachmentDetail.RefreshCollection();
                    // DischargeDetails is assigned after the refresh call and points at the same
                    // reused instance each time.
                    DischargeDetails = OutstandingAttachmentDetail;
                    return;
                }
                else if (details.Type.Equals(EnvLAndingCountType.AttachmentOutstanding) || details.Type.Equals(EnvLAndingCountType.Attachment))
                {
                    SelectedValue = EnumsHelper.GetDescription(EnvLAndingCountType.AttachmentOutstanding);
                    SelectedValueCount = details.ValueData;
                    if (SelectedVesselEnviromentManagementDetails != null)
                        SelectedVesselEnviromentManagementDetails.AttachmentOutstanding.ArrowFlag = true;
                    // The request carries only the vessel id; no date range or status applies to
                    // this query.
                    var setAttachmentOutstanding = SetAttachmentOutstandingDetailsAsync(new VesselDischargeDetailsRequest() { VesselId = vesselId }, GetCurrentCancellationToken());
                    return;
                }
                
            }
            // Reached only when Type is null or matches none of the branches; the panel is emptied
            // and the arrow on the selected item is cleared.
            DischargeDetails = null;
            details.ArrowFlag = false;
        }

        /// <summary>
        /// Reuses one collection, creating it on the first call, and empties it with Cleanup before
        /// loading. DischargeDetails points at the collection before the fetch, so the busy state
        /// appears while the request runs. RemoveIsBusy sits in finally, so the busy mark is
        /// cleared on success, cancellation or error. A cancelled request is swallowed, leaves
        /// response null and adds nothing. Other exceptions are not caught here.
        /// </summary>
        private async Task SetAttachmentOutstandingDetailsAsync(VesselDischargeDetailsRequest request, CancellationToken token)
        {
            if (_wasteDischargeList == null)
                _wasteDischargeList = new VesselDischargeDetailCollection(NavigationContext);
            _wasteDischargeList.Cleanup();
            DischargeDetails = _wasteDischargeList;
            _wasteDischargeList.AddIsBusy();
            List<VesselDischargeDetailsResponse> response = null;
            try
            {
                response = await VMService.DataService.VesselEnvManService.GetEnvManAttachmentOutstandingDetail(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                _wasteDischargeList.RemoveIsBusy();
            }
            // An empty or null response leaves the cleared collection empty.
            if (response != null && response.Any())
            {
                // Each row gets the request's vessel id, since the response objects are wrapped
                // without it.
                _wasteDischargeList.AddRange(response.Select(obj => new VesselDischargeDetailsResponseViewModel(obj, NavigationContext) { VesselId = request.VesselId }));
            }
        }

        /// <summary>
        /// Invoked through the details object's action command when a sub-item such as Pending or
        /// Reopened is chosen. It reloads waste discharge rows limited to that sub-item's status.
        /// </summary>
        private void FilterDischargeDetails(EnvironmentLandingPageDetails details)
        {
            if (_actualcurrentDetail == null)
                _actualcurrentDetail = _currentDetail;
            // Clears the sibling arrows before marking the chosen sub-item, so only one is
            // highlighted.
            if (SelectedDetailsObject != null)
                SelectedDetailsObject.SetArrowFlagsFalse();
            _currentDetail = details;
            _currentDetail.ArrowFlag = true;
            // The vessel id is taken from the sub-item's parameter bag, which was filled when the
            // parent was selected. If there is no bag, it falls back to the selected row's vessel.
            // Status narrows to a single value only when Type is an EnvironmentalStatus other than
            // All; for example, Pending yields just [Pending]. Any other Type, or All, gives the
            // same five statuses used when the parent was first selected.
            var setWasteDischargeDetails = SetWasteDischargeDetailsAsync(new VesselDischargeDetailsRequest()
            {
                StartDate = !details.MinDate.HasValue ? new DateTime(SideFilter.FromDate.Year, SideFilter.FromDate.Month, SideFilter.FromDate.Day) : details.MinDate.Value,
                EndDate = !details.MinDate.HasValue ? new DateTime(SideFilter.ToDate.Year, SideFilter.ToDate.Month, SideFilter.ToDate.Day, 23, 59, 59) : DateTime.Today.AddDays(1).AddMilliseconds(-1),
                VesselId = details?.ParametersData != null ? details.ParametersData["VesselId"] as string : SelectedVesselEnviromentManagementDetails?.VesselId,
                LogbookTypeId = details.SourceId != EnumsHelper.GetKeyValue(ODSAnnexure.OdsChargingAnnexureVI) && details.SourceId != EnumsHelper.GetKeyValue(ODSAnnexure.OdsSupplyingAnnexureVI) ? details.SourceId : EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.Ods),
                AnnexureId = details.SourceId == EnumsHelper.GetKeyValue(ODSAnnexure.OdsChargingAnnexureVI) || details.SourceId == EnumsHelper.GetKeyValue(ODSAnnexure.OdsSupplyingAnnexureVI) ? details.SourceId : null,
                Status = !(details.Type is EnvironmentalStatus) || (EnvironmentalStatus)details.Type == EnvironmentalStatus.All ? new List<EnvironmentalStatus>() { EnvironmentalStatus.Rejected, EnvironmentalStatus.Pending, EnvironmentalStatus.ApprovalPending, EnvironmentalStatus.Accepted, EnvironmentalStatus.AwaitingVerification } : new List<EnvironmentalStatus>() { (EnvironmentalStatus)details.Type },
                StatusIds = setStatusIds(details.Type),
                DischargeTypeCodes = setEvetTypeIds(details.SourceId) != null ? new List<int>(setEvetTypeIds(details.SourceId).Select(x => Convert.ToInt32(x))) : null
            }, GetCurrentCancellationToken());
        }
    }
}
