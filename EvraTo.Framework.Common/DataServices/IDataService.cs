using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.DataServices
{
    /// <summary>
    /// Gives the web-API clients of the data services.
    /// </summary>
    public partial interface IDataService
    {
        /// <summary>
        /// Adds <paramref name="entity"/> through the service's generic entity route.
        /// </summary>
        Task<UpdateResponse<T>> AddEntity<T>(T entity);
    }
}
