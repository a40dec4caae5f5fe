/*
 * Request contract that names one order by CoyId and OrderNo, along with a component id.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class GetServiceDetailByCoyIdOrderNoRequest
    {
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string OrderNo { get; set; }
    }
}
