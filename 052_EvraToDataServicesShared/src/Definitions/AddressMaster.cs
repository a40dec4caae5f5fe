using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Definitions
{
    [DataContract]
    public class AddressMaster
    {
        [DataMember]
        public string AddAddline1 { get; set; }
        [DataMember]
        public string AddAddLine2 { get; set; }
        [DataMember]
        public string AddAddLine3 { get; set; }
        [DataMember]
        public string AddPostCode { get; set; }
        [DataMember]
        public string AddTown { get; set; }
    }
}
