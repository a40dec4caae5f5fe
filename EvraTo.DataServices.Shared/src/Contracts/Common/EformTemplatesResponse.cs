/*
 * Describes one e-form template returned to a caller: its ids, type, form name, interval, version,
 * key field and status flags, with its full HTML content held as a single string.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract]
    public class EformTemplatesResponse
    {
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string EformTemplateId { get; set; }
        [DataMember]
        public string EformType { get; set; }
        [DataMember]
        public string EformTypeId { get; set; }
        [DataMember]
        public string FormName { get; set; }
        [DataMember]
        public string Interval { get; set; }
        /// <summary>
        /// IsActive is nullable while IsActiveSs2 and IsDeprecated are not, so only IsActive can
        /// arrive as null.
        /// </summary>
        [DataMember]
        public bool? IsActive { get; set; }
        [DataMember]
        public bool IsActiveSs2 { get; set; }
        [DataMember]
        public bool IsDeprecated { get; set; }
        [DataMember]
        public string KeyField { get; set; }
        [DataMember]
        public string Version { get; set; }
        [DataMember]
        public string TemplateHtmlContent { get; set; }
    }
}
