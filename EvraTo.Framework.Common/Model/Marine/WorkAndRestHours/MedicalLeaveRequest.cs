/*
 * Sends a crew member, vessel, WrkId and date range as a medical leave query, and
 * MedicalLeaveResponse carries the result fields.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.WorkAndRestHours
{
    [DataContract]
    public class MedicalLeaveRequest
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewIdTp { get; set; }
        /// <summary>
        /// FromDate and ToDate are non-nullable, so a date left out of the payload deserializes as
        /// DateTime.MinValue, not null.
        /// </summary>
        [DataMember]
        public DateTime FromDate { get; set; }
        [DataMember]
        public DateTime ToDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string WrkId { get; set; }
    }
}
