using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Enumerations
{
    [DataContract]
    public class GroupDescriptor
    {
        [DataMember]
        public string Member { get; set; }
        [DataMember]
        public string SortDirection { get; set; }
    }
}
