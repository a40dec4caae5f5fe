using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Interfaces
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
