/*
 * Requests e-form templates for a vessel; IsActive is bool?, so it can be sent as null as well as
 * true or false.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract]
    public class EformTemplatesRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public bool? IsActive { get; set; }
        [DataMember]
        public bool IsLatestTemplateByDescription { get; set; }
    }
}
