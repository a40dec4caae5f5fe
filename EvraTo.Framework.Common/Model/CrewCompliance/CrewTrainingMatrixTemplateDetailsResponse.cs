/*
 * Returns a template's id, description and active flag as a serializable response row.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewCompliance
{
    [DataContract]
    public class CrewTrainingMatrixTemplateDetailsResponse
    {
        [DataMember]
        public string TemplateDesc { get; set; }
        [DataMember]
        public string TemplateId { get; set; }
        [DataMember]
        public bool IsTemplateActive { get; set; }
    }
}
