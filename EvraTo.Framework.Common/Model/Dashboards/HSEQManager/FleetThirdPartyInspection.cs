/*
 * Seven figure groups share one shape, under the prefixes Pscall, Psccont, Pscbulk, Pscoil, Omall,
 * Omoil and Omchemical. Adding a group means adding all four of its Value, TargetValue, TargetMin
 * and TargetMax members.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.HSEQManager
{
    /// <summary>
    /// A fleet's third-party inspection figures (port state control and oil major), each with its
    /// target and target range.
    /// </summary>
    [DataContract]
    public class FleetThirdPartyInspection
    {
        /// <summary>
        /// FleetName is the only reference member, so a fleet can be sent with every figure null.
        /// </summary>
        [DataMember]
        public string FleetName { get; set; }

        /// <summary>
        /// Every figure is a decimal?, and C# lifted comparisons return false when either side is
        /// null. With PscallValue 4 and PscallTargetMin null, both PscallValue &gt;=
        /// PscallTargetMin and PscallValue &lt; PscallTargetMin are false.
        /// </summary>
        [DataMember]
        public decimal? PscallValue { get; set; }

        [DataMember]
        public decimal? PscallTargetValue { get; set; }

        [DataMember]
        public decimal? PscallTargetMin { get; set; }

        [DataMember]
        public decimal? PscallTargetMax { get; set; }

        [DataMember]
        public decimal? PsccontValue { get; set; }

        [DataMember]
        public decimal? PsccontTargetValue { get; set; }

        [DataMember]
        public decimal? PsccontTargetMin { get; set; }

        [DataMember]
        public decimal? PsccontTargetMax { get; set; }

        [DataMember]
        public decimal? PscbulkValue { get; set; }

        [DataMember]
        public decimal? PscbulkTargetValue { get; set; }

        [DataMember]
        public decimal? PscbulkTargetMin { get; set; }

        [DataMember]
        public decimal? PscbulkTargetMax { get; set; }

        [DataMember]
        public decimal? PscoilValue { get; set; }

        [DataMember]
        public decimal? PscoilTargetValue { get; set; }

        [DataMember]
        public decimal? PscoilTargetMin { get; set; }

        [DataMember]
        public decimal? PscoilTargetMax { get; set; }

        /// <summary>
        /// No member sets an Order, so under DataContractSerializer the members are written
        /// alphabetically, and the order of the Psc and Om groups in this file does not set the
        /// serialized order.
        /// </summary>
        [DataMember]
        public decimal? OmallValue { get; set; }

        [DataMember]
        public decimal? OmallTargetValue { get; set; }

        [DataMember]
        public decimal? OmallTargetMin { get; set; }

        [DataMember]
        public decimal? OmallTargetMax { get; set; }

        [DataMember]
        public decimal? OmoilValue { get; set; }

        [DataMember]
        public decimal? OmoilTargetValue { get; set; }

        [DataMember]
        public decimal? OmoilTargetMin { get; set; }

        [DataMember]
        public decimal? OmoilTargetMax { get; set; }

        [DataMember]
        public decimal? OmchemicalValue { get; set; }

        [DataMember]
        public decimal? OmchemicalTargetValue { get; set; }

        [DataMember]
        public decimal? OmchemicalTargetMin { get; set; }

        [DataMember]
        public decimal? OmchemicalTargetMax { get; set; }
    }
}
