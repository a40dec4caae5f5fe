using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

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
