/*
 * Summary of a component proposed for copying into the library. It holds counts of children, child
 * work orders and spares, flags for counters and forecast averages, and descriptive identifiers.
 * The int counts and bool flags fall back to 0 and false when a sender omits them. A zero here
 * therefore cannot show whether the value was absent or really zero.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PMSLibrary
{
    [DataContract]
    public class CopyComponentToLibraryDetails
    {
        /// <summary>
        /// Counts are plain ints with no range check here. Negative or missing values pass through
        /// unchanged, and a missing value becomes 0.
        /// </summary>
        [DataMember]
        public int ChildComponentCount { get; set; }
        [DataMember]
        public int ChildComponentWoCount { get; set; }
        [DataMember]
        public int ChildSparesCount { get; set; }
        [DataMember]
        public string ClassCode { get; set; }
        [DataMember]
        public string ComponentCode { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string Designer { get; set; }
        [DataMember]
        public string DesignerId { get; set; }
        [DataMember]
        public bool HasChildComponents { get; set; }
        [DataMember]
        public bool HasEvents { get; set; }
        /// <summary>
        /// The property name is the serialized member name, and matching is case-sensitive, so keep
        /// this exact spelling in step with every peer.
        /// </summary>
        [DataMember]
        public bool HasForcastAverages { get; set; }
        [DataMember]
        public bool HasRevolutions { get; set; }
        [DataMember]
        public bool HasRunningHours { get; set; }
        [DataMember]
        public string MakerId { get; set; }
        [DataMember]
        public string MakerName { get; set; }
        [DataMember]
        public string Model { get; set; }
        [DataMember]
        public string ModelId { get; set; }
        [DataMember]
        public string ParentComponentId { get; set; }
        [DataMember]
        public int ParentWoCount { get; set; }
        [DataMember]
        public string Position { get; set; }
        [DataMember]
        public string PositionId { get; set; }
        [DataMember]
        public int SparesCount { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
