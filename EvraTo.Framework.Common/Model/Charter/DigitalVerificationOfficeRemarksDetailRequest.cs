/*
 * Identifies the office remarks to fetch by a DvrId and a vessel id.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Charter
{
    [DataContract]
    public class DigitalVerificationOfficeRemarksDetailRequest
    {
        [DataMember]
        public string DvrId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
