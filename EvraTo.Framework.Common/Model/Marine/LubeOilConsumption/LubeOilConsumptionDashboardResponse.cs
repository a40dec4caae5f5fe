/*
 * Serializable per-vessel dashboard row for lube oil consumption: vessel identity, type and build
 * date, several rating blocks each with a value, grade or id and colour strings, the current
 * record's status, setup and reading flags with dates, and previous month totals per grade
 * category. The previous month totals use LubeOilPreviousMonthGradeCategoryData from the same
 * namespace.
 */
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.LubeOilConsumption
{
    [DataContract]
    public class LubeOilConsumptionDashboardResponse
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VesselTypeDescription { get; set; }
        [DataMember]
        public DateTime? VesselBuiltDate { get; set; }
        /// <summary>
        /// Colour strings travel beside each rating value, so nothing in this class derives a
        /// colour from the number.
        /// </summary>
        [DataMember]
        public int? VoiRatingValue { get; set; }
        [DataMember]
        public string VoiRatingColor { get; set; }
        [DataMember]
        public string VoiRatingId { get; set; }
        [DataMember]
        public string VoiRatingImpact { get; set; }
        /// <summary>
        /// IsNextPositionAvailable is a nullable bool, so unknown is distinct from false.
        /// </summary>
        [DataMember]
        public bool? IsNextPositionAvailable { get; set; }
        [DataMember]
        public decimal? RightShipValue { get; set; }
        [DataMember]
        public string GHGRating { get; set; }
        [DataMember]
        public string GHGRatingBackgroundColor { get; set; }
        [DataMember]
        public string GHGRatingFontColor { get; set; }
        [DataMember]
        public decimal? CiiRatingValue { get; set; }
        [DataMember]
        public string CiiRatingGrade { get; set; }
        [DataMember]
        public string CiiRatingColor { get; set; }
        [DataMember]
        public decimal? CiiAttainedValue { get; set; }
        [DataMember]
        public string PlkIdRecordType { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string StatusName { get; set; }
        /// <summary>
        /// IsLubeOilSetupDone, IsCurrentRobAdded and PreviousMonthHasOpeningStockEntry are plain
        /// bools and read false when omitted.
        /// </summary>
        [DataMember]
        public bool IsLubeOilSetupDone { get; set; }
        [DataMember]
        public bool IsCurrentRobAdded { get; set; }
        [DataMember]
        public DateTime? CurrentReadingDate { get; set; }
        [DataMember]
        public DateTime? PreviousReadingDate { get; set; }
        /// <summary>
        /// MappedLubeOilComponentCount is nullable, so null can be told apart from 0.
        /// </summary>
        [DataMember]
        public int? MappedLubeOilComponentCount { get; set; }
        [DataMember]
        public string PreviousMonthLosId { get; set; }
        [DataMember]
        public bool PreviousMonthHasOpeningStockEntry { get; set; }
        /// <summary>
        /// This list has no initializer and is null until assigned.
        /// </summary>
        [DataMember]
        public List<LubeOilPreviousMonthGradeCategoryData> GradeCategoryPreviousMonthStatistics { get; set; }
    }
}
