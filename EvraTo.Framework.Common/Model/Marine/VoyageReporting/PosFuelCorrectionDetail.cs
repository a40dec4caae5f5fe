/*
 * One fuel correction record for a voyage event: its attribute rows, identifiers, correction type,
 * parent and unit lookups, start and end dates and positions, distance, per-fuel totals, remark
 * and attachment count. Each position axis is held as two nullable decimals plus an indicator
 * string, so a position can arrive partly filled.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class PosFuelCorrectionDetail
    {
        /// <summary>
        /// Null and empty lists are distinct on the wire. Each item is a
        /// PosFuelCorrectionAttributeDetail with its own FcdId, and nothing here forces that to
        /// equal this record's FcdId.
        /// </summary>
        [DataMember]
        public List<PosFuelCorrectionAttributeDetail> AttributeDetails { get; set; }
        [DataMember]
        public string FcdId { get; set; }
        [DataMember]
        public Guid UniqueIdenifier { get; set; }
        [DataMember]
        public string ActivityName { get; set; }
        [DataMember]
        public int AttachmentCount { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public decimal? EndLat2 { get; set; }
        [DataMember]
        public string EndLatIndicator { get; set; }
        [DataMember]
        public decimal? EndLong2 { get; set; }
        [DataMember]
        public string EndLongIndicator { get; set; }
        [DataMember]
        public decimal? EndtLat1 { get; set; }
        [DataMember]
        public decimal? EndtLong1 { get; set; }
        [DataMember]
        public decimal? FcdDistance { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string PlkIdFuelCorrectionParent { get; set; }
        [DataMember]
        public string PlkIdFuelCorrectionType { get; set; }
        [DataMember]
        public string PlkIdUnit { get; set; }
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string PsfId { get; set; }
        [DataMember]
        public string Remark { get; set; }
        [DataMember]
        public string SpaId { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        /// <summary>
        /// StartLat1, StartLat2 and StartLatIndicator are independent members; nothing here checks
        /// their ranges or the indicator's content, and the same holds for the longitude and end
        /// members.
        /// </summary>
        [DataMember]
        public decimal? StartLat1 { get; set; }
        [DataMember]
        public decimal? StartLat2 { get; set; }
        [DataMember]
        public string StartLatIndicator { get; set; }
        [DataMember]
        public decimal? StartLong1 { get; set; }
        [DataMember]
        public decimal? StartLong2 { get; set; }
        [DataMember]
        public string StartLongIndicator { get; set; }
        /// <summary>
        /// Per-fuel totals are nullable decimals. In C#, adding a null total to 5 gives null, while
        /// Enumerable.Sum over the same two values skips the null and gives 5.
        /// </summary>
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
