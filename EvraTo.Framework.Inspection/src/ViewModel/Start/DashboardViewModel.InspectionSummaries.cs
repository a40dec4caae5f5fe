/*
 * Turns the selected dashboard tile into start parameters for the inspection list, and loads
 * inspection data from the vessel service. The paged loaders all follow one pattern. Each resets
 * Inspections, requests page 1 for the _fromDate/_toDate range, and hands every page to
 * PopulateInspectionsSummaries or appends it directly. Each keeps requesting while the reported
 * TotalPages exceeds the current page number, and releases the busy state after each page. Other
 * calls fill Header, _vesselMappingEnabled and the per-vessel inspection, due and overdue lists.
 * All of these read shared view-model state such as _fromDate.Value, _toDate.Value and
 * SelectedVessel, so those must be set before the calls run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.ViewModel;
using VesselSpecificAttributeType = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VesselSpecificAttributeType;

namespace EvraTo.Framework.Inspection.ViewModel.Start
{
    public partial class DashboardViewModel : BaseNavigationViewModel
    {
        #region Service Methods

        /// <summary>
        /// Builds an InspectionsStartParameters for the given inspection and navigates to it. The
        /// base values come from the date range, vessel and _selectedDueCount. The tile type in
        /// SelectedLandingPageDetail then adjusts the due, overdue, status and type filters.
        /// Nothing happens when no tile is selected or the id is null, empty or whitespace.
        /// </summary>
        private void NavigateInspectionDetail(string inspectionId)
        {
            if (SelectedLandingPageDetail != null && !string.IsNullOrWhiteSpace(inspectionId))
            {
                // The shared filter is cleared first, so the constructor below receives no single
                // status filter. Individual tile branches may still set InspectionFilter or
                // InspectionFilterList afterwards.
                _inspectionsFilter = null;
                // Runs before the parameters are built, so any change it makes to the vessel menu
                // selection is in place when _selectedVesselMenuItem is passed to the constructor.
                setSelectedVesselMenuItem(UserMenuItemType.Vessel, _vesselName, _vesselId);
                // The initializer marks the request as coming from the vessel dashboard and
                // carries the target inspection id and the due-day window. A tile type that
                // matches no branch below keeps exactly these values.
                InspectionsStartParameters inspectionsStartParameters = new InspectionsStartParameters(_fromDate, _toDate,
                  _vesselId, null, _inspectionsFilter, _selectedVesselMenuItem, "", "")
                {
                    IsFromVesselDashBoard = true,
                    InspectionId = inspectionId,
                    InDays = _selectedDueCount
                };

                // With a null Type, the parameters go out as built above, with no due, overdue or
                // type narrowing.
                if (SelectedLandingPageDetail.Type != null)
                {
                    // Due tile: only due items within _selectedDueCount days are requested.
                    // IsInspection is left null, so it adds no restriction of its own.
                    if (SelectedLandingPageDetail.Type.Equals(InspectionDashboardType.AssignedDue))
                    {
                        inspectionsStartParameters.IsOverDue = false;
                        inspectionsStartParameters.IsDue = true;
                        inspectionsStartParameters.InDays = _selectedDueCount;
                        inspectionsStartParameters.IsInspection = null;
                    }
                    else if (SelectedLandingPageDetail.Type.Equals(InspectionDashboardType.AssignedOverdue))
                    {
                        // Overdue tile: the overdue flag replaces the due flag, and the due-day
                        // window from the initializer stays in the object.
                        inspectionsStartParameters.IsOverDue = true;
                        inspectionsStartParameters.IsDue = false;
                        inspectionsStartParameters.IsInspection = null;
                    }
                    else if (SelectedLandingPageDetail.Type.Equals(InspectionDashboardType.PlannedInspection))
                    {
                        // Planned tile: due and overdue are both off, and the list is narrowed to
                        // the oil fuel transfer type key.
                        inspectionsStartParameters.IsOverDue = false;
                        inspectionsStartParameters.IsDue = false;
                        inspectionsStartParameters.InspectionTypeList = new List<string>()
                    {
                        EnumsHelper.GetKeyValue(InspectionType.OilFuelTransfer)
                    };
                    }
                    else if (SelectedLandingPageDetail.Type.Equals(InspectionDashboardType.Ballasting))
                    {
                        // Ballasting tile: the single InspectionFilter is cleared and a
                        // three-status list of Open, New and Pending is supplied instead, for the
                        // same oil fuel transfer type.
                        inspectionsStartParameters.IsOverDue = false;
                        inspectionsStartParameters.IsDue = false;
                        inspectionsStartParameters.InspectionFilter = null;
                        inspectionsStartParameters.InspectionFilterList = new List<InspectionsFilter>()
                        {
                            InspectionsFilter.Open,
                            InspectionsFilter.New,
                            InspectionsFilter.Pending
                        };
                        inspectionsStartParameters.InspectionTypeList = new List<string>()
                    {
                        EnumsHelper.GetKeyValue(InspectionType.OilFuelTransfer)
                    };
                    }
                    // This begins a new if chain rather than continuing the one above. The checks
                    // from here down are evaluated whether or not an earlier branch matched.
                    if (SelectedLandingPageDetail.Type.Equals(InspectionDashboardType.BunkerLogPlanned))
                    {
                        // Bunker log planned tile: the same settings as the planned tile, but for
                        // the bunker log type key.
                        inspectionsStartParameters.IsOverDue = false;
                        inspectionsStartParameters.IsDue = false;
                        inspectionsStartParameters.InspectionTypeList = new List<string>()
                    {
                        EnumsHelper.GetKeyValue(InspectionType.BunkerLog)
                    };
                    }
                    else if (SelectedLandingPageDetail.Type.Equals(InspectionDashboardType.BunkerLogBallasting))
                    {
                        // Bunker log ballasting tile: the same Open, New and Pending status list
                        // as the ballasting tile, applied to the bunker log type.
                        inspectionsStartParameters.IsOverDue = false;
                        inspectionsStartParameters.IsDue = false;
                        inspectionsStartParameters.InspectionFilter = null;
                        inspectionsStartParameters.InspectionFilterList = new List<InspectionsFilter>()
                        {
                            InspectionsFilter.Open,
                            InspectionsFilter.New,
                            InspectionsFilter.Pending
                        };
                        inspectionsStartParameters.InspectionTypeList = new List<string>()
                    {
                        EnumsHelper.GetKeyValue(InspectionType.BunkerLog)
                    };
                    }
                    else if (SelectedLandingPageDetail.Type.Equals(InspectionDashboardType.CargoTransferPlanned)
                       || SelectedLandingPageDetail.Type.Equals(InspectionDashboardType.CargoOpsPlanned))
                    {
                        // Cargo transfer planned and cargo ops planned share one branch, so both
                        // tiles open the cargo transfers type with due and overdue off.
                        inspectionsStartParameters.IsOverDue = false;
                        inspectionsStartParameters.IsDue = false;
                        inspectionsStartParameters.InspectionTypeList = new List<string>()
                    {
                        EnumsHelper.GetKeyValue(InspectionType.CargoTransfers)
                    };
                    }
                    else if (SelectedLandingPageDetail.Type.Equals(InspectionDashboardType.CargoTransferBallasting))
                    {
                        // Cargo transfer ballasting tile: the Open, New and Pending status list,
                        // applied to cargo transfers.
                        inspectionsStartParameters.IsOverDue = false;
                        inspectionsStartParameters.IsDue = false;
                        inspectionsStartParameters.InspectionFilter = null;
                        inspectionsStartParameters.InspectionFilterList = new List<InspectionsFilter>()
                        {
                            InspectionsFilter.Open,
                            InspectionsFilter.New,
                            InspectionsFilter.Pending
                        };
                        inspectionsStartParameters.InspectionTypeList = new List<string>()
                    {
                        EnumsHelper.GetKeyValue(InspectionType.CargoTransfers)
                    };
                    }
                    else if (SelectedLandingPageDetail.Type.Equals(InspectionDashboardType.DetenedInspection))
                    {
                        // Detained tile: IsShowDetained is turned on and due and overdue are off,
                        // with the list narrowed to the oil fuel transfer type.
                        inspectionsStartParameters.IsShowDetained = true;
                        inspectionsStartParameters.IsDue = false;
                        inspectionsStartParameters.IsOverDue = false;
                        inspectionsStartParameters.InspectionTypeList = new List<string>()
                    {
                        EnumsHelper.GetKeyValue(InspectionType.OilFuelTransfer)
                    };
                    }
                    else if (SelectedLandingPageDetail.Type.Equals(InspectionDashboardType.Ungraded))
                    {
                        // The next six tiles differ only in two values. Ungraded is New with
                        // IsInspection true; NotCompiledYetOpen is Open with true;
                        // NotCompiledYetClosed is Pending with true. PendingUploadOpen is New with
                        // false; PendingUploadClosed is Open with false; NotUploaded is Pending
                        // with false. Each also turns due and overdue off and takes the type list
                        // from the header tree.
                        inspectionsStartParameters.IsDue = false;
                        inspectionsStartParameters.IsOverDue = false;
                        inspectionsStartParameters.InspectionFilter = InspectionsFilter.New;
                        inspectionsStartParameters.IsInspection = true;

                        // When the header type tree exists and has everything selected, a null
                        // list is sent, so no type narrowing applies. Otherwise the currently
                        // selected InspectionTypeIdList is sent. For example, with three of five
                        // types ticked, only those three ids go out.
                        inspectionsStartParameters.InspectionTypeList = HeaderTypeInspectionTypeTree != null && HeaderTypeInspectionTypeTree.IsAllSelected ? null : InspectionTypeIdList;

                    }
                    else if (SelectedLandingPageDetail.Type.Equals(InspectionDashboardType.NotCompiledYetOpen))
                    {
                        inspectionsStartParameters.IsDue = false;
                        inspectionsStartParameters.IsOverDue = false;
                        // Open status with IsInspection true. It shares its type-list rule with
                        // the Ungraded branch.
                        inspectionsStartParameters.InspectionFilter = InspectionsFilter.Open;
                        inspectionsStartParameters.IsInspection = true;
                        inspectionsStartParameters.InspectionTypeList = HeaderTypeInspectionTypeTree != null && HeaderTypeInspectionTypeTree.IsAllSelected ? null : InspectionTypeIdList;
                    }
                    else if (SelectedLandingPageDetail.Type.Equals(InspectionDashboardType.NotCompiledYetClosed))
                    {
                        inspectionsStartParameters.IsDue = false;
                        inspectionsStartParameters.IsOverDue = false;
                        // Pending status with IsInspection true.
                        inspectionsStartParameters.InspectionFilter = InspectionsFilter.Pending;
                        inspectionsStartParameters.IsInspection = true;
                        inspectionsStartParameters.InspectionTypeList = HeaderTypeInspectionTypeTree != null && HeaderTypeInspectionTypeTree.IsAllSelected ? null : InspectionTypeIdList;
                    }
                    else if (SelectedLandingPageDetail.Type.Equals(InspectionDashboardType.PendingUploadOpen))
                    {
                        inspectionsStartParameters.IsDue = false;
                        inspectionsStartParameters.IsOverDue = false;
                        // New status with IsInspection false, the counterpart of the Ungraded
                        // branch.
                        inspectionsStartParameters.InspectionFilter = InspectionsFilter.New;
                        inspectionsStartParameters.IsInspection = false;
                        inspectionsStartParameters.InspectionTypeList = HeaderTypeInspectionTypeTree != null && HeaderTypeInspectionTypeTree.IsAllSelected ? null : InspectionTypeIdList;
                    }
                    else if (SelectedLandingPageDetail.Type.Equals(InspectionDashboardType.PendingUploadClosed))
                    {
                        inspectionsStartParameters.IsDue = false;
                        inspectionsStartParameters.IsOverDue = false;
                        // Open status with IsInspection false.
                        inspectionsStartParameters.InspectionFilter = InspectionsFilter.Open;
                        inspectionsStartParameters.IsInspection = false;
                        inspectionsStartParameters.InspectionTypeList = HeaderTypeInspectionTypeTree != null && HeaderTypeInspectionTypeTree.IsAllSelected ? null : InspectionTypeIdList;

                    }
                    else if (SelectedLandingPageDetail.Type.Equals(InspectionDashboardType.NotUploaded))
                    {
                        inspectionsStartParameters.IsDue = false;
                        inspectionsStartParameters.IsOverDue = false;
                        // Pending status with IsInspection false.
                        inspectionsStartParameters.InspectionFilter = InspectionsFilter.Pending;
                        inspectionsStartParameters.IsInspection = false;
                        inspectionsStartParameters.InspectionTypeList = HeaderTypeInspectionTypeTree != null && HeaderTypeInspectionTypeTree.IsAllSelected ? null : InspectionTypeIdList;
                    }
                    else if (SelectedLandingPageDetail.Type.Equals(InspectionDashboardType.OpenCOC) || SelectedLandingPageDetail.Type.Equals(InspectionDashboardType.ExpiredCOC))
                    {
                        // One branch serves both COC tiles. Each flag is set from its own
                        // comparison, so for a matching tile exactly one of IsOpenCOC and
                        // IsExpiredCOC is true.
                        inspectionsStartParameters.IsOpenCOC = SelectedLandingPageDetail.Type.Equals(InspectionDashboardType.OpenCOC);
                        inspectionsStartParameters.IsExpiredCOC = SelectedLandingPageDetail.Type.Equals(InspectionDashboardType.ExpiredCOC);
                        inspectionsStartParameters.IsOverDue = false;
                        inspectionsStartParameters.IsDue = false;
                        // Both COC tiles are limited to the COC inspection type key.
                        inspectionsStartParameters.InspectionTypeList = new List<string>()
                        {
                            EnumsHelper.GetKeyValue(InspectionType.COC)
                        };
                    }
                }
                // Reached whenever the guard at the top passed, even if no tile branch matched.
                VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(inspectionsStartParameters);
            }

        }


        /// <summary>
        /// Sets Header to the vessel's name from the header detail call. A null result leaves
        /// Header unchanged. Cancellation is swallowed, and any other exception reaches the caller.
        /// </summary>
        private async Task CallGetVesselHeaderDetail(string vesselId, System.Threading.CancellationToken cancelToken)
        {

            try
            {
                var vesselDetail = await VMService.DataService.VesselServiceCoreAPI.GetVesselHeaderDetail(vesselId, cancelToken);

                if (vesselDetail != null)
                {
                    Header = vesselDetail.Name;
                }
            }
            catch (OperationCanceledException)
            {


            }
        }

        /// <summary>
        /// Reads the vessel attribute lookup for the vessel mapping module and sets
        /// _vesselMappingEnabled from the entry for enabling vessel mapping of inspections.
        /// </summary>
        private async Task GetVesselMappingEnabledFlag(System.Threading.CancellationToken token)
        {
            // The busy count is raised before the call and lowered in finally, so it is released
            // on success, on cancellation and on any other exception.
            AddIsBusy();
            List<string> enumList = new List<string>() { EnumsHelper.GetKeyValue(VesselAttributeLookupCodes.VesselMappingModule) };
            // Starts as an empty list, so a cancelled request falls through the Any check below
            // and leaves the flag untouched.
            List<VesselAttributeLookupResponse> response = new List<VesselAttributeLookupResponse>();
            try
            {
                response = await VMService.DataService.SSMarineAPI.GetVesselAttributeLookup(enumList, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null && response.Any())
            {
                // Picks the first row whose VlkId equals the key of the inspections mapping
                // attribute. Other rows returned for the module are ignored.
                VesselAttributeLookupResponse inspectionResponse = response.FirstOrDefault(x => x.VlkId == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.EnableVesselMappingInspectionsSOF));
                if (inspectionResponse != null)
                {
                    // The matched row's Name carries the flag value and is converted directly.
                    // When no row matches, _vesselMappingEnabled keeps its previous value.
                    _vesselMappingEnabled = Convert.ToBoolean(inspectionResponse.Name);
                }
            }
        }

        /// <summary>
        /// Loads the responsibilities summaries page by page for the current date range. No
        /// PageSize is set here, so the PagedRequest default applies, unlike the other loaders,
        /// which use 15.
        /// </summary>
        private async Task CallGetInspectionLandingPageSummariesForResponsibilities()
        {
            // A default token can never be cancelled, so the catch below fires only if the service
            // call itself throws OperationCanceledException.
            System.Threading.CancellationToken token = new System.Threading.CancellationToken();

            try
            {
                // Clearing the collection makes PopulateInspectionsSummaries create a fresh one on
                // the first page. Later pages are then appended to that collection rather than to
                // older results.
                Inspections = null;

                PagedRequest pagedRequest = new PagedRequest();
                pagedRequest.PageNumber = 1;

                bool continueCalling = false;

                do
                {
                    var summaries = await VMService.DataService.VesselServiceCoreAPI.GetInspectionLandingPageSummariesForResponsibilitiesPaged(new CorePagedRequest<GetInspectionLandingPageSummariesForResponsibilitiesPagedRequest>
                       (pagedRequest, new GetInspectionLandingPageSummariesForResponsibilitiesPagedRequest()
                       {
                           StartDate = _fromDate.Value,
                           EndDate = _toDate.Value
                       }), token);

                    if (summaries != null)
                    {
                        PopulateInspectionsSummaries(summaries, pagedRequest);

                        // The loop stops once the current page reaches the reported page count.
                        // With TotalPages 3, pages 1, 2 and 3 are requested, and then 3 > 3 ends
                        // it. With TotalPages 0 or 1, only page 1 is requested.
                        continueCalling = summaries.TotalPages > pagedRequest.PageNumber;
                        if (continueCalling)
                            pagedRequest.PageNumber++;
                    }
                    else
                        continueCalling = false;
                    // Releases one busy count per page while IsBusy holds. Once it is false, the
                    // remaining pages load without a busy indicator.
                    if (IsBusy) RemoveIsBusy();
                } while (continueCalling);
            }
            catch (OperationCanceledException)
            { }
        }

        /// <summary>
        /// Same paging loop as the responsibilities loader, filtered to the given office ids and
        /// requesting 15 rows per page.
        /// </summary>
        private async Task CallGetInspectionLandingPageSummariesForOffice(List<string> selectedOfficeIds)
        {
            System.Threading.CancellationToken token = new System.Threading.CancellationToken();

            try
            {
                Inspections = null;

                PagedRequest pagedRequest = new PagedRequest();
                pagedRequest.PageSize = 15;
                pagedRequest.PageNumber = 1;

                bool continueCalling = false;

                do
                {
                    var summaries = await VMService.DataService.VesselServiceCoreAPI.GetInspectionLandingPageSummariesForOfficesPaged(new CorePagedRequest<GetInspectionLandingPageSummariesForOfficesPagedRequest>
                        (pagedRequest, new GetInspectionLandingPageSummariesForOfficesPagedRequest()
                        {
                            OfficeIds = selectedOfficeIds,
                            StartDate = _fromDate.Value,
                            EndDate = _toDate.Value
                        }), token);

                    if (summaries != null)
                    {
                        PopulateInspectionsSummaries(summaries, pagedRequest);

                        // Example: 40 records at 15 per page gives three pages if the service
                        // reports TotalPages 3, so three calls are made.
                        continueCalling = summaries.TotalPages > pagedRequest.PageNumber;

                        if (continueCalling)
                            pagedRequest.PageNumber++;
                    }
                    else
                        continueCalling = false;
                    if (IsBusy) RemoveIsBusy();
                } while (continueCalling);
            }
            catch (OperationCanceledException)
            { }
        }

        /// <summary>
        /// Same paging loop, filtered to the given fleet ids, with 15 rows per page.
        /// </summary>
        private async Task CallGetInspectionLandingPageSummariesForFleet(List<string> selectedFleetIds)
        {
            System.Threading.CancellationToken token = new System.Threading.CancellationToken();

            try
            {
                Inspections = null;

                PagedRequest pagedRequest = new PagedRequest();
                pagedRequest.PageSize = 15;
                pagedRequest.PageNumber = 1;

                bool continueCalling = false;

                do
                {
                    var summaries = await VMService.DataService.VesselServiceCoreAPI.GetInspectionLandingPageSummariesForFleetsPaged(new CorePagedRequest<GetInspectionLandingPageSummariesForFleetsPagedRequest>
                        (pagedRequest, new GetInspectionLandingPageSummariesForFleetsPagedRequest()
                        {
                            FleetIds = selectedFleetIds,
                            StartDate = _fromDate.Value,
                            EndDate = _toDate.Value
                        }), token);

                    if (summaries != null)
                    {
                        PopulateInspectionsSummaries(summaries, pagedRequest);

                        continueCalling = summaries.TotalPages > pagedRequest.PageNumber;

                        if (continueCalling)
                            pagedRequest.PageNumber++;
                    }
                    else
                        continueCalling = false;
                    if (IsBusy) RemoveIsBusy();
                } while (continueCalling);
            }
            catch (OperationCanceledException)
            { }
        }

        /// <summary>
        /// Same paging loop, filtered to the given vessel ids, with 15 rows per page.
        /// </summary>
        private async Task CallGetInspectionLandingPageSummariesForVessels(List<string> selectedVesselIds)
        {
            System.Threading.CancellationToken token = new System.Threading.CancellationToken();

            try
            {
                Inspections = null;

                PagedRequest pagedRequest = new PagedRequest();
                pagedRequest.PageSize = 15;
                pagedRequest.PageNumber = 1;

                bool continueCalling = false;

                do
                {
                    var summaries = await VMService.DataService.VesselServiceCoreAPI.GetInspectionLandingPageSummariesForVesselsPaged(new CorePagedRequest<GetInspectionLandingPageSummariesForVesselsPagedRequest>
                        (pagedRequest, new GetInspectionLandingPageSummariesForVesselsPagedRequest()
                        {
                            VesselIds = selectedVesselIds,
                            StartDate = _fromDate.Value,
                            EndDate = _toDate.Value
                        }), token);

                    if (summaries != null)
                    {
                        PopulateInspectionsSummaries(summaries, pagedRequest);

                        continueCalling = summaries.TotalPages > pagedRequest.PageNumber;

                        if (continueCalling)
                            pagedRequest.PageNumber++;
                    }
                    else
                        continueCalling = false;
                    if (IsBusy) RemoveIsBusy();
                } while (continueCalling);
            }
            catch (OperationCanceledException)
            { }
        }

        /// <summary>
        /// A single loader that picks the vessels, offices, fleets or responsibilities endpoint
        /// from selectedMenuType on every page. Responsibilities ignores selectedIds. A menu type
        /// with no case leaves summaries null, so the loop ends after one pass with an empty
        /// collection.
        /// </summary>
        private async Task CallGetInspectionLandingPageSummaries(List<string> selectedIds, UserMenuItemType selectedMenuType)
        {
            System.Threading.CancellationToken token = new System.Threading.CancellationToken();

            try
            {
                // Unlike the separate loaders, this one creates an empty collection up front, so
                // Inspections is non-null even when the first response is null.
                Inspections = new SpecialisedObservableCollection<VesselInspectionSummariesViewModel>();

                PagedRequest pagedRequest = new PagedRequest();
                pagedRequest.PageSize = 15;
                pagedRequest.PageNumber = 1;

                bool continueCalling = false;

                do
                {
                    PagedResponse<List<VesselInspectionSummaries>> summaries = null;

                    switch (selectedMenuType)
                    {
                        case UserMenuItemType.Vessels:
                            summaries = await VMService.DataService.VesselServiceCoreAPI.GetInspectionLandingPageSummariesForVesselsPaged(new CorePagedRequest<GetInspectionLandingPageSummariesForVesselsPagedRequest>
                                (pagedRequest, new GetInspectionLandingPageSummariesForVesselsPagedRequest()
                                {
                                    VesselIds = selectedIds,
                                    StartDate = _fromDate.Value,
                                    EndDate = _toDate.Value
                                }), token);
                            break;
                        case UserMenuItemType.Offices:
                            summaries = await VMService.DataService.VesselServiceCoreAPI.GetInspectionLandingPageSummariesForOfficesPaged(new CorePagedRequest<GetInspectionLandingPageSummariesForOfficesPagedRequest>
                                (pagedRequest, new GetInspectionLandingPageSummariesForOfficesPagedRequest()
                                {
                                    OfficeIds = selectedIds,
                                    StartDate = _fromDate.Value,
                                    EndDate = _toDate.Value
                                }), token);
                            break;
                        case UserMenuItemType.Fleets:
                            summaries = await VMService.DataService.VesselServiceCoreAPI.GetInspectionLandingPageSummariesForFleetsPaged(new CorePagedRequest<GetInspectionLandingPageSummariesForFleetsPagedRequest>
                                (pagedRequest, new GetInspectionLandingPageSummariesForFleetsPagedRequest()
                                {
                                    FleetIds = selectedIds,
                                    StartDate = _fromDate.Value,
                                    EndDate = _toDate.Value
                                }), token);
                            break;
                        case UserMenuItemType.Responsibilities:
                            summaries = await VMService.DataService.VesselServiceCoreAPI.GetInspectionLandingPageSummariesForResponsibilitiesPaged(new CorePagedRequest<GetInspectionLandingPageSummariesForResponsibilitiesPagedRequest>
                                (pagedRequest, new GetInspectionLandingPageSummariesForResponsibilitiesPagedRequest()
                                {
                                    StartDate = _fromDate.Value,
                                    EndDate = _toDate.Value
                                }), token);
                            break;
                    }

                    if (summaries != null)
                    {
                        // TotalRecords is stored from each page. The value from the last page
                        // received is the one kept.
                        _totalInspections = summaries.TotalRecords;
                        _totalInspections = summaries.TotalRecords;



                        if (summaries.Result != null && Inspections != null)
                        {
                            foreach (var s in summaries.Result)
                            {
                                Inspections.Add(new VesselInspectionSummariesViewModel(s, NavigationContext));
                            }
                        }
                        // HeaderDetail is the running number of rows loaded so far, not
                        // TotalRecords. With 40 records in pages of 15 it reads 15, then 30, then
                        // 40.
                        HeaderDetail = Inspections.Count();
                        continueCalling = summaries.TotalPages > pagedRequest.PageNumber;

                        if (continueCalling)
                            pagedRequest.PageNumber++;
                    }
                    else
                        continueCalling = false;

                    // Busy is released once per page, as in the other loaders.
                    if (IsBusy) RemoveIsBusy();

                    summaries = null;

                } while (continueCalling);

                // Set only after the whole loop finishes without cancellation. The separate
                // loaders above do not change SubGridHeight.
                SubGridHeight = 313;

            }
            catch (OperationCanceledException)
            { }
        }

        /// <summary>
        /// Appends one page of summaries to Inspections, wrapping each in a
        /// VesselInspectionSummariesViewModel with the current NavigationContext, then refreshes
        /// HeaderDetail. A null Result adds nothing but still updates the count.
        /// </summary>
        private void PopulateInspectionsSummaries(PagedResponse<List<VesselInspectionSummaries>> summaries, PagedRequest pagedRequest)
        {
            _totalInspections = summaries.TotalRecords;
            // Creating the collection only when it is null lets the loaders reset it to null once
            // before page 1, after which every later page extends the same collection.
            if(Inspections == null) Inspections = new SpecialisedObservableCollection<VesselInspectionSummariesViewModel>();


            _totalInspections = summaries.TotalRecords;

            if (summaries.Result != null)
            {
                foreach (var s in summaries.Result)
                {
                    Inspections.Add(new VesselInspectionSummariesViewModel(s, NavigationContext));
                }
            }
            // The count covers everything appended since the last reset, so it grows by page size
            // on each call.
            HeaderDetail = Inspections.Count();

        }



        /// <summary>
        /// Fetches inspections for the single SelectedVessel within the current date range, with
        /// totals calculated, and passes them to PopulateInspectionsDetail.
        /// </summary>
        private async Task CallGetInspectionsByVesselIds()
        {
            System.Threading.CancellationToken token = new System.Threading.CancellationToken();

            try
            {


                List<InspectionSummary> summaries = await VMService.DataService.VesselServiceCoreAPI.GetInspectionsByVesselIds(new GetInspectionsByVesselIdsRequest() { VesselIds = new List<string>() { SelectedVessel.VesselId }, FromDate = _fromDate.Value, ToDate = _toDate.Value, CalculateTotals = true }, token);
                PopulateInspectionsDetail(summaries);
                // Runs only after the population step returns. If the request is cancelled or
                // throws, this call is skipped.
                RemoveIsBusy();
            }
            catch (OperationCanceledException)
            { }
        }

        /// <summary>
        /// Fetches inspections due for SelectedVessel from today's date to 30 days later,
        /// independent of _fromDate and _toDate. Being async void, it cannot be awaited, and an
        /// exception other than cancellation is not returned to the caller as a Task.
        /// </summary>
        private async void CallGetDueInspectionsByVesselIds()
        {
            System.Threading.CancellationToken token = new System.Threading.CancellationToken();
            try
            {


                List<InspectionsDueSummary> summaries = await VMService.DataService.VesselServiceCoreAPI.GetDueInspectionsByVesselIds(new GetDueInspectionsByVesselIdsRequest() { VesselIds = new List<string>() { SelectedVessel.VesselId }, FromDate = DateTime.Today, ToDate = DateTime.Today.AddDays(30) }, token);
                PopulateInspectionsDueDetail(summaries);
                // Released only on the success path, as in CallGetInspectionsByVesselIds.
                RemoveIsBusy();
            }
            catch (OperationCanceledException)
            { }
        }

        /// <summary>
        /// Fetches overdue inspections for SelectedVessel with no date range, and feeds them to the
        /// same PopulateInspectionsDueDetail used for due items. It is async void as well, so
        /// callers cannot await its completion.
        /// </summary>
        private async void CallGetOverdueInspectionsByVesselIds()
        {
            System.Threading.CancellationToken token = new System.Threading.CancellationToken();
            try
            {
                List<InspectionsDueSummary> summaries = await VMService.DataService.VesselServiceCoreAPI.GetOverdueInspectionsByVesselIds(new GetOverdueInspectionsByVesselIdsRequest() { VesselIds = new List<string>() { SelectedVessel.VesselId } }, token);
                PopulateInspectionsDueDetail(summaries);
                RemoveIsBusy();
            }
            catch (OperationCanceledException)
            { }
        }
        #endregion
    }
}
