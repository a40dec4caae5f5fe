/*
 * Records one PehDate entry for a PosId, along with who updated it and when. PehDate is
 * non-nullable while PehUpdatedOn is nullable, so only the update time can be absent.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class Etahistory
    {
        [DataMember]
        public DateTime? PehUpdatedOn { get; set; }
        [DataMember]
        public DateTime PehDate { get; set; }
        [DataMember]
        public string PehId { get; set; }
        [DataMember]
        public string PehUpdatedBy { get; set; }
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string UpdatedByDisplayName { get; set; }
    }
}
