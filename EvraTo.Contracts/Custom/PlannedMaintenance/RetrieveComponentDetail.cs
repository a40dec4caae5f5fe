/*
 * Describes a component by identifier, name, position, maker and model, along with who deleted it
 * and when. DeletedOn is a non-nullable DateTime, so a record sent without a deletion date still
 * carries DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class RetrieveComponentDetail
    {
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string Position { get; set; }
        [DataMember]
        public string Maker { get; set; }
        [DataMember]
        public string Model { get; set; }
        [DataMember]
        public DateTime DeletedOn { get; set; }
        [DataMember]
        public string DeletedBy { get; set; }
    }
}
