using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the AccountLedgerOMNI web API.
    /// </summary>
    public interface IAccountLedgerOMNI
    {
        /// <summary>
        /// POST api/v1/AccountLedgerOMNI/UpdateEntityGLTransactionAuxiliary
        /// </summary>
        Task<EvraTo.Framework.Common.Model.Finance.UpdateResponse> UpdateEntityGLTransactionAuxiliary(object auxRequest, CancellationToken cancellationToken);
    }
}
