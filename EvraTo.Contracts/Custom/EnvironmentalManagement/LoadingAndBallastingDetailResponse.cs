using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class LoadingAndBallastingDetailResponse
    {
        [DataMember]
        public WasteDischargeDetail WasteDischargeDetail { get; set; }
        [DataMember]
        public string OilRecord { get; set; }
    }
}
