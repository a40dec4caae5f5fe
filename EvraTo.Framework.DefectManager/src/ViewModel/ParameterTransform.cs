/*
 * Turns a navigation parameter into the key/value dictionary the defect screens read. A JSON
 * string is parsed first. If it has a DwoId, the server is asked for that work order's details,
 * and a vessel menu item, a broad work-basket filter and the order id are built from the reply. A
 * VesselId or critical/overdue flags in the JSON add a menu item or filter when the server path
 * did not supply one. A dictionary input comes back unchanged, and any other input gives null.
 */
using GalaSoft.MvvmLight;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.Module.Helper.Data.Interface;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DefectManager.ViewModel
{
    public class ParameterTransform : BaseViewModel, ITransform<Task<Dictionary<string, object>>>
    {
        /// <summary>
        /// The three input shapes are a JSON string, a Dictionary, and anything else.
        /// </summary>
        public async Task<Dictionary<string, object>> Transform(object parameter)
        {
            Dictionary<string, object> param = new Dictionary<string, object>();

            if (parameter is String)
            {
                var paramObject = JsonConvert.DeserializeObject<Dictionary<string, object>>(Convert.ToString(parameter));
                if (paramObject != null)
                {
                    // If the server lookup returns null, param stays an empty dictionary and only
                    // the later VesselId and flag steps can fill it.
                    if (paramObject.ContainsKey("DwoId"))
                    {
                        var result = await GetDefectNavigationParameterDetailAsync(Convert.ToString(paramObject["DwoId"]));

                        if (result!=null)
                        {
                            param = TransformToDefectNavigationParameter(result);
                        }
                    }

                    // For input {"VesselId":"V1"}, no DwoId lookup runs, and the result holds only
                    // UserMenuItemParam with Identifier "V1".
                    if (paramObject.ContainsKey("VesselId"))
                    {
                        if (!param.ContainsKey("UserMenuItemParam"))
                        {
                            var userItem = new UserMenuItem()
                            {
                                Identifier = paramObject["VesselId"].ToString(),
                                UserMenuItemType = UserMenuItemType.Vessel
                            };
                            param.Add("UserMenuItemParam", userItem);
                        }
                    }

                    // The filter reads paramObject["VesselId"] directly. Missing flags default to
                    // false, and missing dates give a window from four months before today through
                    // today.
                    if ((paramObject.ContainsKey("IsCritical") || paramObject.ContainsKey("IsOverdue")) && !param.ContainsKey("WorkBasketResquest"))
                    {
                        param.Add("WorkBasketResquest", new DefectWorkBasketResquest()
                        {
                            VesselId = paramObject["VesselId"].ToString(),
                            IsOverdue = paramObject.ContainsKey("IsOverdue") ? Convert.ToBoolean(paramObject["IsOverdue"]) : false,
                            FromDate = paramObject.ContainsKey("StartDate") ? Convert.ToDateTime(paramObject["StartDate"]) : DateTime.Today.AddMonths(-4),
                            ToDate = paramObject.ContainsKey("EndDate") ? Convert.ToDateTime(paramObject["EndDate"]) : DateTime.Today,
                            IsCritical = paramObject.ContainsKey("IsCritical") ? Convert.ToBoolean(paramObject["IsCritical"]) : false
                        });
                    }
                }
            }
            else if (parameter is Dictionary<string, object>)
            {
                // Dictionaries come back unchanged whether or not they contain VesselId.
                param = TransformToDefectWithOtherNavigationParameter(parameter);
            }
            else
            {
                // Reached for null or any non-string, non-dictionary input; the as-cast fails and
                // the method returns null.
                param = parameter as Dictionary<string, object>;
            }

            return param;
        }


        /// <summary>
        /// Replaces the inherited current token before the request. Cancellation returns null, and
        /// other exceptions propagate up to Transform.
        /// </summary>
        private async Task<DefectNavigationParameterResponse> GetDefectNavigationParameterDetailAsync(String dwoId)
        {
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            try
            {
                IDataService service = VMService.DataService;

                var response = await service.VesselServiceCoreAPI.GetDefectNavigationParameterDetail(new DefectNavigationParameterRequest()
                {
                    DwoId = dwoId
                }, cancelToken);

                return response;
                
            }
            catch (OperationCanceledException) { }

            return null;
        }


        private Dictionary<string, object> TransformToDefectWithOtherNavigationParameter(object parameter)
        {
            Dictionary<string, object> param = parameter as Dictionary<string, object>;
            if (param != null && param.ContainsKey("VesselId"))
            {
                return param;
            } 

            return parameter as Dictionary<string, object>;
        }

        /// <summary>
        /// The filter shows all defects in all statuses for the vessel, limited to the window from
        /// the original due date to the estimated completion date and to the one defect number. The
        /// two origin flags are both set to false.
        /// </summary>
        private Dictionary<string, object> TransformToDefectNavigationParameter(DefectNavigationParameterResponse response)
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("UserMenuItemParam", new UserMenuItem()
            {
                Identifier = response.VesselId,
                DisplayText = response.VesselName,
                UserMenuItemType = UserMenuItemType.Vessel
            });

            param.Add("WorkBasketResquest", new DefectWorkBasketResquest()
            {
                VesselId = response.VesselId,
                IsShowAllDefect = true,
                IsSelectAllStatus = true,
                IsDue = false,
                IsOverdue = false,
                FromDate = response.OriginalDueDate,
                ToDate = response.EstimatedCompletionDate,
                DefectNumber = response.DefectNumber,

                Category = null,
                Status = null,
                Type = null,
                ComponentId = null,
                Title = null,
                AddedInDamageForm = false,
                DefectSystemAreaId = null,
                IsCritical = false,
                GuaranteeClaimRequired = false,
                IsDefect = false,
                IsOffHire = false,
                Priority = null,
                SystemAreaId = null,
                TopSystemAreaId = null
            });

            param.Add("DefectWorkOrderId", response.DwoId);
            param.Add("IsFromVesselDashboard", false);
            param.Add("IsFromTechnicalManager", false);
            return param;
        }
    }
}
