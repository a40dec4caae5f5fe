/*
 * Holds a customer type and a default routing value, both as strings, for sales invoice routing.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class EntSalesInvRoutingDetails
    {
        [DataMember]
        public string CustomerType { get; set; }
        [DataMember]
        public string DefaultRouting { get; set; }
    }
}
