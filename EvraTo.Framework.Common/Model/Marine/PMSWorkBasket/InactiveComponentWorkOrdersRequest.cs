/*
 * Carries the paging values and vessel id for a work order query, with a flag choosing whether
 * planned work orders are fetched.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.PMSWorkBasket
{
    [DataContract]
    public class InactiveComponentWorkOrdersRequest
    {
        [DataMember]
        public bool GetPlannedWorkOrders { get; set; }
        [DataMember]
        public int PageNumber { get; set; }
        [DataMember]
        public int PageSize { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
