/*
 * Describes one customer assignment with account, company and company type references, IsDefault
 * and IsDeleted flags, and created and updated audit fields whose dates are nullable. Nothing in
 * the type excludes rows with IsDeleted set.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer
{
    [DataContract]
    public class AssignedCustomersDetails
    {
        [DataMember]
        public string CompanyTypeId { get; set; }
        [DataMember]
        public string AccountDescription { get; set; }
        [DataMember]
        public string AccountId { get; set; }
        /// <summary>
        /// Cased differently from the other ids; the property name is the wire name, so it must
        /// stay as written.
        /// </summary>
        [DataMember]
        public string CHH_ID { get; set; }
        [DataMember]
        public string CacId { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string CompanyType { get; set; }
        [DataMember]
        public string CoyCompanyDescription { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public DateTime? CreatedOn { get; set; }
        [DataMember]
        public bool IsDefault { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
    }
}
