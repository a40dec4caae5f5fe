/*
 * Lookup data contract holding a form template type identifier, description and short code.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class CrewFormTemplateTypeLookup
    {
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string FttId { get; set; }
        [DataMember]
        public string ShortCode { get; set; }
    }
}
