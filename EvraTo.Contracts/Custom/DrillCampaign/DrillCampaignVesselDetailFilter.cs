/*
 * Groups filter values into one contract: category and status id lists, a start and end date, a
 * day count, a title, a vessel id and three flags.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DrillCampaign
{
    [DataContract]
    public class DrillCampaignVesselDetailFilter
    {
        /// <summary>
        /// A list member left out of the message stays null after deserialization rather than
        /// becoming an empty list. This applies to StatusList as well.
        /// </summary>
        [DataMember]
        public List<string> CategoryIds { get; set; }
        /// <summary>
        /// Non-nullable, so an unset EndDate or StartDate is DateTime.MinValue rather than null.
        /// </summary>
        [DataMember]
        public DateTime EndDate { get; set; }
        [DataMember]
        public int InDays { get; set; }
        [DataMember]
        public bool IsShowDue { get; set; }
        [DataMember]
        public bool IsShowOverDue { get; set; }
        [DataMember]
        public DateTime StartDate { get; set; }
        [DataMember]
        public List<string> StatusList { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public bool IsCritical { get; set; }
    }
}
