/*
 * Asks for the items of one pay scale header within a template, keyed by both ids.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class PayScaleHeaderItemsRequest
    {
        [DataMember]
        public string TemplateId { get; set; }
        [DataMember]
        public string PayScaleHeaderId { get; set; }
    }
}
