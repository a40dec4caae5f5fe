/*
 * Serializable currency rate history entry: the rate and effective date, authorisation state with
 * who and when, creator and updater audit fields with role identifiers, a closing-entry flag, and
 * nested user and role details.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.Contracts.DtoClasses;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class CurrencyHistoryDetail
    {
        [DataMember]
        public string CurId { get; set; }
        /// <summary>
        /// Nullable single-precision float, so the rate may be absent.
        /// </summary>
        [DataMember]
        public float? CrhRate { get; set; }
        [DataMember]
        public DateTime CrhDateEffective { get; set; }
        [DataMember]
        public bool? CrhAuthorised { get; set; }
        [DataMember]
        public string CrhAuthorisedBy { get; set; }
        [DataMember]
        public string CrhAuthorisedByRoleIdentifier { get; set; }
        [DataMember]
        public DateTime? CrhAuthorisedOn { get; set; }
        /// <summary>
        /// UserDetail and Role_ are typed from the DtoClasses namespace and travel as nested
        /// objects inside this contract.
        /// </summary>
        [DataMember]
        public UserDetail UserDetailCreator { get; set; }
        [DataMember]
        public RoleDetail Role_ { get; set; }
        [DataMember]
        public string CrhCreatedBy { get; set; }
        [DataMember]
        public string CrhCreatedByRoleIdentifier { get; set; }
        [DataMember]
        public DateTime? CrhCreatedOn { get; set; }
        [DataMember]
        public string CrhId { get; set; }
        [DataMember]
        public bool? CrhIsClosingEntry { get; set; }
        [DataMember]
        public string CrhUpdatedBy { get; set; }
        [DataMember]
        public string CrhUpdatedByRoleIdentifier { get; set; }
        /// <summary>
        /// Non-nullable, unlike CrhCreatedOn, so an unset value is DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime CrhUpdatedOn { get; set; }
    }
}
