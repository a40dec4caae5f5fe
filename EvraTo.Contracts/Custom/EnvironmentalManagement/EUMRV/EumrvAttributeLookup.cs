/*
 * One attribute lookup entry with name, id, code and description. SortIndex is a string, so
 * ordering by it is textual and "10" sorts before "9".
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV
{
    [DataContract]
    public class EumrvAttributeLookup
    {
        [DataMember]
        public string EALName { get; set; }
        [DataMember]
        public string EalId { get; set; }
        [DataMember]
        public string EalLookupCode { get; set; }
        [DataMember]
        public string EALDescription { get; set; }
        [DataMember]
        public string SortIndex { get; set; }
    }
}
