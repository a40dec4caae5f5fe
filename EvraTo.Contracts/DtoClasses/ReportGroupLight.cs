using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class ReportGroupLight
    {
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public List<object> Reports { get; set; }
    }
}
