/*
 * Links one measuring device to a source on a vessel, carrying the device id and its name as text,
 * the link's own id and a deletion flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV
{
    [DataContract]
    public class MeasuringEquipmentSource
    {
        [DataMember]
        public string EmmId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string MeasuringEquipment { get; set; }
        [DataMember]
        public string MeasuringEquipmentId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string SourceId { get; set; }
    }
}
