/*
 * Request contract that identifies an order by both its identifier and its number, plus a CoyId
 * and a vessel; all four strings are null unless set.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class OrderTotalLinkCountRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string OrderId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
