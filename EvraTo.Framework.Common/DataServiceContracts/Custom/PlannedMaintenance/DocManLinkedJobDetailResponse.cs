/*
 * Response row for a DocMan-linked job: its identifiers, interval settings, job type,
 * required-preparation flags, system area and owning vessel, plus a count of mapped components.
 * Interval values travel as strings, not numbers, so any parsing is left to whoever reads them.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class DocManLinkedJobDetailResponse
    {
        /// <summary>
        /// The bool flags are value types, so a flag missing from the payload reads as false rather
        /// than null.
        /// </summary>
        [DataMember]
        public bool CertificationAndTrainingRequired { get; set; }
        [DataMember]
        public string DatId { get; set; }
        [DataMember]
        public string IndicationTypeId { get; set; }
        [DataMember]
        public bool IsCalendar { get; set; }
        [DataMember]
        public string JobIntervalType { get; set; }
        [DataMember]
        public string JobIntervalTypeId { get; set; }
        [DataMember]
        public string JobType { get; set; }
        [DataMember]
        public bool JsaRequired { get; set; }
        /// <summary>
        /// Plain int: when absent on the wire it reads as 0, which cannot be told apart from zero
        /// mapped components.
        /// </summary>
        [DataMember]
        public int MappedComponentCount { get; set; }
        [DataMember]
        public string PjbId { get; set; }
        [DataMember]
        public string PjbName { get; set; }
        [DataMember]
        public string PjiId { get; set; }
        [DataMember]
        public string PjiShortName { get; set; }
        [DataMember]
        public string PjvIntervalToValue { get; set; }
        [DataMember]
        public string PjvIntervalValue { get; set; }
        [DataMember]
        public string SystemArea { get; set; }
        [DataMember]
        public bool ToolsAndJigsRequired { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VesName { get; set; }
    }
}
