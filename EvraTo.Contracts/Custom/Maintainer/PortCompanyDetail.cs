/*
 * Links a port to a company by id, with a soft-delete flag and the nested company detail.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Maintainer
{
    [DataContract]
    public class PortCompanyDetail
    {
        [DataMember]
        public string CpoId { get; set; }
        [DataMember]
        public string PrtId { get; set; }
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        /// <summary>
        /// Serialized as a nested object; it may be null when only the ids are filled.
        /// </summary>
        [DataMember]
        public CompanyDetail CompanyDetail { get; set; }
    }
}
