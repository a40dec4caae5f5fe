/*
 * Data contract for a single contact entry: its value and note, two flags, validation and update
 * stamps, and nested Country and CrewCommunicationType objects.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class CrewContactDetailResponse
    {
        [DataMember]
        public string CcnNote { get; set; }
        [DataMember]
        public string CcnValue { get; set; }
        [DataMember]
        public string CntId { get; set; }
        /// <summary>
        /// CcnPrimary and CcnActive are plain bools and default to false when a payload omits them.
        /// </summary>
        [DataMember]
        public bool CcnPrimary { get; set; }
        [DataMember]
        public bool CcnActive { get; set; }
        [DataMember]
        public string CcnId { get; set; }
        [DataMember]
        public string CcnLastValidatedBy { get; set; }
        [DataMember]
        public DateTime? CcnLastValidatedOn { get; set; }
        [DataMember]
        public string CcnUpdatedBy { get; set; }
        /// <summary>
        /// Unlike CcnLastValidatedOn, this DateTime is not nullable, so an unset value is
        /// DateTime.MinValue rather than null.
        /// </summary>
        [DataMember]
        public DateTime CcnUpdatedOn { get; set; }
        [DataMember]
        public string CctId { get; set; }
        [DataMember]
        public CountryDetails Country { get; set; }
        /// <summary>
        /// CrewCommunicationTypeDetails declares no members, so this nested object carries only
        /// whether it is present.
        /// </summary>
        [DataMember]
        public CrewCommunicationTypeDetails CrewCommunicationType { get; set; }
        [DataMember]
        public string CrwId { get; set; }
        [DataMember]
        public string LastValidatedBy { get; set; }
        [DataMember]
        public string NokId { get; set; }
        [DataMember]
        public string SourceAppId { get; set; }
    }
}
