/*
 * Requests a landing form overview scoped by fleet, vessel and menu type for a given UserMenuItem.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Contracts.Sentinel
{
    [DataContract]
    public class LandingFormOverviewRequest
    {
        [DataMember]
        public string FleetId { get; set; }
        [DataMember]
        public UserMenuItem Item { get; set; }
        [DataMember]
        public string MenuType { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        /// <summary>
        /// A list that may arrive null as well as empty, and the two cases are not the same.
        /// </summary>
        [DataMember]
        public List<string> VesselRatings { get; set; }
    }
}
