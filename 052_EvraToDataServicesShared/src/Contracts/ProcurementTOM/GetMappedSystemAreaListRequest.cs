using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.ProcurementTOM
{
    [DataContract]
    public class GetMappedSystemAreaListRequest
    {
        [DataMember]
        public string CategoryId { get; set; }
        [DataMember]
        public string TypeId { get; set; }
    }
}
