using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.ManagedEnumerations.Agent.CheckIn
{
    [DataContract]
    public class GoodReceiptRequest
    {
        [DataMember]
        public string Item { get; set; }
        [DataMember]
        public bool RefetchAfterSave { get; set; }
    }
}
