/*
 * Asks whether an enhanced digital verification report exists for the given SpaId on the given
 * vessel.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class CheckDigitalVerificationEnhancedReportExistsRequest
    {
        [DataMember]
        public string SpaId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
