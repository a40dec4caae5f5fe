/*
 * Data contract holding two strings, InspectionTypeId and InspectionReferenceNumber, both null
 * when not sent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class InspectionChapterReferenceRequest
    {
        [DataMember]
        public string InspectionTypeId { get; set; }
        [DataMember]
        public string InspectionReferenceNumber { get; set; }
    }
}
