/*
 * Lists one active override on a vessel category. It holds the office, fleet and vessel ids and
 * names, the category and subcategory, the current score and override score with their colors, and
 * the override's name, type and description.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.HSEQManager
{
    [DataContract]
    public class SentinelOfficeVesselCategoryOverrideDetailResponse
    {
        [DataMember]
        public string OfficeId { get; set; }
        [DataMember]
        public string OfficeName { get; set; }
        [DataMember]
        public string FleetId { get; set; }
        [DataMember]
        public string FleetName { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string CategoryName { get; set; }
        [DataMember]
        public string SubcategoryName { get; set; }
        /// <summary>
        /// CategoryCurrentScore and OverrideScore are non-nullable decimals, so a score that is not
        /// sent reads as 0 and cannot be told apart from a real zero.
        /// </summary>
        [DataMember]
        public decimal CategoryCurrentScore { get; set; }
        [DataMember]
        public string CategoryCurrentScoreColor { get; set; }
        [DataMember]
        public string ActiveOverrideDescription { get; set; }
        [DataMember]
        public decimal OverrideScore { get; set; }
        [DataMember]
        public string OverrideScoreColor { get; set; }
        [DataMember]
        public string ActiveOverrideName { get; set; }
        [DataMember]
        public string ActiveOverrideType { get; set; }
    }
}
