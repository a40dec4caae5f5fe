using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract]
    public class SwellLength
    {
        [DataMember]
        public string Id { get; set; }
    }
}
