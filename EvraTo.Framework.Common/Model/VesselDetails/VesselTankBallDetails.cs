using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class VesselTankBallDetails
    {
        [DataMember]
        public int? VtbVolume { get; set; }
        [DataMember]
        public int? VtbSg { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VtbCompart { get; set; }
        [DataMember]
        public int VtbWeight { get; set; }
        [DataMember]
        public string VctId { get; set; }
        [DataMember]
        public bool VtbDeleted { get; set; }
        [DataMember]
        public string VtbId { get; set; }
        [DataMember]
        public string VtbRemarks { get; set; }
    }
}
