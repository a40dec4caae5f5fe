/*
 * Describes one component in search results, with identity, code, class code, position, type,
 * maker, serial, alternative and provider strings, plus nullable IsCritical and IsActive flags.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class SearchComponentRes
    {
        [DataMember]
        public bool? IsCritical { get; set; }
        [DataMember]
        public bool? IsActive { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string ComponentCode { get; set; }
        [DataMember]
        public string Position { get; set; }
        [DataMember]
        public string ComponentClassCode { get; set; }
        [DataMember]
        public string ComponentType { get; set; }
        [DataMember]
        public string Maker { get; set; }
        /// <summary>
        /// TotalRecords is a non-nullable int carried on each result row, so an unset count
        /// serializes as 0 rather than null.
        /// </summary>
        [DataMember]
        public int TotalRecords { get; set; }
        [DataMember]
        public string SerialNumber { get; set; }
        [DataMember]
        public string AlternativeNumber { get; set; }
        [DataMember]
        public string AlternateName { get; set; }
        /// <summary>
        /// MakerId sits beside the Maker string, and nothing in this class keeps the two
        /// consistent. LinkedHDMComponentId is likewise independent of ComponentId.
        /// </summary>
        [DataMember]
        public string MakerId { get; set; }
        [DataMember]
        public string LinkedHDMComponentId { get; set; }
        [DataMember]
        public string SpareProvider { get; set; }
        [DataMember]
        public string ServiceProvider { get; set; }
    }
}
