using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.OfficeHazOcc
{
    [DataContract]
    public class OfficeHazOccRootCause
    {
        [DataMember]
        public string RootCauses { get; set; }
    }
}
