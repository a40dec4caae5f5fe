/*
 * Asks for the history of an expected item on a vessel, narrowed by landing form, source and
 * reason ids.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.LandingForm
{
    [DataContract]
    public class ExpectedItemHistoryRequest
    {
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string LandingFormId { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string MlaIdReason { get; set; }
    }
}
