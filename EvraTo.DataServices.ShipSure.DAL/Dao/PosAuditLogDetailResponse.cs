/*
 * Flat response row for one audit log entry, combining event details, the user and role, crew and
 * rank, and the old and new values.
 */
using System;

namespace EvraTo.DataServices.ShipSure.DAL.Dao
{
    public class PosAuditLogDetailResponse
    {
        public string PolId { get; set; }
        public string VesId { get; set; }
        public string PoeId { get; set; }
        public string RecId { get; set; }
        public string PlkId { get; set; }
        public string EventType { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Old and new values each come as an id plus a display value, so a change is recorded both
        /// ways.
        /// </summary>
        public string OldId { get; set; }
        public string OldValue { get; set; }
        public string NewId { get; set; }
        public string NewValue { get; set; }
        public string UserId { get; set; }
        public string UserName { get; set; }
        public string RoleId { get; set; }
        public string RoleName { get; set; }
        /// <summary>
        /// Local and UTC timestamps are separate nullable fields; neither is computed from the
        /// other here.
        /// </summary>
        public DateTime? LogDateLocal { get; set; }
        public DateTime? LogDateUTC { get; set; }
        public string CrwId { get; set; }
        public string CrwIdTp { get; set; }
        public string CrwName { get; set; }
        public string RnkId { get; set; }
        public string RankShortCode { get; set; }
        public string RankDescription { get; set; }
    }
}
