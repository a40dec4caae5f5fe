using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Model;
using EvraTo.Contracts.Custom.OfficeClientUpdater;

namespace EvraTo.Framework.AppUpdater.Datasevices.CoreApiServices
{
    public interface IOfficeUpdaterServiceCoreAPI
    {
        /// <summary>
        /// Method to Get Available Update Details 
        /// </summary>
        /// <param name="request">DownloadRequest</param>
        /// <returns>AvailableUpdateDetails</returns>
        Task<AvailableUpdateDetails> GetAvailableUpdateDetails(DownloadRequest request);

        /// <summary>
        /// Method to Insert Error Log
        /// </summary>
        /// <param name="request">Error Id</param>
        /// <returns>IsSuccess</returns>
        Task<bool> CreateErrorLog(ErrorLogDetail request);

        /// <summary>
        /// Method to Get Update File Details 
        /// </summary>
        /// <param name="request">DownloadRequest</param>
        /// <returns>UpdateFileDetail</returns>
        Task<UpdateFileDetail> GetUpdateFileDetails(DownloadRequest request);

        /// <summary>
        /// Method to get the file download retry count
        /// </summary>
        /// <returns>retry count</returns>
        Task<int> GetFileDownloadRetryCount();

        /// <summary>
        /// Method to Delete the Error Log for the user
        /// </summary>
        /// <param name="request">ErrorLogDetail</param>
        /// <returns>IsSuccess</returns>
        Task<bool> DeleteErrorLogForUser(ErrorLogDetail request);

		/// <summary>
		/// Method to Get Available Update File Details 
		/// </summary>
		/// <param name="request">Version Id</param>
		/// <returns>List of AvailableUpdateFileDetail</returns>
		Task<List<AvailableUpdateFileDetail>> GetAvailableUpdateFileDetails(string request);
        /// <summary>
		/// Method to Get the Critical Fix file
		/// </summary>
		/// <param name="version">Version of client</param>
		/// <param name="FileName">Name of the file</param>
		/// <returns>CriticalFixDetails</returns>
		Task<CriticalFixDetails> CriticalFix(string version, string FileName);
	}
}
