/*
 * Describes a drill reschedule: an optional DrillRescheduleStatus, a comment, an optional due
 * date, a VdcId and a VdrId. It travels inside RescheduleDrillRequest, and both nullable members
 * may be left null.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.VesselDrillAndCampaign
{
    [DataContract]
    public class DrillRescheduleRequest
    {
        [DataMember]
        public DrillRescheduleStatus? RescheduleStatus { get; set; }
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public string VdcId { get; set; }
        [DataMember]
        public string VdrId { get; set; }
    }
}
