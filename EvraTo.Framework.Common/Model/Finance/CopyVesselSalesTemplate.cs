/*
 * Pairs an existing template id with the name to use for a new template.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class CopyVesselSalesTemplate
    {
        [DataMember]
        public string ExistingTemplateId { get; set; }
        [DataMember]
        public string NewTemplateName { get; set; }
    }
}
