/*
 * Declares a data contract of three string members, UomId, UomDesc and VmaId, each serialized
 * under its exact property name.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.PMSInventory
{
    [DataContract]
    public class OilBrandLinkedUnitDetailsReponse
    {
        [DataMember]
        public string UomId { get; set; }
        [DataMember]
        public string UomDesc { get; set; }
        [DataMember]
        public string VmaId { get; set; }
    }
}
