/*
 * Response data for one digital verification detail row: actual and estimated values, labels,
 * header and info text, status name and colour, remarks, running hours and a few flags. Every
 * value except four flags is a string. Numbers such as EstValueMin, EstValueMax and ActualValue
 * therefore travel as text, and any numeric comparison between them needs parsing on the reader's
 * side.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class DigitalVerificationDetailResponse
    {
        [DataMember]
        public string ActualValue { get; set; }
        [DataMember]
        public string AdditionalDetail { get; set; }
        [DataMember]
        public string AdditionalDetailLabel { get; set; }
        [DataMember]
        public string AttributeParams { get; set; }
        [DataMember]
        public string AttributeStatusColor { get; set; }
        [DataMember]
        public string AttributeStatusName { get; set; }
        [DataMember]
        public string DvaId { get; set; }
        [DataMember]
        public string EstLabel { get; set; }
        [DataMember]
        public string EstValueMax { get; set; }
        [DataMember]
        public string EstValueMin { get; set; }
        [DataMember]
        public string Header { get; set; }
        [DataMember]
        public string Info { get; set; }
        /// <summary>
        /// Non-nullable bool, so an unset flag cannot be told apart from false. The same holds for
        /// IsDeck, IsEngine and IsSynopsisRequired below.
        /// </summary>
        [DataMember]
        public bool IsAttributeStatusCalculated { get; set; }
        [DataMember]
        public bool IsDeck { get; set; }
        [DataMember]
        public bool IsEngine { get; set; }
        [DataMember]
        public bool IsSynopsisRequired { get; set; }
        [DataMember]
        public string MERunningHours { get; set; }
        [DataMember]
        public string PlkIdAttribute { get; set; }
        [DataMember]
        public string PlkIdAttributeStatus { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public string RunningHoursNote { get; set; }
        [DataMember]
        public string Unit { get; set; }
    }
}
