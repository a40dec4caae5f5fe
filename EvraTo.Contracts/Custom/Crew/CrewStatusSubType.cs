/*
 * Holds one crew sub-status entry with its id, short code, description and default flag.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewStatusSubType
    {
        [DataMember]
        public string SubStatusId { get; set; }
        [DataMember]
        public string SubStatusShortCode { get; set; }
        [DataMember]
        public string SubStatusDescription { get; set; }
        [DataMember]
        public bool IsDefault { get; set; }
        /// <summary>
        /// Not nullable, so an unset value is DateTime.MinValue rather than null.
        /// </summary>
        [DataMember]
        public DateTime UpdatedOn { get; set; }
    }
}
