using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Model.CrewAttendance;
using EvraTo.Framework.Common.Model.Finance;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the AccountServiceOMNI web API.
    /// </summary>
    public interface IAccountServiceOMNI
    {
        /// <summary>
        /// POST api/v1/AccountServiceOMNI/DeleteLegalEntity
        /// </summary>
        Task<APIResultResponse> DeleteLegalEntity(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountServiceOMNI/GetAccCompanyDetails
        /// </summary>
        Task<List<AccountingCompanyDetails>> GetAccCompanyDetails(List<string> coyIds, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountServiceOMNI/GetCoyAuxDetails
        /// </summary>
        Task<System.Collections.Generic.List<EvraTo.Framework.Common.Model.Finance.AccountingCompanyAuxListResponse>> GetCoyAuxDetails(string coyId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountServiceOMNI/GetCoyDetailsByCoyIds
        /// </summary>
        Task<List<CoyDetailsResponse>> GetCoyDetailsByCoyIds(CoyDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountServiceOMNI/GetDepartmentDetailsByDeptId
        /// </summary>
        Task<List<DepartmentDetailsResponse>> GetDepartmentDetailsByDeptId(DepartmentDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountServiceOMNI/GetEntityChargeBearerTypeEnum
        /// </summary>
        Task<List<ChargeBearerEnumResponse>> GetEntityChargeBearerTypeEnum(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountServiceOMNI/GetLegalEntitiesDetailsByCoyId
        /// </summary>
        Task<List<CoyLegalCompanyDetailsResponseV2>> GetLegalEntitiesDetailsByCoyId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/AccountServiceOMNI/GetMappedLegalEntitiesByCoyId
        /// </summary>
        Task<List<CoyLegalCompanyResponseV2>> GetMappedLegalEntitiesByCoyId(string coyId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountServiceOMNI/GetVesselAuxGeneral
        /// </summary>
        Task<List<AuxiliaryResponse>> GetVesselAuxGeneral(object vesselAuxReq, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountServiceOMNI/SaveMappedLegalEntitiesDetails
        /// </summary>
        Task<APIResultResponse> SaveMappedLegalEntitiesDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/AccountServiceOMNI/getAccountCompany
        /// </summary>
        Task<List<AccountCompanyRes>> getAccountCompany(AccountCompanyDetailsRequest request, CancellationToken cancellationToken);
    }
}
