/*
 * Bundles a UserMenuItem, a vessel id and an optional date range into one request. The nullable
 * dates let either bound be left null.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Contracts.Custom.DrillCampaign
{
    [DataContract]
    public class DrillCampaignStatisticsRequest
    {
        [DataMember]
        public UserMenuItem Item { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        /// <summary>
        /// ViewType and InDays are plain ints, so both arrive as 0 when omitted.
        /// </summary>
        [DataMember]
        public int ViewType { get; set; }
        [DataMember]
        public int InDays { get; set; }
    }
}
