/*
 * Pairs a vessel ID with a MeauringEquipmentSource value; an omitted Source deserializes as that
 * enum's zero value.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.Common.Model.VesselEUMRV
{
    [DataContract]
    public class GetMeasuringEquipmentBySourceRequest
    {
        [DataMember]
        public MeauringEquipmentSource Source { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
