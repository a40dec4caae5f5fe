/*
 * Request carrying a company identifier and a Source string, both optional and null when omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentAPI
{
    [DataContract]
    public class ApplicableDocumentTypeRequest
    {
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string Source { get; set; }
    }
}
