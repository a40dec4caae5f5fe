/*
 * Request for the lube oil grade consumption of one vessel, filtered by LosId, grade category, a
 * closed-report flag and MlaIdAttribute; members serialize alphabetically, not in declared order.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class LubeOilGradeConsumptionRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string LosId { get; set; }
        [DataMember]
        public string GradeCategoryId { get; set; }
        [DataMember]
        public bool IsReportClosed { get; set; }
        [DataMember]
        public string MlaIdAttribute { get; set; }
    }
}
