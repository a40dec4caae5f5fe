/*
 * Requests discharge data for a vessel or fleet over a date range. It carries the chosen menu item
 * and its menu type, vessel rating filters and an attachment switch.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract]
    public class VesselDischargeRequest
    {
        [DataMember]
        public UserMenuItem Item { get; set; }
        /// <summary>
        /// StartDate and EndDate are not nullable; if unset, they default to DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime EndDate { get; set; }
        [DataMember]
        public string FleetId { get; set; }
        [DataMember]
        public string MenuType { get; set; }
        [DataMember]
        public DateTime StartDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public bool IsAttachmentRequired { get; set; }
        [DataMember]
        public List<string> VesselRatings { get; set; }
    }
}
