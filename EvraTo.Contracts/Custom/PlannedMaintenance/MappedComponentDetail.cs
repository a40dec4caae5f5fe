/*
 * Describes one component that a job is mapped to, in the form JobDetail lists it. It carries the
 * name, id, model type, position, maker, designer and system area, with the area sent both as text
 * and as an id.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class MappedComponentDetail
    {
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string ModelType { get; set; }
        [DataMember]
        public string Position { get; set; }
        [DataMember]
        public string SystemArea { get; set; }
        [DataMember]
        public string Maker { get; set; }
        [DataMember]
        public string Designer { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
    }
}
