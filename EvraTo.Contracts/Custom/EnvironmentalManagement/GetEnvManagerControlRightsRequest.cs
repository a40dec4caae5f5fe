/*
 * Identifies the discharge and the template whose environment manager control rights are being
 * requested.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class GetEnvManagerControlRightsRequest
    {
        [DataMember]
        public string DischargeId { get; set; }
        [DataMember]
        public string TemplateId { get; set; }
    }
}
