using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.ProcurementTOM
{
    [DataContract]
    public class GetSystemAreaListForTreeRequest
    {
        [DataMember]
        public string MasterSystemAreaId { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
    }
}
