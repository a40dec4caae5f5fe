/*
 * Carries the filters for a component search on one vessel: ids for the component, maker, model,
 * designer and system area, text filters for name, class code and alternative number, and flags.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class HierarchyExplorerSearchRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string AlternativeNumber { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string DesignerId { get; set; }
        /// <summary>
        /// IsCritical, IsUnAssigned and OnlyWithClassCode are ints rather than bools, so the
        /// contract accepts any integer. Which values they accept is decided by the code that reads
        /// them.
        /// </summary>
        [DataMember]
        public int IsCritical { get; set; }
        [DataMember]
        public int IsUnAssigned { get; set; }
        [DataMember]
        public string MakerId { get; set; }
        [DataMember]
        public string ModelId { get; set; }
        [DataMember]
        public int OnlyWithClassCode { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string ClassCode { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public bool GetActive { get; set; }
        /// <summary>
        /// MappingSource and ShowMarketPlaceIcon are nullable, so null means the filter was not
        /// given.
        /// </summary>
        [DataMember]
        public HierarchyExplorerMappingSource? MappingSource { get; set; }
        [DataMember]
        public bool? ShowMarketPlaceIcon { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public string TopSystemAreaId { get; set; }
    }
}
