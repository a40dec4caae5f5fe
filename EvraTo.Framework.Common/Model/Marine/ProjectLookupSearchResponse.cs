/*
 * Represents one project hit from a lookup search, with description, id, code and category fields.
 * TotalRecords is carried on every row rather than in a separate wrapper.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine
{
    [DataContract]
    public class ProjectLookupSearchResponse
    {
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string ProjectId { get; set; }
        [DataMember]
        public string ProjectCode { get; set; }
        [DataMember]
        public string MlaIdCategory { get; set; }
        [DataMember]
        public int TotalRecords { get; set; }
        [DataMember]
        public string Category { get; set; }
    }
}
