/*
 * One lookup entry: an MoaId with its name, description and lookup code, plus an MoaParentId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.ManagementOfChange
{
    [DataContract]
    public class MOCAttributeLookup
    {
        [DataMember]
        public string MoaId { get; set; }
        [DataMember]
        public string MoaDescription { get; set; }
        [DataMember]
        public string MoaLookupCode { get; set; }
        [DataMember]
        public string MoaName { get; set; }
        /// <summary>
        /// Only a string reference; nothing here checks that it matches the MoaId of another entry.
        /// </summary>
        [DataMember]
        public string MoaParentId { get; set; }
    }
}
