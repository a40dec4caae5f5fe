/*
 * Data contract for one linked PMS library job. It gives the job's id, name and type, its system
 * area, interval type and interval values, PjiId and short name, and flags for calendar use and
 * JSA requirement.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PMSLibrary
{
    [DataContract]
    public class DocManLinkedPMSLibraryJobDetailResponse
    {
        [DataMember]
        public bool IsCalendar { get; set; }
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public string JobIntervalType { get; set; }
        [DataMember]
        public string JobIntervalTypeId { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string JobType { get; set; }
        [DataMember]
        public bool JsaRequired { get; set; }
        /// <summary>
        /// A nullable int, so a count of zero and a missing count stay distinct.
        /// </summary>
        [DataMember]
        public int? MappedComponentCount { get; set; }
        [DataMember]
        public string PjiId { get; set; }
        [DataMember]
        public string PjiShortName { get; set; }
        /// <summary>
        /// Both interval bounds are strings, not numbers, so any arithmetic on them must parse them
        /// first.
        /// </summary>
        [DataMember]
        public string PjvIntervalToValue { get; set; }
        [DataMember]
        public string PjvIntervalValue { get; set; }
        [DataMember]
        public string SystemArea { get; set; }
    }
}
