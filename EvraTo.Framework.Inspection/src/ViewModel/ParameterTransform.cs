/*
 * Converts a navigation argument into InspectionsStartParameters for the inspection module. A
 * string is parsed as JSON into a key-value map. If it carries an InspectionId, a data-service
 * lookup seeds the result, and the remaining keys then override or fill in the vessel, date range,
 * filter categories, location and dialog flag. An existing InspectionsStartParameters object is
 * passed through, and any other input yields a new empty one. The service lookup runs under a
 * cancellation token managed by the base view model.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.Module.Helper.Data.Interface;
using EvraTo.Framework.Common.ViewModel;
using System.Collections.Generic;
using Newtonsoft.Json;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Contracts.Custom.Inspections;

namespace EvraTo.Framework.Inspection.ViewModel
{
    /// <summary>
    /// Registered in the view model locator as the ITransform for start parameters; it derives from
    /// BaseViewModel to reach VMService and the cancellation token helpers.
    /// </summary>
    public class ParameterTransform : BaseViewModel, ITransform<Task<EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionsStartParameters>>
    {
        #region Implementation - ITransform<ModuleNavigationParameter>

        /// <summary>
        /// Transform the module navigation arguments to parameters.
        /// </summary>
        public async Task<EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionsStartParameters> Transform(object parameter)
        {
            // Starting point for the result; if the JSON deserializes to null, this object is
            // returned with none of the keys applied.
            var inspectionsStartParameters = new EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionsStartParameters();
            if (parameter is string)
            {
                // Map values arrive as JSON-typed objects, so most of them are read through
                // ToString or Convert below; malformed JSON throws from this call.
                var param = JsonConvert.DeserializeObject<Dictionary<string, object>>(Convert.ToString(parameter));
                if (param != null)
                {
                    // Inspection Id
                    if (param.ContainsKey("InspectionId"))
                    {
                        // Fetches the stored navigation details for the inspection; a null
                        // response, which is also what a cancelled lookup returns, keeps the
                        // default object.
                        var response = await this.GetVesselInspectionNavigationParameterDetailAsync(param["InspectionId"].ToString());
                        if (response != null)
                        {
                            if (param.ContainsKey("FindingId"))
                            {

                                // Set on the response before conversion so that it flows into
                                // FindingId and turns on IsFindingTabSelected.
                                response.FindingId = param["FindingId"].ToString();
                            }

                            // Replaces the object wholesale, so every key handled below acts as an
                            // override on top of the fetched values.
                            inspectionsStartParameters = this.TransformToInspectionNavigationParameter(response);
                        }
                    }

                    if (param.ContainsKey("InspectionTypeId"))
                    {
                        // Overrides the single-item type list taken from the response, if any.
                        inspectionsStartParameters.InspectionTypeList = new List<string>(new string[] { param["InspectionTypeId"].ToString() });
                    }

                    // Vessel Id.
                    if (param.ContainsKey("VesselId"))
                    {
                        inspectionsStartParameters.VesselId = param["VesselId"].ToString();
                        // The filter is a vessel-type menu item built from the same id.
                        inspectionsStartParameters.Filter = new UserMenuItem { Identifier = inspectionsStartParameters.VesselId, UserMenuItemType = UserMenuItemType.Vessel };
                    }

                    // End Date.
                    if (param.ContainsKey("ToDate"))
                    {
                        // An explicit ToDate wins; otherwise a date from the fetched inspection is
                        // kept, and only when none exists does it fall back to today, which makes
                        // ToDate.Value safe to read in the start-date logic.
                        inspectionsStartParameters.ToDate = Convert.ToDateTime(param["ToDate"]);
                    }
                    else if (!inspectionsStartParameters.ToDate.HasValue)
                    {
                        inspectionsStartParameters.ToDate = DateTime.Today;
                    }

                    // Start Date.
                    if (param.ContainsKey("FromDateIntervalType"))
                    {
                        // The interval is added as given, so FromDateInterval -6 with Months
                        // yields six months before ToDate, while a positive value would place
                        // FromDate after it; an unrecognised interval type leaves FromDate
                        // unchanged.
                        if ((string)param["FromDateIntervalType"] == JobIntervalType.Months.GetKeyValue())
                        {
                            inspectionsStartParameters.FromDate = inspectionsStartParameters.ToDate.Value.AddMonths(Convert.ToInt32(param["FromDateInterval"]));
                        }
                        else if ((string)param["FromDateIntervalType"] == JobIntervalType.Years.GetKeyValue())
                        {
                            inspectionsStartParameters.FromDate = inspectionsStartParameters.ToDate.Value.AddYears(Convert.ToInt32(param["FromDateInterval"]));
                        }
                    }
                    else if (param.ContainsKey("FromDate"))
                    {
                        // Used only when no interval type is given; when neither key is present,
                        // the else branch replaces any FromDate that came from the fetched
                        // inspection.
                        inspectionsStartParameters.FromDate = Convert.ToDateTime(param["FromDate"]);
                    }
                    else
                    {
                        // Always set the start date to minus 3 months.
                        inspectionsStartParameters.FromDate = inspectionsStartParameters.ToDate.Value.AddMonths(-3);
                    }

                    //Inspection Filter List
                    if (param.ContainsKey("InspectionFilterList"))
                    {
                        inspectionsStartParameters.InspectionFilterList = new List<EvraTo.DataServices.Shared.Enumerations.Vessel.InspectionsFilter>();
                        // Entries are compared exactly against each filter's key value, with case
                        // sensitivity and no trimming; unknown entries are skipped and a repeated
                        // entry is added again.
                        var typeIds = param["InspectionFilterList"].ToString();
                        var classificationIds = typeIds.Split(',');
                        if (classificationIds != null && classificationIds.Length > 0)
                        {
                            foreach (var filter in classificationIds)
                            {
                                if (filter.Equals(InspectionsFilter.PortState.GetKeyValue()))
                                {
                                    inspectionsStartParameters.InspectionFilterList.Add(InspectionsFilter.PortState);
                                }
                                else if (filter.Equals(InspectionsFilter.Company.GetKeyValue()))
                                {
                                    inspectionsStartParameters.InspectionFilterList.Add(InspectionsFilter.Company);
                                }
                                else if (filter.Equals(InspectionsFilter.ConcernItem.GetKeyValue()))
                                {
                                    inspectionsStartParameters.InspectionFilterList.Add(InspectionsFilter.ConcernItem);
                                }
                                else if (filter.Equals(InspectionsFilter.Third_Party.GetKeyValue()))
                                {
                                    inspectionsStartParameters.InspectionFilterList.Add(InspectionsFilter.Third_Party);
                                }
                            }
                        }
                    }

                    // An absent or unmatched list falls back to all four categories, so a value
                    // whose entries match no known filter behaves like no filter at all.
                    if (inspectionsStartParameters.InspectionFilterList == null || !inspectionsStartParameters.InspectionFilterList.Any())
                    {
                        inspectionsStartParameters.InspectionFilterList = new List<EvraTo.DataServices.Shared.Enumerations.Vessel.InspectionsFilter>{
                                                                                InspectionsFilter.Company,
                                                                                InspectionsFilter.PortState,
                                                                                InspectionsFilter.ConcernItem,
                                                                                InspectionsFilter.Third_Party
                                                                            };
                    }

                    if (param.ContainsKey("InspectionType"))
                    {
                        inspectionsStartParameters.InspectionFindingLocation = param["InspectionType"].ToString();
                    }

                    if (param.ContainsKey("Status"))
                    {
                        // True only for the exact text "Never Done"; any other Status value sets
                        // the flag to false rather than leaving it unchanged.
                        inspectionsStartParameters.OpenPanningDialog = param["Status"].ToString() == "Never Done";
                    }
                }
            }
            else if (parameter is EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionsStartParameters)
            {
                // The type check above guarantees the helper's cast succeeds, so the same instance
                // comes back.
                inspectionsStartParameters = this.TransformToInspectionModuleWithOtherNavigationParameter(parameter);
            }
            else
            {
                // Reached for null or any other type; the cast cannot match here, so a new empty
                // parameter object is returned.
                inspectionsStartParameters = parameter as EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionsStartParameters ?? new EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionsStartParameters();
            }
            return inspectionsStartParameters;
        }

        private EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionsStartParameters TransformToInspectionModuleWithOtherNavigationParameter(object parameter)
        {
            var moduleParameter = parameter as EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionsStartParameters;
            // Returns the given instance when it has a vessel id; otherwise it casts again and
            // creates a new object only when the argument is not an InspectionsStartParameters.
            if (moduleParameter != null && !String.IsNullOrWhiteSpace(moduleParameter.VesselId))
            {
                return moduleParameter;
            }

            return parameter as EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionsStartParameters ?? new Common.ModuleNavigation.Inspection.InspectionsStartParameters();
        }


        private async Task<VesInspectionNavigationParameterResponse> GetVesselInspectionNavigationParameterDetailAsync(string inspectionId)
        {
            // Releases the base view model's current token and creates a new one, which is passed
            // to the service call for this lookup.
            this.ReleaseCurrentCancelationToken();
            var cancelToken = this.CreateCurrentCancelationToken();
            try
            {
                IDataService service = this.VMService.DataService;
                var response = await service.VesselServiceCoreAPI.GetVesselInspectionNavigationParameterDetail(new VesInspectionNavigationParameterRequest { InspectionId = inspectionId }, cancelToken);
                return response;
            }
            catch (OperationCanceledException)
            {
            }
            // Reached only after cancellation; any other exception propagates to the caller of
            // Transform.
            return null;
        }

        private EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionsStartParameters TransformToInspectionNavigationParameter(VesInspectionNavigationParameterResponse response)
        {
            // ToDate falls back to FromDate, so an inspection with only a FromDate produces a
            // range that starts and ends on that same date.
            var param = new EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionsStartParameters(response.FromDate, response.ToDate ?? response.FromDate, response.VesselId, null, null,
               new UserMenuItem() { UserMenuItemType = UserMenuItemType.Vessel, Identifier = response.VesselId }, "", "");
            param.InspectionId = response.InspectionId;
            param.FindingId = response.FindingId;
            // A finding id from either the service or the FindingId key switches the findings tab
            // on.
            param.IsFindingTabSelected = !string.IsNullOrWhiteSpace(response.FindingId);
            // Always a one-item list, even when the response's type id is null.
            param.InspectionTypeList = new List<string>(new string[] { response.InspectionTypeId });
            // All four categories by default; Transform replaces this list only when
            // InspectionFilterList matches at least one entry.
            param.InspectionFilterList = new List<EvraTo.DataServices.Shared.Enumerations.Vessel.InspectionsFilter>{
                                                                                                                            InspectionsFilter.Company,
                                                                                                                            InspectionsFilter.PortState,
                                                                                                                            InspectionsFilter.ConcernItem,
                                                                                                                            InspectionsFilter.Third_Party
                                                                                                                         };

            // Audit inspections set IsInspection to false.
            param.IsInspection = !response.IsAuditInspection;
            param.IsInspectionDeleted = response.IsDeleted;
            return param;
        }
        #endregion
    }
}
