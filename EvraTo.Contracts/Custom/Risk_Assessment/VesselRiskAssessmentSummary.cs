/*
 * Holds whole-number dashboard counts for vessel risk assessments: overdue, void, total, medium
 * and above, needing additional control, and created in the last seven days.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Risk_Assessment
{
    [DataContract]
    public class VesselRiskAssessmentSummary
    {
        [DataMember]
        public int OverDue { get; set; }
        [DataMember]
        public int Void { get; set; }
        [DataMember]
        public int Total { get; set; }
        /// <summary>
        /// Average is an int, so it carries no fractional part.
        /// </summary>
        [DataMember]
        public int Average { get; set; }
        [DataMember]
        public int MediumAndAbove { get; set; }
        [DataMember]
        public int AdditionalControl { get; set; }
        [DataMember]
        public int CreatedInLast7Days { get; set; }
    }
}
