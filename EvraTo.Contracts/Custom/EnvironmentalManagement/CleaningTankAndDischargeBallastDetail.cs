using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class CleaningTankAndDischargeBallastDetail
    {
        [DataMember]
        public WasteDischargeDetail WasteDischargeDetail { get; set; }
        [DataMember]
        public string OilRecord { get; set; }
        [DataMember]
        public string CleanTankDetail { get; set; }
        [DataMember]
        public List<object> AdditionalDetails { get; set; }
        [DataMember]
        public string TranserToTankDetail { get; set; }
    }
}
