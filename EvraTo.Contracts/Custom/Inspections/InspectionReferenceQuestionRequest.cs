/*
 * Data contract of two strings, InspectionReferenceNumber and VesselTypeId, both null when not
 * set.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class InspectionReferenceQuestionRequest
    {
        [DataMember]
        public string InspectionReferenceNumber { get; set; }
        [DataMember]
        public string VesselTypeId { get; set; }
    }
}
