/*
 * Request contract that scopes a query to one company id and one vessel id; both are plain
 * strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class GetAuthorisePendingOrderByCoyRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}
