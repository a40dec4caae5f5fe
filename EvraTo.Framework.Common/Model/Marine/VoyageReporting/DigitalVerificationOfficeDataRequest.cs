/*
 * Request data passing an access token with SpaId and VesselId; the token is an ordinary
 * serialized string member like the other two.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class DigitalVerificationOfficeDataRequest
    {
        [DataMember]
        public string AccessToken { get; set; }
        [DataMember]
        public string SpaId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
