/*
 * Data contract summarizing one document by name, coverage and equivalent identifiers, with an
 * IsActive flag that defaults to false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class CrewDocSummary
    {
        [DataMember]
        public string DocumentId { get; set; }
        [DataMember]
        public string DocumentName { get; set; }
        [DataMember]
        public string CoverageId { get; set; }
        [DataMember]
        public string EquivalentId { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
    }
}
