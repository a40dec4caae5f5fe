using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts
{
    [DataContract]
    public class VesselExtraInfo
    {
        [DataMember]
        public int? AverageComplement { get; set; }
    }
}
