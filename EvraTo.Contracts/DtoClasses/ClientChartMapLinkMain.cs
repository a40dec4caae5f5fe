/*
 * Data contract for one mapping link row under a ClhId. All nine members are strings, so null
 * means unset, and this class checks neither their format nor any pairing between the From and To
 * account fields.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class ClientChartMapLinkMain
    {
        [DataMember]
        public string LkdId { get; set; }
        [DataMember]
        public string AccId { get; set; }
        [DataMember]
        public string ClhId { get; set; }
        [DataMember]
        public string ClientAccountNumber { get; set; }
        [DataMember]
        public string ToAccountId { get; set; }
        [DataMember]
        public string FromAccount { get; set; }
        [DataMember]
        public string ToAccount { get; set; }
        [DataMember]
        public string AccountCode { get; set; }
        [DataMember]
        public string Description { get; set; }
    }
}
