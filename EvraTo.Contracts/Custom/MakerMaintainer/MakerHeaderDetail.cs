/*
 * Holds a maker's header: id, name, country, town, active flag, and who last updated it and when.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.MakerMaintainer
{
    [DataContract]
    public class MakerHeaderDetail
    {
        [DataMember]
        public string MakerId { get; set; }
        [DataMember]
        public string MakerName { get; set; }
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public string CountryName { get; set; }
        [DataMember]
        public string Town { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        /// <summary>
        /// UpdatedOn is nullable, while IsActive is a plain bool that defaults to false when
        /// missing.
        /// </summary>
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
    }
}
