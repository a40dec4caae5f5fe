using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the InsuranceAPI web API.
    /// </summary>
    public interface IInsuranceAPI
    {
        /// <summary>
        /// POST api/v1/InsuranceAPI/GetInsuranceAuxByCoy
        /// </summary>
        Task<System.Collections.Generic.List<EvraTo.Framework.Common.Model.Finance.InsuranceCodeRes>> GetInsuranceAuxByCoy(object insuranceCodeReq, CancellationToken cancellationToken);
    }
}
