/*
 * Static helpers. One strips characters that are invalid in file names from a string. The other
 * sends a work-order status update through the view-model data service resolved from the service
 * locator, and yields null when that call is cancelled.
 */
using System;
using System.Text.RegularExpressions;
using EvraTo.Framework.Common.Services.Default;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.DataServices.Shared.Contracts;
using System.Threading;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Services;
using CommonServiceLocator;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class CommonFunctions
    {
        #region RemoveInvalidCharacters
        /// <summary>
        /// Null, empty or whitespace input is returned as is. Otherwise every character from
        /// Path.GetInvalidFileNameChars is removed; on Windows "a:b?.txt" becomes "ab.txt".
        /// </summary>
        public static string RemoveInvalidCharacters(string fileName)
        {
            if (!String.IsNullOrWhiteSpace(fileName))
            {
                // Regex.Escape keeps characters such as backslash and ']' from breaking the
                // bracketed character class.
                var regexSearch = string.Format("[{0}]", Regex.Escape(new string(System.IO.Path.GetInvalidFileNameChars())));
                var r = new Regex(regexSearch, RegexOptions.Compiled);
                fileName = r.Replace(fileName, "");
            }
            return fileName;
        }
        #endregion

        #region CloseCOWAfterWO

        /// <summary>
        /// Resolves IViewModelService on each call and passes the request with false to
        /// UpdateWorkOrderStatus.
        /// </summary>
        public static async Task<UpdateResponse<bool>> CloseCOWAfterWO(WorkOrderStatusUpdateRequest request, CancellationToken token, string vesselId, string workOrderId, string workOrderHistoryId)
        {
            UpdateResponse<bool> result = null;
            var vmService = ServiceLocator.Current.GetInstance<IViewModelService>();

            try
            {
                result = await vmService.DataService.VesselServiceCoreAPI.UpdateWorkOrderStatus(request, false, token);                
            }
            catch (OperationCanceledException) { }
            
            // Null when the update was cancelled. Other exceptions propagate to the caller.
            return result;
        }

        #endregion CloseCOWAfterWO
    }
}
