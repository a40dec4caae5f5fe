/*
 * Filters a work-planning dashboard by vessel, menu type, identifier, a list of vessel ratings and
 * start and end dates.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.WorkPlanning
{
    [DataContract]
    public class WorkPlanningDashboardRequest
    {
        /// <summary>
        /// Both dates are DateTime?, so either can be sent as null.
        /// </summary>
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string MenuType { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public List<string> VesselRatings { get; set; }
    }
}
