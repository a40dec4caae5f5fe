/*
 * Summary data contract for a form template: identifiers, description, file name and the type
 * description as text.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class CrewFormTemplateSummary
    {
        [DataMember]
        public string CftId { get; set; }
        [DataMember]
        public string FtvId { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string FileName { get; set; }
        [DataMember]
        public string TypeDescription { get; set; }
    }
}
