/*
 * Request pairing a JjdId with a VesselId to look up linked work orders.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.ManagementOfChange
{
    [DataContract]
    public class JSALinkedWorkOrderRequest
    {
        [DataMember]
        public string JjdId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
