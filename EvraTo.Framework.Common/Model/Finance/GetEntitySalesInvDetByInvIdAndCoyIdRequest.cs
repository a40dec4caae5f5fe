/*
 * Requests one sales invoice's details by its invoice id and company id.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class GetEntitySalesInvDetByInvIdAndCoyIdRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string InvoiceId { get; set; }
    }
}
