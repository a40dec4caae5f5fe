using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Common
{
    [DataContract]
    public class ClientChartAccountDetailRequest
    {
        [DataMember]
        public string SearchParameter { get; set; }
        [DataMember]
        public string SortDetail { get; set; }
    }
}
