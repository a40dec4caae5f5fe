/*
 * Locates one matrix item by document, rank and template, together with its item id, as a
 * serializable response row.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewCompliance
{
    [DataContract]
    public class CrewTrainingMatrixItemDetailsResponse
    {
        [DataMember]
        public string DocumentId { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string TmiId { get; set; }
        [DataMember]
        public string TemplateId { get; set; }
    }
}
