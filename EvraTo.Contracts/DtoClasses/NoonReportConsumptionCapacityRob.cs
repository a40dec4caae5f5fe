/*
 * Reports, for the bilge, cow, sewage, slops and sludge categories, the capacity, free capacity
 * and Rob values, plus production quantities, all as decimal?. Every value is stored as sent, and
 * null means not reported.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class NoonReportConsumptionCapacityRob
    {
        [DataMember]
        public decimal? SpaBilgeProductionQty { get; set; }
        [DataMember]
        public decimal? SpaCapacityBilge { get; set; }
        [DataMember]
        public decimal? SpaCapacityCow { get; set; }
        [DataMember]
        public decimal? SpaCapacitySewage { get; set; }
        [DataMember]
        public decimal? SpaCapacitySlops { get; set; }
        [DataMember]
        public decimal? SpaCapacitySludge { get; set; }
        /// <summary>
        /// Free capacity is stored, not computed, and nothing here checks it against capacity minus
        /// Rob. For example, capacity 50 and Rob 20 with free capacity 10 is accepted.
        /// </summary>
        [DataMember]
        public decimal? SpaFreeCapacityBilge { get; set; }
        [DataMember]
        public decimal? SpaFreeCapacityCow { get; set; }
        [DataMember]
        public decimal? SpaFreeCapacitySewage { get; set; }
        [DataMember]
        public decimal? SpaFreeCapacitySlops { get; set; }
        [DataMember]
        public decimal? SpaFreeCapacitySludge { get; set; }
        /// <summary>
        /// The Rob members are lowercase after Rob, for example SpaRobbilge, and are serialized
        /// under exactly those names.
        /// </summary>
        [DataMember]
        public decimal? SpaRobbilge { get; set; }
        [DataMember]
        public decimal? SpaRobcow { get; set; }
        [DataMember]
        public decimal? SpaRobsewage { get; set; }
        [DataMember]
        public decimal? SpaRobslops { get; set; }
        [DataMember]
        public decimal? SpaRobsludge { get; set; }
        /// <summary>
        /// There are four production quantities, for bilge, sewage, slops and sludge; the class
        /// holds none for cow.
        /// </summary>
        [DataMember]
        public decimal? SpaSewageProductionQty { get; set; }
        [DataMember]
        public decimal? SpaSlopProductionQty { get; set; }
        [DataMember]
        public decimal? SpaSludgeProductionQty { get; set; }
    }
}
