using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Finance;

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
        Task<List<AccountDetailsResponse>> GetAccountDetails(AccountDetailsRequest request, CancellationToken cancellationToken);
    }
}
