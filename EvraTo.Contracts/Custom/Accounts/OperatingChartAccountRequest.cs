/*
 * A request contract carrying ChhId, CmhId, an account id, an account description and a CmhAccId,
 * all as strings, so any field that is left out arrives as null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class OperatingChartAccountRequest
    {
        [DataMember]
        public string ChhId { get; set; }
        [DataMember]
        public string CmhId { get; set; }
        [DataMember]
        public string AccId { get; set; }
        [DataMember]
        public string AccDesc { get; set; }
        [DataMember]
        public string CmhAccId { get; set; }
    }
}
