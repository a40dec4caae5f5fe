/*
 * Request contract with the eight string fields of StopWorkPlanningJobRequest plus a start date;
 * the two types share no base class.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class StartWorkPlanningJobRequest
    {
        [DataMember]
        public string CrwId { get; set; }
        [DataMember]
        public string CrwIdTp { get; set; }
        [DataMember]
        public string PpwId { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RoleId { get; set; }
        /// <summary>
        /// Nullable, so a sender can omit the start date and send null instead.
        /// </summary>
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public string UserId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string Remarks { get; set; }
    }
}
