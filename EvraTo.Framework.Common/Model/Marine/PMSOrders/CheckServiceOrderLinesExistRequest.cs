/*
 * Same CoyId and OrderNo shape as CheckOrderLinesExistRequest, kept as its own data contract type.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.PMSOrders
{
    [DataContract]
    public class CheckServiceOrderLinesExistRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string OrderNo { get; set; }
    }
}
