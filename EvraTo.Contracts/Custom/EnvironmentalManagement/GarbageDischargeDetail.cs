using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class GarbageDischargeDetail
    {
        [DataMember]
        public WasteDischargeDetail WasteDischargeDetail { get; set; }
        [DataMember]
        public decimal? DischargeVolume { get; set; }
        [DataMember]
        public string VoyId { get; set; }
        [DataMember]
        public string CategoryId { get; set; }
        [DataMember]
        public decimal? DistanceFromNearestLand { get; set; }
        [DataMember]
        public bool? IsIncinerated { get; set; }
    }
}
