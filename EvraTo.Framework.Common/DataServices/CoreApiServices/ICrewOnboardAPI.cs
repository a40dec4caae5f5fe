using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Models.CrewOnboard;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Login;
using EvraTo.Framework.Common.Model.Marine.AppraisalMaintainer;
using EvraTo.Framework.Common.Model.Marine.OnboardCrewing;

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
        Task<UpdateResponse<string>> ApproveOnboardCashAccountHeader(ApproveCashAccountHeaderRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewOnboardAPI/GetAppraisalMaintainerForm
        /// </summary>
        Task<AppraisalMaintainerFormDetailsResponse> GetAppraisalMaintainerForm(object afmId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewOnboardAPI/GetCrewGender
        /// </summary>
        Task<List<EvraTo.Framework.Common.Model.MarineLookup>> GetCrewGender(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewOnboardAPI/GetCrewMartialStatus
        /// </summary>
        Task<List<EvraTo.Framework.Common.Model.MarineLookup>> GetCrewMartialStatus(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewOnboardAPI/GetNationalities
        /// </summary>
        Task<List<EvraTo.Framework.Common.Model.MarineLookup>> GetNationalities(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewOnboardAPI/GetOBCrewDocumentType
        /// </summary>
        Task<List<OBCrewDocumentTypeLookup>> GetOBCrewDocumentType(OBCrewDocumentTypeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewOnboardAPI/GetOnboardCrewPersonalDetails
        /// </summary>
        Task<OnboardCrewPersonalDetails> GetOnboardCrewPersonalDetails(object crewId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewOnboardAPI/GetOnboardPayrollHeaderDetails
        /// </summary>
        Task<EvraTo.Framework.Common.Model.OBCrewVesselSummary> GetOnboardPayrollHeaderDetails(OnboardHeaderDetailsRequest headerDetailsRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewOnboardAPI/OBSavePaymentTransaction
        /// </summary>
        Task<UpdateResponse<OBTransaction>> OBSavePaymentTransaction(OBTransaction entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewOnboardAPI/OBSaveReceiptTransaction
        /// </summary>
        Task<UpdateResponse<OBTransaction>> OBSaveReceiptTransaction(OBTransaction entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewOnboardAPI/ResetUserPin
        /// </summary>
        Task<UpdateResponse<ResetUserPinResponse>> ResetUserPin(ResetUserPinRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewOnboardAPI/UpdateAppraisalFormMaintainer
        /// </summary>
        Task<UpdateResponse<AppraisalMaintainerFormDetailsResponse>> UpdateAppraisalFormMaintainer(AppraisalMaintainerFormDetailsResponse entity, CancellationToken cancellationToken);
    }
}
