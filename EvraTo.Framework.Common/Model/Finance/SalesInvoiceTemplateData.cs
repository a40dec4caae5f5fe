/*
 * Template row holding an identifier, a template name and an IsDeleted flag that defaults to
 * false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class SalesInvoiceTemplateData
    {
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string VTD_ID { get; set; }
        [DataMember]
        public string VtdTemplateName { get; set; }
    }
}
