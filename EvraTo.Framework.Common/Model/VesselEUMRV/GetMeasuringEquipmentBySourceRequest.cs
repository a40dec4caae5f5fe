using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselEUMRV
{
    [DataContract]
    public class GetMeasuringEquipmentBySourceRequest
    {
        [DataMember]
        public string Source { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
