using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselRoutingInfo
{
    /// <summary>
    /// One named weather forecast field, e.g. PRMSL_GDS0_SFC_10 for the air pressure.
    /// </summary>
    [DataContract]
    public class Object
    {
        [DataMember]
        public string name { get; set; }
        [DataMember]
        public double? value { get; set; }
    }
}
