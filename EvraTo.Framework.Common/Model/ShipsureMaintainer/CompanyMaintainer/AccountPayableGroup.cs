/*
 * Describes one account payable group with its id, name, creation details, a nullable decimal
 * Priority, and an IsSubGroup flag alongside a parent group id.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer
{
    [DataContract]
    public class AccountPayableGroup
    {
        /// <summary>
        /// Nullable decimal here, while AccountPayableGroupDetails holds Priority as int.
        /// </summary>
        [DataMember]
        public decimal? Priority { get; set; }
        [DataMember]
        public DateTime? CreatedOn { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public string ApplicableToId { get; set; }
        [DataMember]
        public bool IsSubGroup { get; set; }
        [DataMember]
        public string AccountPayableGroupId { get; set; }
        [DataMember]
        public string AccountPayableGroupParentId { get; set; }
    }
}
