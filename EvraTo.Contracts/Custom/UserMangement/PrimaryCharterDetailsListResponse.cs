/*
 * Holds one row of a primary charter list. The vessel, primary charter, current charter, office,
 * client and time-charter type each appear as an id and a display name, with the dates that bound
 * the charter and the current voyage activity.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.UserMangement
{
    [DataContract]
    public class PrimaryCharterDetailsListResponse
    {
        [DataMember]
        public string VPC_ID { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string PrimaryCharterId { get; set; }
        [DataMember]
        public string PrimaryCharterName { get; set; }
        [DataMember]
        public string OfficeDOCId { get; set; }
        [DataMember]
        public string OfficeDOCName { get; set; }
        [DataMember]
        public string ClientId { get; set; }
        [DataMember]
        public string ClientName { get; set; }
        /// <summary>
        /// Every date member is DateTime?, so a row can carry a CommenceDate while EndDate is null.
        /// </summary>
        [DataMember]
        public DateTime? CommenceDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public string TcTypeId { get; set; }
        [DataMember]
        public string TcTypeName { get; set; }
        [DataMember]
        public string CurrentPosId { get; set; }
        [DataMember]
        public string CurrentCharterId { get; set; }
        [DataMember]
        public string CurrentCharterName { get; set; }
        [DataMember]
        public string CurrentCharterRefNo { get; set; }
        [DataMember]
        public DateTime? CurrentCharterStartDate { get; set; }
        [DataMember]
        public DateTime? CurrentCharterEndDate { get; set; }
        /// <summary>
        /// This is a string rather than a number, so it passes through as text and must be parsed
        /// before any arithmetic.
        /// </summary>
        [DataMember]
        public string RemainingMonths { get; set; }
        [DataMember]
        public DateTime? CurrentVoyageActivityStartDate { get; set; }
        [DataMember]
        public DateTime? CurrentVoyageActivityEndDate { get; set; }
        /// <summary>
        /// This is a non-nullable int, so it is always written and reads 0 when the sender omits
        /// it.
        /// </summary>
        [DataMember]
        public int RowNumber { get; set; }
    }
}
