/*
 * Request contract that names one order by accounting company id and order number.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class GetOrderAccountCodeDescriptionRequest
    {
        [DataMember]
        public string AcocuntingCompanyId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
    }
}
