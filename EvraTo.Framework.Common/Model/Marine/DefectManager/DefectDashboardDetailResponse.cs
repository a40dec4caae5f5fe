/*
 * Bundles the defect dashboard: one row per vessel, the header totals and the VOI rating vessel
 * counts.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.DefectManager;

namespace EvraTo.Framework.Common.Model.Marine.DefectManager
{
    [DataContract]
    public class DefectDashboardDetailResponse
    {
        /// <summary>
        /// Resolves to DefectDashboardResponse in this namespace, which C# prefers over any
        /// same-named type imported by the using directive.
        /// </summary>
        [DataMember]
        public List<DefectDashboardResponse> DefectDashboardList { get; set; }
        [DataMember]
        public DefectDashboardHeaderDetailResponse HeaderDetail { get; set; }
        [DataMember]
        public DefectDashboardVOIRatingVesselCountDetailResponse VOIRatingVesselsCountDetail { get; set; }
    }
}
