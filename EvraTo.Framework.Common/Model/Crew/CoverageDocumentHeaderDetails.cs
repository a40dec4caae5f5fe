/*
 * Data contract holding a flag identifier and two booleans; an instance that is never set reads
 * with FlagId null and IsAllFlags and IsActive both false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class CoverageDocumentHeaderDetails
    {
        [DataMember]
        public string FlagId { get; set; }
        [DataMember]
        public bool IsAllFlags { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
    }
}
