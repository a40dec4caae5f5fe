/*
 * Asks for the audit log of one landing form, named by LandingFormId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.LandingForm
{
    [DataContract]
    public class GetLandingFormAuditLogDetailRequest
    {
        [DataMember]
        public string LandingFormId { get; set; }
    }
}
