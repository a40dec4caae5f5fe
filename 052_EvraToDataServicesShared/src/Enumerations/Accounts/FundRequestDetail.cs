using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    [DataContract]
    public class FundRequestDetail
    {
        [DataMember]
        public List<object> AllotmentsDetails { get; set; }
        [DataMember]
        public string ClientId { get; set; }
        [DataMember]
        public string ClientName { get; set; }
        [DataMember]
        public string PayId { get; set; }
    }
}
