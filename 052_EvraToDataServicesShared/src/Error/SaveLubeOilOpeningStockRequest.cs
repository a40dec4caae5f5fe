using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Error
{
    [DataContract]
    public class SaveLubeOilOpeningStockRequest
    {
        [DataMember]
        public string MlaIdStatus { get; set; }
        [DataMember]
        public string OpeningStockData { get; set; }
        [DataMember]
        public DateTime? ReadingDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
