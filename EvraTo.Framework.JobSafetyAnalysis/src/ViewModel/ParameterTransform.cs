/*
 * Turns a navigation parameter into the dictionary the job safety analysis views read. A string is
 * read as JSON. When that JSON names both a JobId and a VesselId, the job is looked up through the
 * vessel JSA data service and the reply is expanded into a fixed set of keys. A vessel id, a
 * closure flag and a status filter from the input are then added where present. A dictionary
 * passes through as it is, and any other value, including null, yields null.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Lifetime;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.Module.Helper.Data.Interface;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel
{
   /// <summary>
   /// Registered with the container as the transform for navigation parameters. Each call builds
   /// its result afresh, and the only state kept between calls is the base's cancellation token.
   /// </summary>
   public class ParameterTransform : BaseViewModel, ITransform<Task<Dictionary<string, object>>>
    {
        public async Task<Dictionary<string, object>> Transform(object parameter)
        {
            var param = new Dictionary<string, object>();
            if (parameter is string)
            {
                // If the string is not a JSON object this throws; if it parses to null, an
                // empty dictionary is used so the ContainsKey calls below find no keys.
                var paramObject = JsonConvert.DeserializeObject<Dictionary<string, object>>(Convert.ToString(parameter)) ?? new Dictionary<string, object>();
                // The lookup needs both keys. If it is cancelled it returns null and param stays
                // empty, so only the input's own keys below fill it.
                if (paramObject != null && paramObject.ContainsKey("JobId") && paramObject.ContainsKey("VesselId"))
                {
                    var result = await GetJSANavigationParameterDetailAsync(Convert.ToString(paramObject["JobId"]));
                    if(result != null)
                    {
                        param = TransformToJSANavigationParameter(result);
                    }
                }
                // Copied from the input only when the lookup did not supply one, which also keeps
                // Add from throwing on a duplicate key. This copy is always a string, whatever its
                // JSON type.
                if (paramObject.ContainsKey("VesselId") && !param.ContainsKey("VesselId"))
                {   
                    param.Add("VesselId", paramObject["VesselId"].ToString());                
                }
                if (paramObject.ContainsKey("IsOverdueForClosure"))
                {
                    param.Add("IsClosureClicked", Convert.ToBoolean(paramObject["IsOverdueForClosure"]));
                }
                if(paramObject.ContainsKey("StatusIdList"))
                {
                    string typeIds = paramObject["StatusIdList"].ToString();
                    // Split returns at least one element, so the length check never skips the
                    // loop. Items are compared exactly, with no trimming. An item that matches no
                    // status is dropped, and a repeated one is added twice, so three items of
                    // which one matches nothing give a list of two.
                    var jobstatus = typeIds.Split(',');
                    List<JSAStatus> status = new List<JSAStatus>();
                    if (jobstatus != null && jobstatus.Length != 0)
                    {
                        foreach (var item in jobstatus)
                        {
                            if (item == EnumsHelper.GetKeyValue(JSAStatus.Draft))
                            {
                                status.Add(JSAStatus.Draft);
                            }
                            else if (item == EnumsHelper.GetKeyValue(JSAStatus.Pending))
                            {
                                status.Add(JSAStatus.Pending);
                            }
                            else if (item == EnumsHelper.GetKeyValue(JSAStatus.InProgress))
                            {
                                status.Add(JSAStatus.InProgress);
                            }
                            else if (item == EnumsHelper.GetKeyValue(JSAStatus.Cancelled))
                            {
                                status.Add(JSAStatus.Cancelled);
                            }
                            else if (item == EnumsHelper.GetKeyValue(JSAStatus.Rejected))
                            {
                                status.Add(JSAStatus.Rejected);
                            }
                            else if (item == EnumsHelper.GetKeyValue(JSAStatus.Approved))
                            {
                                status.Add(JSAStatus.Approved);
                            }
                            else if (item == EnumsHelper.GetKeyValue(JSAStatus.Closed))
                            {
                                status.Add(JSAStatus.Closed);
                            }
                            else if (item == EnumsHelper.GetKeyValue(JSAStatus.Active))
                            {
                                status.Add(JSAStatus.Active);
                            }
                            else if (item == EnumsHelper.GetKeyValue(JSAStatus.CancellationPending))
                            {
                                status.Add(JSAStatus.CancellationPending);
                            }
                        }
                    }
                    // Added even when no item matched, so a present StatusIdList key always yields
                    // a JSAStatusList, possibly empty.
                    param.Add("JSAStatusList", status);
                }
            }
            else if (parameter is Dictionary<string, object>)
            {
                param = TransformToJSAWithOtherNavigationParameter(parameter);
            }
          
            else 
            {
                // Reached for null and for every type other than string and Dictionary<string,
                // object>, so the as cast gives null.
                param = parameter as Dictionary<string, object>; 
            }
      
        return param;

        }

        private Dictionary<string, object> TransformToJSAWithOtherNavigationParameter(object parameter)
        {
    
            Dictionary<string, object> paramObject = parameter as Dictionary<string, object>;
            if (paramObject != null && paramObject.ContainsKey("VesselId"))
            {
                return paramObject;
            }
            else  return parameter as Dictionary<string, object>;
    
        }

        /// <summary>
        /// Builds a fixed key set from the lookup reply: the reply's reference number becomes the
        /// search text, and every status is selected.
        /// </summary>
        private Dictionary<string, object> TransformToJSANavigationParameter(JSANavigationParameterResponse result)
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("VesselId", result.VesselId);
            param.Add("IsVesselClickedKey", false);
            param.Add("VesselName", result.VesselName);
            param.Add("JobId", result.JjdId);
            param.Add("IsSelectAllStatus", true);
            param.Add("SearchText", result.ReferenceNumber);
            param.Add("IsFromVesselDashboard", false);            
            return param;
        }

        private async Task<JSANavigationParameterResponse> GetJSANavigationParameterDetailAsync(string jobId)
        {
            // Releases the token held from an earlier call before creating one for this request.
            // Cancellation yields null, while any other exception reaches the caller.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            try
            {
                IDataService service = VMService.DataService;
                var response = await service.VesselJSAService.GetJSANavigationParameterDetail(new JSANavigationParameterRequest
                {
                   JjdId = jobId
                }, cancelToken);
              
                return response;
            }
            catch (OperationCanceledException)
            {

            }
            return null;
        }
    }
}
