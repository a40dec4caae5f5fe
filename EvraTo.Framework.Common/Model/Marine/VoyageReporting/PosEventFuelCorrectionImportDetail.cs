/*
 * Import row for one fuel correction on a voyage event: activity and port context, start and end
 * dates, correction type, reason and unit with their names, distance, start and end readings,
 * per-fuel totals, remark, attachment count, and a Guid record identifier with a record status
 * string. Totals and readings are nullable decimals, so a fuel with no figure stays null instead
 * of 0. For example, with TotalFo 10 and TotalDo null, TotalFo + TotalDo evaluates to null in C#,
 * while Enumerable.Sum over the two skips the null and gives 10.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class PosEventFuelCorrectionImportDetail
    {
        [DataMember]
        public string ActivityFromPort { get; set; }
        [DataMember]
        public string ActivityToPort { get; set; }
        /// <summary>
        /// Plain int count, reading as 0 when unset.
        /// </summary>
        [DataMember]
        public int AttachmentCount { get; set; }
        [DataMember]
        public string CorrectionActivityName { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public decimal? FcdDistance { get; set; }
        [DataMember]
        public decimal? FcdEndReading { get; set; }
        [DataMember]
        public string FcdId { get; set; }
        [DataMember]
        public decimal? FcdStartReading { get; set; }
        [DataMember]
        public string FromPort { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string PlkIdFuelCorrectionType { get; set; }
        [DataMember]
        public string PlkIdReason { get; set; }
        [DataMember]
        public string PlkIdUnit { get; set; }
        /// <summary>
        /// The PosActivity from and to dates and statuses sit beside the separate StartDate and
        /// EndDate members; nothing in this type relates the two pairs.
        /// </summary>
        [DataMember]
        public DateTime? PosActivityFromDate { get; set; }
        [DataMember]
        public string PosActivityFromStatus { get; set; }
        [DataMember]
        public string PosActivityName { get; set; }
        [DataMember]
        public DateTime? PosActivityToDate { get; set; }
        [DataMember]
        public string PosActivityToStatus { get; set; }
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string PsfId { get; set; }
        [DataMember]
        public string ReasonName { get; set; }
        /// <summary>
        /// Non-nullable Guid, so every row serializes some value and there is no null state; the
        /// serialized name is RecordIdenifier as spelled.
        /// </summary>
        [DataMember]
        public Guid RecordIdenifier { get; set; }
        [DataMember]
        public string RecordStatus { get; set; }
        [DataMember]
        public string Remark { get; set; }
        [DataMember]
        public string SpaId { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public string ToPort { get; set; }
        [DataMember]
        public decimal? TotalDo { get; set; }
        [DataMember]
        public decimal? TotalFo { get; set; }
        [DataMember]
        public decimal? TotalGo { get; set; }
        [DataMember]
        public decimal? TotalLng { get; set; }
        [DataMember]
        public decimal? TotalLngCargo { get; set; }
        [DataMember]
        public decimal? TotalLpgButane { get; set; }
        [DataMember]
        public decimal? TotalLpgPropane { get; set; }
        [DataMember]
        public decimal? TotalLsfo { get; set; }
        [DataMember]
        public string UnitName { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}
