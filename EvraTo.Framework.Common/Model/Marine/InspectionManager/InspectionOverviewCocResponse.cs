/*
 * One row of the overview. It holds inspection identity and type, company, from and to locations,
 * occurred and next due dates, and finding totals.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.InspectionManager
{
    [DataContract]
    public class InspectionOverviewCocResponse
    {
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public string FromLocation { get; set; }
        [DataMember]
        public string InspectionId { get; set; }
        [DataMember]
        public string InspectionType { get; set; }
        [DataMember]
        public string InspectionTypeId { get; set; }
        [DataMember]
        public DateTime? NextDueDate { get; set; }
        [DataMember]
        public DateTime? OccuredDate { get; set; }
        /// <summary>
        /// TotalFindingCount, OutStandingFindingCount and OverdueFindingCount are independent ints
        /// that default to 0. No relation between them is enforced here.
        /// </summary>
        [DataMember]
        public int OutStandingFindingCount { get; set; }
        [DataMember]
        public int OverdueFindingCount { get; set; }
        [DataMember]
        public string ToLocation { get; set; }
        [DataMember]
        public int TotalFindingCount { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
