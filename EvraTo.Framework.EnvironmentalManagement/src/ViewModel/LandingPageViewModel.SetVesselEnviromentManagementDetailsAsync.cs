/*
 * Loads the discharge statistics shown on the environmental landing page and turns them into row
 * view models. A discharge request is built either from a request object passed in or from the
 * side filter and current vessel selection, and then sent to the marine data service while the
 * busy indicator is held. The first returned row supplies the logbook column headers. Each row is
 * wired to navigation, status colours and its own logbook lookup items. Afterwards a matching
 * vessel row may be preselected for the attachment view, and the page title may take the vessel
 * name once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.EnvironmentManager;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.EnvironmentManagement;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using static EvraTo.Framework.Common.Module.ViewModelBase.EnvironmentalManagement.Enumerations;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel
{
    public partial class LandingPageViewModel : BaseNavigationViewModel
    {
        #region Private Methods

        #region Load Data

        /// <summary>
        /// Loads the vessel discharge statistics and sets the logbook column headers.
        /// </summary>
        /// <param name="parameter">parameter for load data (in case).</param>
        /// <param name="token">The cancellation token.</param>
        private async Task SetVesselEnviromentManagementDetailsAsync(object parameter, CancellationToken token)
        {
            // Cached vessel and detail state is cleared first, so nothing from a previous load
            // carries into this one.
            _previousVesId = null;
            _currentDetail = _actualcurrentDetail = null;
            // This call is awaited before the busy counter is raised, so this method's busy
            // indicator does not cover it.
            await GetEnvironmentalManagerAttributeListing(token);
            // Each AddIsBusy is paired with the RemoveIsBusy in the finally block, so the counter
            // is released on success, on cancellation and when the service throws.
            this.AddIsBusy();
            // The response stays null if the request is cancelled; every later use checks it for
            // null before reading it.
            List<VesselDischargeResponse> response = default(List<VesselDischargeResponse>);
            try
            {
                var request = new VesselDischargeRequest();
                // A request passed in keeps its own dates. SelectedVessel is rebuilt from
                // request.Item, so Item must not be null on this path.
                if (parameter != null && parameter is VesselDischargeRequest)
                {
                    request = parameter as VesselDischargeRequest;
                    SelectedVessel = new UserMenuItem()
                    {
                        DisplayText = request.Item.DisplayText,
                        Identifier = request.Item.Identifier,
                        UserMenuItemType = request.Item.UserMenuItemType
                    };
                    request.MenuType = GetMenuType();
                    // VesselId is set only when there is no fleet id. A fleet selection is queried
                    // by FleetId alone, and a single vessel by its identifier.
                    request.VesselId = (string.IsNullOrWhiteSpace(GetFleetId()) && SelectedVessel != null) ? SelectedVessel.Identifier : null;
                    request.FleetId = GetFleetId();
                    // The incoming attachment flag is saved here, before the assignment below
                    // overwrites request.IsAttachmentRequired. The preselection step near the end
                    // reads this saved value.
                    _isAttachmentOutstandingSelected = request.IsAttachmentRequired;
                }
                else
                {
                    // The filter dates are widened to whole days. A From and To on the same day
                    // give that day from 00:00:00 to 23:59:59, so records late on the last day are
                    // included.
                    request = new VesselDischargeRequest()
                    {
                        StartDate = new DateTime(SideFilter.FromDate.Year, SideFilter.FromDate.Month, SideFilter.FromDate.Day, 0, 0, 0),
                        EndDate = new DateTime(SideFilter.ToDate.Year, SideFilter.ToDate.Month, SideFilter.ToDate.Day, 23, 59, 59),
                        Item = SelectedVessel,
                        MenuType = GetMenuType(),
                        FleetId = GetFleetId(),
                        VesselId = (string.IsNullOrWhiteSpace(GetFleetId()) && SelectedVessel != null) ? SelectedVessel.Identifier : null,
                    };
                }

                // Every call asks for all three rating levels, whichever path built the request.
                request.VesselRatings = new List<string>() { EnumsHelper.GetKeyValue(VesselRating.Normal), EnumsHelper.GetKeyValue(VesselRating.ReadinessToImprove), EnumsHelper.GetKeyValue(VesselRating.AlertionImprovementPlanNeeded) };
                // The current attachment filter replaces whatever the request carried, on both
                // paths.
                request.IsAttachmentRequired = AttachmentFilterSelected;
                response = await VMService.DataService.SSMarineAPI.GetVesselDischargeStatistics(request, token);
            }
            catch (OperationCanceledException)
            {
                //it may be happen request may be cancel and throw OperationCanceledException Exception
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // The collection is created once and then reused. Cleanup runs on it before any new
            // rows are added.
            if (VesselEnviromentManagementDischargeDetails == null)
            {
                VesselEnviromentManagementDischargeDetails = new SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModel.EnvironmentManagement.VesselDischargeResponseViewModel>(this.NavigationContext);
            }

            VesselEnviromentManagementDischargeDetails.Cleanup();
            // These defaults stay in place when the response is null or empty, or when the first
            // row has no entry for a logbook type.
            OrbPartAHeaderText = "ORB Part I";
            OrbPartBHeaderText = "ORB Part II";
            GarbageHeaderText = "Garbage";
            SewageHeaderText = "Waste Water";
            OzoneAnnexIIHeaderText = "ODS Annex II";
            OzoneAnnexIIIHeaderText = "ODS Annex III";
            WaterBallastHeaderText = "Water Ballast";



            if (response != null && response.Any())
            {
                // Headers come only from the first row's LogbookDetail. For each type, the first
                // entry whose LogbookTypeId matches supplies LogbookTypeHeader, and all rows share
                // that header.
                OrbPartAHeaderText = response.FirstOrDefault().LogbookDetail != null && response.FirstOrDefault().LogbookDetail.Any(x => x.LogbookTypeId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.OilRecordBookPartI)) ? response.FirstOrDefault().LogbookDetail.FirstOrDefault(x => x.LogbookTypeId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.OilRecordBookPartI)).LogbookTypeHeader : OrbPartAHeaderText;
                OrbPartBHeaderText = response.FirstOrDefault().LogbookDetail != null && response.FirstOrDefault().LogbookDetail.Any(x => x.LogbookTypeId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.OilRecordBookPartII)) ? response.FirstOrDefault().LogbookDetail.FirstOrDefault(x => x.LogbookTypeId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.OilRecordBookPartII)).LogbookTypeHeader : OrbPartBHeaderText;
                GarbageHeaderText = response.FirstOrDefault().LogbookDetail != null && response.FirstOrDefault().LogbookDetail.Any(x => x.LogbookTypeId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.GarbageRecordBook)) ? response.FirstOrDefault().LogbookDetail.FirstOrDefault(x => x.LogbookTypeId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.GarbageRecordBook)).LogbookTypeHeader : GarbageHeaderText;
                SewageHeaderText = response.FirstOrDefault().LogbookDetail != null && response.FirstOrDefault().LogbookDetail.Any(x => x.LogbookTypeId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.Sewage)) ? response.FirstOrDefault().LogbookDetail.FirstOrDefault(x => x.LogbookTypeId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.Sewage)).LogbookTypeHeader : SewageHeaderText;
                // Ozone entries are told apart by AnnexureId, so annex II and annex III each fill
                // their own header from entries of the same logbook type.
                OzoneAnnexIIHeaderText = response.FirstOrDefault().LogbookDetail != null && response.FirstOrDefault().LogbookDetail.Any(x => x.LogbookTypeId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.Ozone) && x.AnnexureId == EnumsHelper.GetKeyValue(ODSAnnexure.AnnexII)) ? response.FirstOrDefault().LogbookDetail.FirstOrDefault(x => x.LogbookTypeId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.Ozone) && x.AnnexureId == EnumsHelper.GetKeyValue(ODSAnnexure.AnnexII)).LogbookTypeHeader : OzoneAnnexIIHeaderText;
                OzoneAnnexIIIHeaderText = response.FirstOrDefault().LogbookDetail != null && response.FirstOrDefault().LogbookDetail.Any(x => x.LogbookTypeId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.Ozone) && x.AnnexureId == EnumsHelper.GetKeyValue(ODSAnnexure.AnnexIII)) ? response.FirstOrDefault().LogbookDetail.FirstOrDefault(x => x.LogbookTypeId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.Ozone) && x.AnnexureId == EnumsHelper.GetKeyValue(ODSAnnexure.AnnexIII)).LogbookTypeHeader : OzoneAnnexIIIHeaderText;
                WaterBallastHeaderText = response.FirstOrDefault().LogbookDetail != null && response.FirstOrDefault().LogbookDetail.Any(x => x.LogbookTypeId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.WaterBallastManagementLog)) ? response.FirstOrDefault().LogbookDetail.FirstOrDefault(x => x.LogbookTypeId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.WaterBallastManagementLog)).LogbookTypeHeader : WaterBallastHeaderText;
                // Each response item becomes one row. IsAttachmentOutstanding is true when at
                // least one of its logbook entries requires an attachment, and false when
                // LogbookDetail is null or empty.
                VesselEnviromentManagementDischargeDetails.AddRange(response.Select(obj => new
                            EvraTo.Framework.Common.Module.ViewModel.EnvironmentManagement.VesselDischargeResponseViewModel(obj, this.NavigationContext)
                            {
                                DueDate = System.DateTime.Now,
                                //->PRS2050
                                IsAttachmentOutstanding = obj.LogbookDetail != null && obj.LogbookDetail.Any(l => l.IsAttachmentRequired)
                                //<-
                            }));
                // The rows are wired only after AddRange, because the wiring touches the row
                // objects that are now in the collection.
                foreach (var item in VesselEnviromentManagementDischargeDetails)
                {
                    item.ActionCommandMethod = DisplayDischargeDetails;
                    item.SetLogbookStatusColor(_logbookStatusColorList);

                    // Each row gets its own new lookup items built from the shared LogbookTypeList
                    // entities, each carrying the navigation delegate. The list stays null when
                    // LogbookTypeList is null.
                    item.LogbookTypeList = LogbookTypeList != null ? new SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModelBase.EnvironmentalManagerAttributeLookupViewModel>(LogbookTypeList.ToList().Select(x => new EvraTo.Framework.Common.Module.ViewModelBase.EnvironmentalManagerAttributeLookupViewModel(x.Entity, this.NavigationContext)
                    {
                        NavigateEnvManager = NavigateToEnviromentManagmentDetail,
                    })) : null;
                    if (item.LogbookTypeList != null && item.LogbookTypeList.Any())
                    {
                        // Every lookup item of a row is given that row's Paramters, so navigation
                        // from the item carries the row's context.
                        item.LogbookTypeList.ToList().ForEach(x => x.Paramters = item.Paramters);
                    }
                }
                // Sentinel values are requested for the vessel ids of all loaded rows. This runs
                // only when the response had rows.
                await GetVesselSentinelValue(VesselEnviromentManagementDischargeDetails.Select(x => x.VesselId).ToList());
            }

            // Command states are refreshed even when nothing loaded, so commands reflect an empty
            // list too.
            RaiseCommandChanges();


            //name attachment after binding is deceided based on selection ->PRS1749
            if (_isAttachmentOutstandingSelected && SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier))
            {

                // The row is found by comparing VesselId with the selected vessel's identifier,
                // and the first match wins. If no row matches, nothing is selected and no
                // discharge details are set.
                if (VesselEnviromentManagementDischargeDetails != null && VesselEnviromentManagementDischargeDetails.Any())
                {
                    _selectedVesselEnviromentManagementDetails = VesselEnviromentManagementDischargeDetails.FirstOrDefault(x => x.VesselId == SelectedVessel.Identifier);
                    if (_selectedVesselEnviromentManagementDetails != null)
                    {
                        // The backing field is assigned directly, so the property change is raised
                        // by hand before SetDischargeDetails opens the attachment count view for
                        // that row.
                        _selectedVesselEnviromentManagementDetails.IsSelected = true;
                        RaisePropertyChanged(() => SelectedVesselEnviromentManagementDetails);
                        SetDischargeDetails(SelectedVessel.Identifier, new EnvironmentLandingPageDetails() { Type = EnvLAndingCountType.Attachment, ValueData = SelectedVesselEnviromentManagementDetails.AttachmentOutstandingCount });
                    }
                }

            }
            //<-
            //If the source is menu and page is content page (menu type vessel), set title with vessel name ->PRS1818
            if (_isVesselHeaderRequired && SelectedVessel != null && SelectedVessel.UserMenuItemType == UserMenuItemType.Vessel &&
                response != null && response.Any(x => !string.IsNullOrWhiteSpace(x.VesselName)))
            {
                //Get the vessel name from first discharge request (consolidated name through logics from BAL)
                _selectedVessel.DisplayText = response.FirstOrDefault().VesselName; ;
                // DisplayText was written through the backing field, so SelectedVessel raises its
                // change explicitly. Clearing the flag limits the title update to the first load
                // that returns a vessel name.
                RaisePropertyChanged(() => SelectedVessel);
                _isVesselHeaderRequired = false;
            }
            //<-
        }
        #endregion
        #endregion
    }

}
