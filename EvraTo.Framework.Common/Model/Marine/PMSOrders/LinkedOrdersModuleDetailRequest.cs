/*
 * Selects by AssociationTypeId, CoyId, OrderNumber and VesselId in a serializable request; all
 * four are strings, so any may arrive null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.PMSOrders
{
    [DataContract]
    public class LinkedOrdersModuleDetailRequest
    {
        [DataMember]
        public string AssociationTypeId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
