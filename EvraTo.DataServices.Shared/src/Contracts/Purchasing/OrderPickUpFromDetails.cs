using System.Linq;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    /// <summary>
    /// Class is used to get the order detail from information
    /// </summary>
    [DataContract]
    public class OrderPickUpFromDetails : CompanyDetails
    {
    }
}
