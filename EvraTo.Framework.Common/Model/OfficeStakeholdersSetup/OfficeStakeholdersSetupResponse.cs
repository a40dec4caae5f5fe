/*
 * Returns one company's stakeholder setup: its details, type and contact fields, plus the mapped
 * OfficeKeyStakeholderDetail rows.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.OfficeStakeholdersSetup
{
    [DataContract]
    public class OfficeStakeholdersSetupResponse
    {
        /// <summary>
        /// This is null when the sender omits it, so check it before enumerating.
        /// </summary>
        [DataMember]
        public List<OfficeKeyStakeholderDetail> MappedOfficeStakeholderList { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        /// <summary>
        /// This is a separate int that nothing here computes from the list, so it can differ from
        /// MappedOfficeStakeholderList.Count.
        /// </summary>
        [DataMember]
        public int AssignedCount { get; set; }
        [DataMember]
        public string CompanyType { get; set; }
        [DataMember]
        public string CompanyTypeDesc { get; set; }
        [DataMember]
        public string Address { get; set; }
        [DataMember]
        public string Town { get; set; }
        [DataMember]
        public string Country { get; set; }
        [DataMember]
        public string Email { get; set; }
        [DataMember]
        public string Telephone { get; set; }
    }
}
