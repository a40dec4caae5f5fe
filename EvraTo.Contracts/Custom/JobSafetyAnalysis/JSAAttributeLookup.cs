/*
 * Holds one lookup entry for attributes: JslId, a parameter detail, a lookup code, a name, a
 * description and an optional sort order, with no behaviour of its own.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.JobSafetyAnalysis
{
    [DataContract]
    public class JSAAttributeLookup
    {
        [DataMember]
        public string JslId { get; set; }
        [DataMember]
        public string ParameterDetail { get; set; }
        [DataMember]
        public string JslLookupCode { get; set; }
        [DataMember]
        public string JslName { get; set; }
        [DataMember]
        public string JslDescription { get; set; }
        [DataMember]
        public int? SortOrder { get; set; }
    }
}
