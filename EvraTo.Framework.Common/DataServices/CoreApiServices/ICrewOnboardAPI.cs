using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the CrewOnboardAPI web API.
    /// </summary>
    public interface ICrewOnboardAPI
    {
        /// <summary>
        /// POST api/v1/CrewOnboardAPI/ApproveOnboardCashAccountHeader
        /// </summary>
        Task<UpdateResponse<string>> ApproveOnboardCashAccountHeader(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewOnboardAPI/GetAppraisalMaintainerForm
        /// </summary>
        Task<object> GetAppraisalMaintainerForm(object afmId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewOnboardAPI/GetCrewGender
        /// </summary>
        Task<object> GetCrewGender(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewOnboardAPI/GetCrewMartialStatus
        /// </summary>
        Task<object> GetCrewMartialStatus(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewOnboardAPI/GetNationalities
        /// </summary>
        Task<List<Lookup>> GetNationalities(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewOnboardAPI/GetOBCrewDocumentType
        /// </summary>
        Task<object> GetOBCrewDocumentType(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewOnboardAPI/GetOnboardCrewPersonalDetails
        /// </summary>
        Task<object> GetOnboardCrewPersonalDetails(object crewId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewOnboardAPI/GetOnboardPayrollHeaderDetails
        /// </summary>
        Task<object> GetOnboardPayrollHeaderDetails(object headerDetailsRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewOnboardAPI/OBSavePaymentTransaction
        /// </summary>
        Task<object> OBSavePaymentTransaction(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewOnboardAPI/OBSaveReceiptTransaction
        /// </summary>
        Task<object> OBSaveReceiptTransaction(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewOnboardAPI/ResetUserPin
        /// </summary>
        Task<object> ResetUserPin(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewOnboardAPI/UpdateAppraisalFormMaintainer
        /// </summary>
        Task<object> UpdateAppraisalFormMaintainer(object entity, CancellationToken cancellationToken);
    }
}
