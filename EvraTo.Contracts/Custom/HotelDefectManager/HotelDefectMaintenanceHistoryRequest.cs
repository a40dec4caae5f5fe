/*
 * Carries filters for a maintenance history query: vessel, component, system area and top system
 * area, a date range, a list of status values, and flags for child components and criticality.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HotelDefectManager
{
    [DataContract]
    public class HotelDefectMaintenanceHistoryRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        /// <summary>
        /// FromDate and ToDate are both nullable, so either end may be absent.
        /// </summary>
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public bool IncludeChildComponents { get; set; }
        [DataMember]
        public bool IsCritical { get; set; }
        /// <summary>
        /// Status is a list that stays null unless the sender creates it.
        /// </summary>
        [DataMember]
        public List<string> Status { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public string TopSystemAreaId { get; set; }
    }
}
