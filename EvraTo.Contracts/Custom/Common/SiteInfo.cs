/*
 * Describes one site: id, name, two location strings, a location code, a type and an expiry date.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Common
{
    [DataContract]
    public class SiteInfo
    {
        [DataMember]
        public string SITID { get; set; }
        [DataMember]
        public string SITName { get; set; }
        [DataMember]
        public string SITRepLocation { get; set; }
        [DataMember]
        public string SITShipsure2RepLocation { get; set; }
        [DataMember]
        public string SITLocCode { get; set; }
        [DataMember]
        public string SITType { get; set; }
        /// <summary>
        /// Non-nullable, so a missing value deserializes as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime SITExpire { get; set; }
    }
}
