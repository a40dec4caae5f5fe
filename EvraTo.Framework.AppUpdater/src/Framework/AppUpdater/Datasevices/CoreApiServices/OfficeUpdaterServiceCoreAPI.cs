/*
 * Wraps the OfficeUpdaterAPI endpoints of one web service in typed async calls built on the
 * inherited WebApiService helpers. The base address comes from the "OfficeUpdaterServiceCoreAPI"
 * app setting. Methods that take a request object post it as JSON and deserialize the reply into
 * their return type. Methods that take plain strings issue a GET with those values in the query
 * string. No method keeps state between requests, so they can be called in any order.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.AppUpdater.Model;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Contracts.Custom.OfficeClientUpdater;

namespace EvraTo.Framework.AppUpdater.Datasevices.CoreApiServices
{
    public class OfficeUpdaterServiceCoreAPI : WebApiService, IOfficeUpdaterServiceCoreAPI
    {
		/// <summary>
		/// The token argument is the value of UserDetails._token at the moment of construction, and
		/// the logger is handed to the base class.
		/// </summary>
		public OfficeUpdaterServiceCoreAPI(LogMonitoring logger) : base(ConfigurationManager.AppSettings["OfficeUpdaterServiceCoreAPI"], requiresToken: true, UserDetails._token, logger)
		{
		}
		public Task<AvailableUpdateDetails> GetAvailableUpdateDetails(DownloadRequest request)
		{
			return this.PostAsJSon<AvailableUpdateDetails, DownloadRequest>("api/v1/OfficeUpdaterAPI/GetAvailableUpdateDetails", request);
        }

        public Task<bool> CreateErrorLog(ErrorLogDetail request)
		{
			return this.PostAsJSon<bool, ErrorLogDetail>("api/v1/OfficeUpdaterAPI/CreateErrorLog", request);
        }

        public Task<UpdateFileDetail> GetUpdateFileDetails(DownloadRequest request)
		{
			return this.PostAsJSon<UpdateFileDetail, DownloadRequest>("api/v1/OfficeUpdaterAPI/GetUpdateFileDetails", request);
        }

        public Task<int> GetFileDownloadRetryCount()
		{
			return this.Get<int>("api/v1/OfficeUpdaterAPI/GetFileDownloadRetryCount");
        }

        public Task<bool> DeleteErrorLogForUser(ErrorLogDetail request)
		{
			return this.PostAsJSon<bool, ErrorLogDetail>("api/v1/OfficeUpdaterAPI/DeleteErrorLogForUser", request);
        }
		public Task<List<AvailableUpdateFileDetail>> GetAvailableUpdateFileDetails(string request)
		{
			// The version id goes into the query string through string.Format exactly as passed,
			// so a null argument becomes an empty versionId value.
			return this.Get<List<AvailableUpdateFileDetail>>(string.Format("api/v1/OfficeUpdaterAPI/GetAvailableUpdateFileDetails?versionId={0}", request));
		}
        public Task<CriticalFixDetails> CriticalFix(string version,string FileName)
        {
            return this.Get<CriticalFixDetails>(string.Format("api/v1/OfficeUpdaterAPI/CriticalFix?version={0}&FileName={1}", version , FileName));
        }
    }
}
