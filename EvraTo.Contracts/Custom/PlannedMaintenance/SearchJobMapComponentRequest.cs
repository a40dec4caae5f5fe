/*
 * Input for a component search used in job mapping: component name and class code filters with
 * their full-text switches, vessel and system area scope, module, designer and maker, and a
 * marketplace icon switch.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class SearchJobMapComponentRequest
    {
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        /// <summary>
        /// IsAssigned, IsCritical and OnlyWithClassCode are int rather than bool, so they can carry
        /// more than two values. Any one of them that is omitted reads as 0.
        /// </summary>
        [DataMember]
        public int IsAssigned { get; set; }
        [DataMember]
        public int IsCritical { get; set; }
        [DataMember]
        public bool IsFullTextSearch { get; set; }
        [DataMember]
        public string ModuleId { get; set; }
        [DataMember]
        public int OnlyWithClassCode { get; set; }
        /// <summary>
        /// The wire element name is SyatemAreaId exactly as spelled here, since no Name is set.
        /// Renaming the property would break senders that use this key.
        /// </summary>
        [DataMember]
        public string SyatemAreaId { get; set; }
        [DataMember]
        public string TopSystemAreaId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string ClassCode { get; set; }
        [DataMember]
        public bool IsFullTextSearchForClassCode { get; set; }
        [DataMember]
        public string DesignerId { get; set; }
        [DataMember]
        public string MakerId { get; set; }
        [DataMember]
        public bool? ShowMarketPlaceIcon { get; set; }
    }
}
