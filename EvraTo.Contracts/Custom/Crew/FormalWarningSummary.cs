/*
 * Summarises one formal warning with its description, issue date, attachment count and vessel.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class FormalWarningSummary
    {
        [DataMember]
        public string FormalWarningId { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public DateTime? FormalWarningIssuedDate { get; set; }
        /// <summary>
        /// Nullable, so an unknown attachment count is null rather than 0.
        /// </summary>
        [DataMember]
        public int? NumberOfAttachments { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
