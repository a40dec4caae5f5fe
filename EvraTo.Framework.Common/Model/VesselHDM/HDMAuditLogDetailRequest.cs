using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselHDM
{
    [DataContract]
    public class HDMAuditLogDetailRequest
    {
        [DataMember]
        public string HotelDefectTableEnum { get; set; }
        [DataMember]
        public string PrimaryKey { get; set; }
    }
}
