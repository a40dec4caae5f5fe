/*
 * Request data naming a report by EnhancedNoonReportId, together with SpaId and VesId strings. All
 * three are reference types, so any of them may arrive null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class DigitalVerificationDetailRequest
    {
        [DataMember]
        public string EnhancedNoonReportId { get; set; }
        [DataMember]
        public string SpaId { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}
