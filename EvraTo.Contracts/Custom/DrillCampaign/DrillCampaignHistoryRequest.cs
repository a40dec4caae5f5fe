/*
 * Request for drill and campaign history by vessel, an optional date range and a group list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DrillCampaign
{
    [DataContract]
    public class DrillCampaignHistoryRequest
    {
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public List<string> GroupList { get; set; }
    }
}
