/*
 * Turns the different forms a navigation request can arrive in into a single
 * PMSNavigationParameter. Transform dispatches on the runtime type of its input. A string is first
 * offered to ContextDataHelper and otherwise read as a JSON key/value map. When that map has a
 * PwoId, the work-order details are fetched through the data service and used as the base. A ready
 * PMSNavigationParameter is passed through, and a Dictionary is copied key by key. Each call
 * builds a new result object, so the only state kept between calls is the cancellation token
 * managed by the base view model.
 */
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Module.Helper.Data.Interface;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.CDS;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel
{
    /// <summary>
    /// Exposes one asynchronous Transform, so callers must await it; only the PwoId path actually
    /// calls a service.
    /// </summary>
    public class ParameterTransform : BaseViewModel, ITransform<Task<PMSNavigationParameter>>
    {
        public async Task<PMSNavigationParameter> Transform(object parameter)
        {
            PMSNavigationParameter navigationParameter;
            // A null input fails this test and falls through the type checks below to the final
            // branch.
            if (parameter != null && parameter is string)
            {
                navigationParameter = ContextDataHelper.GetAllSourceParameters(new PMSNavigationParameter(), parameter as string) as PMSNavigationParameter;
                if (navigationParameter != null)
                {
                    return navigationParameter;
                }
                // Reached only when the context helper gave no PMSNavigationParameter; in that
                // case navigationParameter still holds null from the line above.
                Dictionary<string, object> param = JsonConvert.DeserializeObject<Dictionary<string, object>>(Convert.ToString(parameter));
                if (param != null)
                {
                    // Defaults are created first so the key handlers below can write into
                    // WorkOrderRequest and SpareDetail without null checks when no PwoId
                    // replacement happens.
                    navigationParameter = new PMSNavigationParameter();
                    navigationParameter.WorkOrderRequest = new WorkBasketDetailRequest();
                    navigationParameter.SpareDetail = new SearchSparePartRequest();
                    if (param.ContainsKey("PwoId"))
                    {
                        // The PwoId value is stringified whatever its JSON type, so a number 42 is
                        // sent as "42".
                        var result = await this.GetWONavigationParameterDetailAsync(param["PwoId"].ToString());
                        if (result != null)
                        {
                            // The replacement is built without WorkOrderRequest or SpareDetail, so
                            // fresh ones are set only where a key below writes to them.
                            navigationParameter = this.TransformToWONavigationParameter(result);
                            if (param.ContainsKey("Criticality"))
                            {
                                navigationParameter.WorkOrderRequest = new WorkBasketDetailRequest();
                            }
                            if (param.ContainsKey("VesselId") || param.ContainsKey("Critical") || param.ContainsKey("ROBLessThanMin"))
                            {
                                navigationParameter.SpareDetail = new SearchSparePartRequest();
                            }
                        }
                    }
                    // VesselId both sets the top-level id and the spare-part filter, and it keeps
                    // SelectedVessel in step. An existing vessel item from the PwoId lookup is
                    // updated in place, otherwise a new Vessel-type menu item is created.
                    if (param.ContainsKey("VesselId"))
                    {
                        navigationParameter.VesselId = param["VesselId"].ToString();
                        navigationParameter.SpareDetail.VesId = param["VesselId"].ToString();
                        if (navigationParameter.SelectedVessel != null)
                        {
                            navigationParameter.SelectedVessel.Identifier = navigationParameter.VesselId;
                        }
                        else
                        {
                            navigationParameter.SelectedVessel = new UserMenuItem { Identifier = navigationParameter.VesselId, UserMenuItemType = UserMenuItemType.Vessel };
                        }
                    }
                    if (param.ContainsKey("Criticality"))
                    {
                        int Critical = Convert.ToInt32(param["Criticality"]);
                        navigationParameter.WorkOrderRequest.Criticality = Critical;
                    }
                    if (param.ContainsKey("Critical"))
                    {
                        navigationParameter.SpareDetail.Critical = Convert.ToInt32(param["Critical"]);
                    }
                    if (param.ContainsKey("ROBLessThanMin"))
                    {
                        // Maps the flag to 1 for true and -1 for false, so a JSON false still sets
                        // a filter value rather than leaving the default.
                        navigationParameter.SpareDetail.ROBLessThanMin = Convert.ToBoolean(param["ROBLessThanMin"]) ? 1 : -1;
                    }
                    // WorkOrderRequest is null only when a PwoId result replaced the defaults and
                    // no Criticality key was sent. Otherwise the range covers the current calendar
                    // month, from day 1 of this month to day 1 of the next, with AddMonths rolling
                    // December into January.
                    if (navigationParameter.WorkOrderRequest != null)
                    {
                        navigationParameter.WorkOrderRequest.FromDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
                        navigationParameter.WorkOrderRequest.ToDate = navigationParameter.WorkOrderRequest.FromDate.Value.AddMonths(1);
                    }
                }
            }
            else if (parameter is PMSNavigationParameter)
            {
                navigationParameter = TransformToWOWithOtherNavigationParameter(parameter);
            }
            else if (parameter is Dictionary<string, object>)
            {
                navigationParameter = TransformFromDictionaryToNavigationParameter(parameter);
            }
            else
            {
                // Input that is null or of any type not handled above ends here, and the as-cast
                // then yields null.
                navigationParameter = parameter as PMSNavigationParameter;
            }
            return navigationParameter;
        }

        /// <summary>
        /// Returns null when the request is cancelled, so Transform keeps the default parameter
        /// built from the JSON keys. Any other exception propagates to the caller.
        /// </summary>
        private async Task<WONavigationParameterResponse> GetWONavigationParameterDetailAsync(string pwoId)
        {
            // The previous token is released before a new one is made, so a newer Transform call
            // supersedes an in-flight lookup instead of running alongside it.
            this.ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = this.CreateCurrentCancelationToken();
            try
            {
                var service = this.VMService.DataService;
                var response = await service.VesselPMSService.GetWONavigationParameterDetail(
                    new WONavigationParameterRequest() { PwoId = pwoId },
                    cancelToken);
                return response;
            }
            catch (OperationCanceledException)
            {
            }

            return null;
        }

        /// <summary>
        /// Returns the input cast to PMSNavigationParameter whether or not VesselId is filled in,
        /// so both branches give the same object.
        /// </summary>
        private PMSNavigationParameter TransformToWOWithOtherNavigationParameter(object parameter)
        {
            var request = parameter as PMSNavigationParameter;
            if (request != null && !string.IsNullOrWhiteSpace(request.VesselId))
            {
                return request;
            }
            return parameter as PMSNavigationParameter;
        }

        /// <summary>
        /// Copies only the ids and vessel identity from the service response. WorkOrderRequest and
        /// SpareDetail are left unset for the caller to fill.
        /// </summary>
        private PMSNavigationParameter TransformToWONavigationParameter(WONavigationParameterResponse response)
        {
            var navigationParameter = new PMSNavigationParameter()
            {
                WorkOrderId = response.PwoId,
                ScheduleTaskId = response.PstId,
                ComponentId = response.PtrId,
                ShowBlueRibbonActions = true,
                SelectedVessel = new UserMenuItem()
                {
                    Identifier = response.VesselId,
                    DisplayText = response.VesselName,
                    UserMenuItemType = UserMenuItemType.Vessel
                }
            };
            return navigationParameter;
        }

        /// <summary>
        /// Missing keys leave the new object's defaults in place, and the as-casts give null when a
        /// value has another type. The direct (bool) casts on IsFromVesselDashboard and
        /// LocateComponent throw if the value is null or not a boxed bool.
        /// </summary>
        private PMSNavigationParameter TransformFromDictionaryToNavigationParameter(object parameter)
        {
            var navigationParameter = new PMSNavigationParameter();
            var parameters = parameter as Dictionary<string, object>;
            if (parameters != null)
            {
                if (parameters.ContainsKey("WorkOrderRequest"))
                {
                    navigationParameter.WorkOrderRequest = parameters["WorkOrderRequest"] as WorkBasketDetailRequest;
                }
                if (parameters.ContainsKey("UserMenuItemParam"))
                {
                    navigationParameter.SelectedVessel = parameters["UserMenuItemParam"] as UserMenuItem;
                }
                if (parameters.ContainsKey("WorkOrderId"))
                {
                    navigationParameter.WorkOrderId = parameters["WorkOrderId"] as string;
                }
                if (parameters.ContainsKey("IsFromVesselDashboard"))
                {
                    navigationParameter.IsFromVesselDashboard = (bool)parameters["IsFromVesselDashboard"];
                }
                if (parameters.ContainsKey("SpareDetail"))
                {
                    navigationParameter.SpareDetail = parameters["SpareDetail"] as SearchSparePartRequest;
                }
                if (parameters.ContainsKey("VesselInventoryId"))
                {
                    navigationParameter.VesselInventoryId = parameters["VesselInventoryId"] as string;
                }
                if (parameters.ContainsKey("LocateComponent"))
                {
                    navigationParameter.LocateComponent = (bool)parameters["LocateComponent"];
                }
            }
            return navigationParameter;
        }
    }
}
