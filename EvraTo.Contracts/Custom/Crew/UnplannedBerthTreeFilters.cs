/*
 * Holds the filters for building an unplanned berth tree. These are a relief date range, an
 * optional planning horizon in weeks and an optional vessel planning type. They also include lists
 * of rank, vessel type, department, rank category and berth type ids, optimiser options, the tree
 * node being queried, and whether empty berths are included.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Crew;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class UnplannedBerthTreeFilters
    {
        /// <summary>
        /// The relief dates are non-nullable and default to DateTime.MinValue; nothing here checks
        /// that they are in order.
        /// </summary>
        [DataMember]
        public DateTime ReliefStartDate { get; set; }
        [DataMember]
        public DateTime ReliefEndDate { get; set; }
        [DataMember]
        public int? PlanningHorizonInWeeks { get; set; }
        [DataMember]
        public VesselPlanningType? VesselMainType { get; set; }
        [DataMember]
        public List<string> RankIdList { get; set; }
        [DataMember]
        public List<string> VesselTypeList { get; set; }
        [DataMember]
        public List<string> DepartmentIdList { get; set; }
        [DataMember]
        public List<string> RankCategoryIdList { get; set; }
        [DataMember]
        public bool IncludeOptimiser { get; set; }
        [DataMember]
        public List<string> BerthTypeId { get; set; }
        [DataMember]
        public string CrwOptimiserRequestId { get; set; }
        /// <summary>
        /// The filter embeds a full tree node, including its Children list.
        /// </summary>
        [DataMember]
        public UnplannedBerthHierarchyItem Item { get; set; }
        [DataMember]
        public bool IncludeEmptyBerth { get; set; }
    }
}
