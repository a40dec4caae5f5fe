/*
 * Holds the identifier and name of a vetting default template as two plain strings, with no rule
 * linking them.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer
{
    [DataContract]
    public class VettingDefaultTemplate
    {
        [DataMember]
        public string TemplateId { get; set; }
        [DataMember]
        public string TemplateName { get; set; }
    }
}
