using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the OfficeMOCAPI web API.
    /// </summary>
    public interface IOfficeMOCServiceCoreAPI
    {
        /// <summary>
        /// POST api/v1/OfficeMOCAPI/AddEditOfficeMOCDetail
        /// </summary>
        Task<object> AddEditOfficeMOCDetail(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/OfficeMOCAPI/ApproveOfficeMOC
        /// </summary>
        Task<object> ApproveOfficeMOC(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/OfficeMOCAPI/GetOfficeMOCTaskBreakDownDetail
        /// </summary>
        Task<object> GetOfficeMOCTaskBreakDownDetail(string mtdId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/OfficeMOCAPI/GetOfficeMocTaskPermits
        /// </summary>
        Task<object> GetOfficeMocTaskPermits(string mtdId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/OfficeMOCAPI/OfficeImplementChangeRequest
        /// </summary>
        Task<object> OfficeImplementChangeRequest(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/OfficeMOCAPI/SaveOfficeMocDocument
        /// </summary>
        Task<object> SaveOfficeMocDocument(object value, bool value2, CancellationToken cancellationToken);
    }
}
