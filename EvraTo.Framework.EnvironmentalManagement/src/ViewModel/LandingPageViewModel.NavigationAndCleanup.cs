/*
 * Routing, data loading and teardown for the environmental management landing page.
 * NavigateToEnviromentManagmentDetail is the single routing point. It accepts either a dictionary
 * of keys or a discharge-detail row, and sends the user to logbook setup, the SECA page or the
 * browse page. NavigateLogBookSelectionDialog passes that same method to the logbook selection
 * dialog, so a logbook picked there is routed back through it. The loaders wrap each service call
 * in AddIsBusy/RemoveIsBusy and ignore cancellation. Cleanup unregisters the messenger handlers
 * and releases every child view model before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model.Sentinel;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Documents;
using EvraTo.Framework.Common.Module.ViewModel.EnvironmentManagement;
using EvraTo.Framework.Common.Module.ViewModel.SentinelDashboard;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.EnvironmentalManagement;
using static EvraTo.Framework.Common.Module.ViewModelBase.EnvironmentalManagement.Enumerations;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;
using VesselDischargeResponseViewModel = EvraTo.Framework.Common.Module.ViewModel.EnvironmentManagement.VesselDischargeResponseViewModel;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel
{
    public partial class LandingPageViewModel : BaseNavigationViewModel
    {
        #region Methods


        /// <summary>
        /// Routes on the type of objectByKeys. For a dictionary, the LogbookTypeId value picks
        /// logbook setup, the SECA page, or, for any other value, the browse page. For a
        /// VesselDischargeDetailsResponseViewModel, a browse-page dictionary is built from the row
        /// and _currentDetail. Any other input does nothing, and so does a row while _currentDetail
        /// is null.
        /// </summary>
        private void NavigateToEnviromentManagmentDetail(object objectByKeys)
        {
            // Closes the action menu on every vessel row that has one open, so no menu stays open
            // behind the page being navigated to.
            if (VesselEnviromentManagementDischargeDetails != null && VesselEnviromentManagementDischargeDetails.Any(x => x.IsActionsOpen))
                VesselEnviromentManagementDischargeDetails.Where(x => x.IsActionsOpen)
                  .ToList().ForEach(x => x.IsActionsOpen = false);
            if (objectByKeys != null && objectByKeys is Dictionary<string, object>)
            {
                var parameter = objectByKeys as Dictionary<string, object>;
                // The RENTEVIA zone entry opens logbook setup. View mode is on whenever the user lacks
                // the permission behind that security key.
                if (parameter != null && parameter.ContainsKey("LogbookTypeId") && parameter["LogbookTypeId"].ToString() == EvraTo.DataServices.Shared.Enumerations.Vessel.OverviewAdditionalMenu.ECAZONE.GetKeyValue())
                {
                    // VesselId is read with "as String", so a non-string value becomes null and
                    // nothing is opened.
                    var @params = new EnvironmentalManagementParameter
                    {
                        VesselId = parameter.ContainsKey("VesselId") ? parameter["VesselId"] as String : null,
                        IsViewMode = !VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "ACE4F272-9D09-4604-A99D-BB4240BF7511").Permission
                    };
                    // With no VesselId nothing is opened for the RENTEVIA zone entry, and no alert is
                    // shown.
                    if (@params != null && !string.IsNullOrWhiteSpace(@params.VesselId))
                    {
                        // A vessel found in the loaded rows must pass the activation check below,
                        // while a vessel not in the list goes to logbook setup unchecked.
                        if (VesselEnviromentManagementDischargeDetails != null && VesselEnviromentManagementDischargeDetails.Any(x => x.VesselId == @params.VesselId))
                        {
                            var vesselInfo = VesselEnviromentManagementDischargeDetails.FirstOrDefault(x => x.VesselId == @params.VesselId);
                            // Any value of IsElectronicLogbookActivated, true or false, allows
                            // setup; only null shows the row's ActivationDescription instead.
                            if (vesselInfo.IsElectronicLogbookActivated.HasValue)
                            {
                                VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEventTypeView(NavigationContext, @params, "EventLogbookSetupNavigationView");
                            }
                            else
                            {
                                VMService.DialogService.Alert(vesselInfo.ActivationDescription);
                            }
                        }
                        else
                            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEventTypeView(NavigationContext, @params, "EventLogbookSetupNavigationView");
                    }
                   
                }
                else if (parameter != null && parameter.ContainsKey("LogbookTypeId") && parameter["LogbookTypeId"].ToString() == EvraTo.DataServices.Shared.Enumerations.Vessel.OverviewAdditionalMenu.SECA.GetKeyValue())
                {
                    // The SECA page takes the vessel through a UserMenuItem, with the id as
                    // Identifier and the name as DisplayText, rather than through VesselId.
                    var @params = new EnvironmentalManagementParameter
                    {
                        MenuItem = new UserMenuItem { Identifier = parameter.ContainsKey("VesselId") ? parameter["VesselId"] as String : null, DisplayText = parameter.ContainsKey("VesselName") ? parameter["VesselName"] as String : null }
                    };

                    VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToSECA(@params);
                }

                else if (parameter != null)
                {
                    // Writes the side filter's dates into the caller's own dictionary, replacing
                    // any FromDate/ToDate it carried; without a side filter the dictionary is
                    // passed on unchanged.
                    if (SideFilter != null)
                    {
                        parameter["FromDate"] = SideFilter.FromDate;
                        parameter["ToDate"] = SideFilter.ToDate;                        
                    }
                    VMService.ModuleNavigationService.EnvironmentalManagement.EnvironmentalManagementNavigationBrowsePage(parameter);
                }
            }
            else if (objectByKeys != null && objectByKeys is VesselDischargeDetailsResponseViewModel && _currentDetail != null)
            {
                // If _currentDetail has a MinDate, the range runs from MinDate to the last
                // millisecond of today: Today plus one day minus 1 ms gives 23:59:59.999 today.
                // Otherwise the side filter range is used, or null without a side filter.
                // _currentDetail.SourceId takes precedence over the row's LogbookId for the
                // logbook and event keys. The _vesselId field takes precedence over the row's
                // VesselId.
                var selectedObject = objectByKeys as VesselDischargeDetailsResponseViewModel;
                //Passing Parameters for browse list
                var paramters = new Dictionary<string, object>
                {
                    ["FromDate"] = _currentDetail.MinDate ?? SideFilter?.FromDate,
                    ["ToDate"] = _currentDetail.MinDate.HasValue ? DateTime.Today.AddDays(1).AddMilliseconds(-1) : SideFilter?.ToDate,
                    ["LogbookTypeId"] = setLogbookTypeIdOrName(_currentDetail.SourceId ?? selectedObject.LogbookId, true),
                    ["LogbookTypeName"] = setLogbookTypeIdOrName(_currentDetail.SourceId ?? selectedObject.LogbookId, false),
                    ["SelectedEventTypeIds"] = setEvetTypeIds(_currentDetail.SourceId ?? selectedObject.LogbookId),
                    ["BunkeringId"] = selectedObject.DischargeId,
                    ["DischargeType"] = selectedObject.DischargeType,
                    ["SelectedStatusIds"] = setStatusIds(_currentDetail.Type),
                    ["VesselId"] = !string.IsNullOrWhiteSpace(_vesselId) ? _vesselId : selectedObject.VesselId,
                    ["VesselName"] = SelectedVessel?.DisplayText,
                    ["IsVesselClickedKey"] = true,
                    ["IsOutstandingAttachmentFlag"] = _currentDetail.Type.Equals(EnvLAndingCountType.OperationalDischarge)
                };
                // The attachment flag is true only when the current count type is
                // OperationalDischarge.
                VMService.ModuleNavigationService.EnvironmentalManagement.EnvironmentalManagementNavigationBrowsePage(paramters);
            }
        }

        /// <summary>
        /// To Navigate to Log Book Selection Dialog
        /// </summary>
        /// <param name="parameter"></param>
        private void NavigateLogBookSelectionDialog(object parameter)
        {
            // A null parameter or one of another type still opens the dialog, only with no vessel
            // id or name.
            var details = (parameter != null && parameter is VesselDischargeResponseViewModel) ? (parameter as VesselDischargeResponseViewModel) : null;
            // The dialog calls NavigateEnvManDetail with the chosen logbook's key dictionary and
            // then closes itself, so the choice is routed by this view model.
            var @params = new EnvironmentalManagementParameter
            {
                NavigateEnvManDetail = NavigateToEnviromentManagmentDetail,
                VesselId = details?.VesselId,
                VesselName = details?.VesselName
            };
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToLogBookSelectionDialogView(NavigationContext, @params);
        }

        /// <summary>
        /// Clears _eventTypeList before the fetch, so a cancelled request leaves it null rather
        /// than stale. Exceptions other than cancellation propagate after the busy count is
        /// released.
        /// </summary>
        private async Task GetEventsListing(CancellationToken token)
        {
            _eventTypeList = null;
            AddIsBusy();
            try
            {
                EnvironmentLogbookDischargeEventRequest request = new EnvironmentLogbookDischargeEventRequest();
                if (request != null)
                {
                    _eventTypeList = await VMService.DataService.VesselEnvManService.GetEnvironmentLogbookDischargeEvent(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Same pattern as GetEventsListing, asking only for the LogbookStatus lookup.
        /// _logbookStatusColorList stays null when the request is cancelled.
        /// </summary>
        private async Task GetLogbookStatusColorList(CancellationToken token)
        {
            _logbookStatusColorList = null;
            AddIsBusy();
            try
            {
                _logbookStatusColorList = await VMService.DataService.VesselEnvManService.GetEnvironmentalManagerAttributeLookup(new List<EvraTo.DataServices.Shared.Enumerations.Vessel.EnvironmentAttributeLookup> { EvraTo.DataServices.Shared.Enumerations.Vessel.EnvironmentAttributeLookup.LogbookStatus }, token);                
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Creates the guidance document view model only once; later calls reuse it until Cleanup
        /// sets it back to null.
        /// </summary>
        private void NavigateToGuidanceDocument()
        {
            if (GuidanceDocumentDetail == null)
            {
                var guidanceDocumentsearchFilter = new AttachmentParameters()
                {
                    DocumentSubModule = EvraTo.DataServices.Shared.Enumerations.Common.SubModule.EnvironmentalManagementGuidanceDocument,
                    Category = EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory.WORKINSTRUCTION,
                    SourceId = EvraTo.DataServices.Shared.Enumerations.Common.DocumentCategoryType.DynamicDocument.GetKeyValue(),
                    DctId = EvraTo.DataServices.Shared.Enumerations.Common.DocumentCategoryType.DynamicDocument.GetKeyValue(),
                    EtxId = "GLAS00000129"
                };

                GuidanceDocumentDetail = new GuidanceDocumentDetailViewModel(NavigationContext, guidanceDocumentsearchFilter);
            }
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Fetches sentinel scores only in the fleet view and only for a non-empty id list. On
        /// cancellation the values stay null and no row is touched.
        /// </summary>
        private async Task GetVesselSentinelValue(List<string> vesselIds)
        {
            if (IsVesselView)
            {
                return;
            }

            AddIsBusy();
            // The token is taken after AddIsBusy, so the busy count is raised before any await.
            var cancellationToken = GetCurrentCancellationToken();
            List<VesselSentinelScoreResponse> vesselSentinelValues = null;
            try
            {
                if (vesselIds != null && vesselIds.Any())
                {
                    vesselSentinelValues = await VMService.DataService.SSSentinelAPI.GetVesselSentinelScore(vesselIds, cancellationToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Matches scores to rows by VesselId; rows with no matching score keep whatever
            // VesselSentinelValue they had.
            if (vesselSentinelValues != null && vesselSentinelValues.Any() && VesselEnviromentManagementDischargeDetails != null && VesselEnviromentManagementDischargeDetails.Any())
            {
                foreach (var vessel in VesselEnviromentManagementDischargeDetails)
                {
                    var vesselSentinelValue = vesselSentinelValues.FirstOrDefault(x => x.VesselId == vessel.VesselId);
                    if (vesselSentinelValue != null)
                    {
                        vessel.VesselSentinelValue = new VesselSentinelScoreResponseViewModel(vesselSentinelValue, NavigationContext);
                    }
                }
            }
        }
        /// <summary>
        /// Unregisters both messenger subscriptions first, so this instance stops receiving
        /// landing-page and refresh messages before its children are released.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<string>(this, "EnvironmentalManagementLandingPage", OnEnviromentManagementDischargeDetail);
            Messenger.Default.Unregister<bool>(this, "RefreshLandingPage", RefreshLandingPage);

            // Clears the remembered vessel selection and ids so none survives into a later use of
            // the instance.
            _selectedVessel = null;
            _vesselId = null;
            _previousVesId = null;

            if(_wasteDischargeList != null)
            {
                _wasteDischargeList.Cleanup();
                _wasteDischargeList = null;
            }

            if(_portRestrictionList != null)
            {
                _portRestrictionList.Cleanup();
                _portRestrictionList = null;
            }

            if(_emissionDischargeList != null)
            {
                _emissionDischargeList.Cleanup();
                _emissionDischargeList = null;
            }

            if(_currentDetail != null)
            {
                _currentDetail.Cleanup();
                _currentDetail = null;
            }

            // Commands are only dropped, with no Cleanup call on them.
            if (_navigatePositionListCommand != null)
            {
                _navigatePositionListCommand = null;
            }

            if (_vesselDetailsCommand != null)
            {
                _vesselDetailsCommand = null;
            }

            if(GuidanceDocumentDetail != null)
            {
                GuidanceDocumentDetail.Cleanup();
                GuidanceDocumentDetail = null;
            }

            if (_navigateEnviromentManagmentDetailCommand != null)
            {
                _navigateEnviromentManagmentDetailCommand = null;
            }

            if (SelectedVesselEnviromentManagementDetails != null)
            {
                SelectedVesselEnviromentManagementDetails.Cleanup();
                SelectedVesselEnviromentManagementDetails = null;
            }

            if (VesselEnviromentManagementDischargeDetails != null)
            {
                VesselEnviromentManagementDischargeDetails.Cleanup();
                VesselEnviromentManagementDischargeDetails = null;
            }

            if (VesselNextPosition != null)
            {
                VesselNextPosition.Cleanup();
                VesselNextPosition = null;
            }

            if (SideFilter != null)
            {
                SideFilter.Cleanup();
                SideFilter = null;
            }
            // DischargeDetails is cleaned only if it implements ICleanup, but it is set to null in
            // either case.
            if (DischargeDetails != null)
            {                
                ICleanup dischargeDetails = DischargeDetails as ICleanup;
                if (dischargeDetails != null)
                {
                    dischargeDetails.Cleanup();
                }
                DischargeDetails = null;
            }
            _refreshCommand = null;
            _navigateMapsCommand = null;
            _navigateToGuidanceDocumentCommand = null;
            // The base cleanup runs last, after every child of this class has been released.
            base.Cleanup();
        }
        #endregion
    }
}
