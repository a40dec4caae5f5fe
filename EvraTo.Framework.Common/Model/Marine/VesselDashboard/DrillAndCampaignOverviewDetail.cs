/*
 * Bundles a vessel's drill and campaign statistics with its identity and rating values as one
 * dashboard overview data contract. The statistics come as three separate lists of
 * DrillCampaignStatisticsResponse. The rest are scalars for the CII, GHG, RightShip and Voi
 * ratings, with their colors kept as strings.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselDashboard
{
    [DataContract]
    public class DrillAndCampaignOverviewDetail
    {
        /// <summary>
        /// Written with its full namespace because this file imports no Vessel enumerations
        /// namespace. Each of the three lists is null, not empty, when the sender omits it.
        /// </summary>
        [DataMember]
        public List<EvraTo.DataServices.Shared.Enumerations.Vessel.DrillCampaignStatisticsResponse> DueDetail { get; set; }
        [DataMember]
        public List<EvraTo.DataServices.Shared.Enumerations.Vessel.DrillCampaignStatisticsResponse> NotPlannedDetail { get; set; }
        [DataMember]
        public List<EvraTo.DataServices.Shared.Enumerations.Vessel.DrillCampaignStatisticsResponse> OverdueDetail { get; set; }
        /// <summary>
        /// This is a plain bool, so an omitted member reads as false.
        /// </summary>
        [DataMember]
        public bool IsNextPositionAvailable { get; set; }
        [DataMember]
        public DateTime? VesselBuiltDate { get; set; }
        [DataMember]
        public string VesselDescription { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public decimal? CIIAttainedValue { get; set; }
        [DataMember]
        public string CIIRatingColor { get; set; }
        [DataMember]
        public string CIIRatingGrade { get; set; }
        [DataMember]
        public decimal? CIIRatingValue { get; set; }
        [DataMember]
        public string GHGRating { get; set; }
        [DataMember]
        public string GHGRatingBackgroundColor { get; set; }
        [DataMember]
        public string GHGRatingFontColor { get; set; }
        [DataMember]
        public string PLK_ID_RecordType { get; set; }
        [DataMember]
        public decimal? RightShipValue { get; set; }
        [DataMember]
        public string VoiRatingColor { get; set; }
        [DataMember]
        public string VoiRatingId { get; set; }
        [DataMember]
        public string VoiRatingImpact { get; set; }
        /// <summary>
        /// This is an int, unlike the decimal rating values above.
        /// </summary>
        [DataMember]
        public int? VoiRatingValue { get; set; }
    }
}
