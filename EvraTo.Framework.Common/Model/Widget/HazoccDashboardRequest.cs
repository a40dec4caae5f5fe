/*
 * Serializable request for the HazOcc dashboard: a start and end date, a fleet id or vessel id,
 * the selected menu item and menu type, and the vessel ratings to filter by. StartDate and EndDate
 * are non-nullable, so if left unset they serialize as DateTime.MinValue.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.Model.Widget
{
    [DataContract]
    public class HazoccDashboardRequest
    {
        [DataMember]
        public DateTime EndDate { get; set; }
        [DataMember]
        public string FleetId { get; set; }
        [DataMember]
        public UserMenuItem Item { get; set; }
        [DataMember]
        public string MenuType { get; set; }
        [DataMember]
        public DateTime StartDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public List<string> VesselRatings { get; set; }
    }
}
