/*
 * Serializable form entry with an id, a display name and a TemplateId; it is sent inside
 * SaveFormDetailRequest.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselPMS
{
    [DataContract]
    public class FormDetail
    {
        [DataMember]
        public string FormId { get; set; }
        [DataMember]
        public string FormName { get; set; }
        [DataMember]
        public string TemplateId { get; set; }
    }
}
