using System.Runtime.Serialization;

namespace EvraTo.Contracts.Jobs
{
    [DataContract]
    public class HierarchicalItem
    {
        [DataMember]
        public string SourceItem { get; set; }
        [DataMember]
        public string Index { get; set; }
    }
}
