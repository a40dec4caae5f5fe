/*
 * Request contract that carries one company id as a string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class GetDeliveryAddressesByCompanyIdRequest
    {
        [DataMember]
        public string CompanyId { get; set; }
    }
}
