/*
 * Holds a port's header fields: latitude and longitude split into degrees and minutes with
 * separate indicator strings, two flags, the identifiers and the country.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Maintainer
{
    [DataContract]
    public class PortHeaderDetails
    {
        /// <summary>
        /// The coordinate parts are nullable decimals, and the indicator strings sit apart from
        /// them; nothing in this class combines them into one value.
        /// </summary>
        [DataMember]
        public decimal? LatDegree { get; set; }
        [DataMember]
        public decimal? LatMin { get; set; }
        [DataMember]
        public decimal? LongDegree { get; set; }
        [DataMember]
        public decimal? LongMin { get; set; }
        /// <summary>
        /// Active and IsKeyHubPort are nullable bools, so null is a third state distinct from
        /// false.
        /// </summary>
        [DataMember]
        public bool? Active { get; set; }
        [DataMember]
        public bool? IsKeyHubPort { get; set; }
        [DataMember]
        public string PortIdentifier { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string CountryCode { get; set; }
        [DataMember]
        public string CountryName { get; set; }
        [DataMember]
        public string UNLocode { get; set; }
        [DataMember]
        public string LatIndicator { get; set; }
        [DataMember]
        public string LongIndicator { get; set; }
    }
}
