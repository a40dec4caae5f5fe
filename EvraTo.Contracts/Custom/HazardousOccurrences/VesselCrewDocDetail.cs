/*
 * Describes one vessel crew document by its number, document id and document type id.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class VesselCrewDocDetail
    {
        [DataMember]
        public string Number { get; set; }
        [DataMember]
        public string DocId { get; set; }
        [DataMember]
        public string DocTypeId { get; set; }
    }
}
