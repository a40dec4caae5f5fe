/*
 * Names one template by its string TemplateId for a full template fetch.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Crew
{
    [DataContract]
    public class TemplateCompleteRequest
    {
        [DataMember]
        public string TemplateId { get; set; }
    }
}
