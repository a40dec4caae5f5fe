/*
 * Data contract for one alert row: title, description, priority and status each as text plus id,
 * start, end, review and creation dates, a review comment, mapped country and port counts, and
 * three nested lists from the AlertMaintainer model namespace.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Enumerations
{
    [DataContract]
    public class AlertMaintainerResponse
    {
        [DataMember]
        public string AldId { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        /// <summary>
        /// All four dates are nullable and independent; no order among them is enforced here.
        /// </summary>
        [DataMember]
        public DateTime? CreatedOn { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        /// <summary>
        /// A bool?, so this flag can be true, false or unset.
        /// </summary>
        [DataMember]
        public bool? IsVesAckRequired { get; set; }
        /// <summary>
        /// MappedCountries and MappedPorts are plain counts, 0 when omitted, held apart from
        /// MappedCountryPortList below.
        /// </summary>
        [DataMember]
        public int MappedCountries { get; set; }
        [DataMember]
        public int MappedPorts { get; set; }
        [DataMember]
        public string Priority { get; set; }
        [DataMember]
        public string PriorityId { get; set; }
        [DataMember]
        public string ReviewComment { get; set; }
        [DataMember]
        public DateTime? ReviewDate { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string Title { get; set; }
        /// <summary>
        /// The global:: qualifier makes the AlertMaintainer types resolve from the root namespace,
        /// whatever names are in scope here.
        /// </summary>
        [DataMember]
        public System.Collections.Generic.List<global::EvraTo.Framework.Common.Model.AlertMaintainer.CountryPortResponse> MappedCountryPortList { get; set; }
        [DataMember]
        public System.Collections.Generic.List<global::EvraTo.Framework.Common.Model.AlertMaintainer.QuestionDetailsResponse> MappedQuestionList { get; set; }
        [DataMember]
        public System.Collections.Generic.List<global::EvraTo.Framework.Common.Model.AlertMaintainer.AlertAcknowledgementRankResponse> MappedRank { get; set; }
    }
}
