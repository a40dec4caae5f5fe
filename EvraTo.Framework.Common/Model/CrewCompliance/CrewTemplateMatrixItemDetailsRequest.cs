/*
 * Carries lists of template ids and item ids with a single document id as a matrix item details
 * request.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewCompliance
{
    [DataContract]
    public class CrewTemplateMatrixItemDetailsRequest
    {
        [DataMember]
        public List<string> TemplateIds { get; set; }
        [DataMember]
        public string DocId { get; set; }
        [DataMember]
        public List<string> TmiIds { get; set; }
    }
}
