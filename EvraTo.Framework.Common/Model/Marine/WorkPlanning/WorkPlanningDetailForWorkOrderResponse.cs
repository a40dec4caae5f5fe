/*
 * Returns the work plan tied to a work order in brief: its PpwId, number, vessel, and MlaId values
 * for status and source type.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.WorkPlanning
{
    [DataContract]
    public class WorkPlanningDetailForWorkOrderResponse
    {
        [DataMember]
        public string PpwId { get; set; }
        [DataMember]
        public string MlaIdStatus { get; set; }
        [DataMember]
        public string PpwNumber { get; set; }
        [DataMember]
        public string MlaIdSourceType { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
