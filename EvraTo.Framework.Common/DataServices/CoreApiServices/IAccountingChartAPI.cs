using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the AccountingChartAPI web API.
    /// </summary>
    public interface IAccountingChartAPI
    {
        /// <summary>
        /// POST api/v1/AccountingChartAPI/GetAccountDetails
        /// </summary>
        Task<object> GetAccountDetails(object request, CancellationToken cancellationToken);
    }
}
