/*
 * Selects one fix operation for one vessel. FixType is not nullable, so an unset FixType reads as
 * GenerateCodes, the enum's zero value.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class FixEquipmentCodeAndCountRequest
    {
        [DataMember]
        public EquipmentConfigurationFixType FixType { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
