/*
 * One grading-scale entry for a template, linked by TplId and identified by SclId. It holds a
 * scale value, a range, a colour, a sequence, and flags that require findings or comments.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Maintainer
{
    [DataContract]
    public class InspectionTemplateScaleDetail
    {
        [DataMember]
        public string IALGradingScaleType { get; set; }
        [DataMember]
        public string ScaleDescription { get; set; }
        [DataMember]
        public int? ScaleValue { get; set; }
        [DataMember]
        public string ColorDescription { get; set; }
        [DataMember]
        public string SclId { get; set; }
        [DataMember]
        public string TplId { get; set; }
        [DataMember]
        public string IALScaleDescription { get; set; }
        [DataMember]
        public string IALScaleType { get; set; }
        [DataMember]
        public decimal? ScaleSequence { get; set; }
        [DataMember]
        public string ColorId { get; set; }
        /// <summary>
        /// ScaleToValue and ScaleFromValue are nullable decimals, while ScaleValue is a nullable
        /// int; the class does not check how they relate.
        /// </summary>
        [DataMember]
        public decimal? ScaleToValue { get; set; }
        [DataMember]
        public decimal? ScaleFromValue { get; set; }
        [DataMember]
        public bool IsFindingRequired { get; set; }
        [DataMember]
        public bool IsCommentRequired { get; set; }
        /// <summary>
        /// Deleted rows carry this flag set to true and are not removed, so consumers must filter
        /// on it.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
