/*
 * Serialisable shape of an accounting company memo: sender, recipient, title, message, update
 * stamps, company and role keys, and nested MemoNoteTypeEntity and RoleEntity objects.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;

namespace EvraTo.DataServices.Shared.Contracts.UserRole
{
    [DataContract]
    public class AccountingCompanyMemoEntity
    {
        /// <summary>
        /// AcmDate and AcmUpdatedOn are non-nullable, so they read as DateTime.MinValue when
        /// omitted.
        /// </summary>
        [DataMember]
        public DateTime AcmDate { get; set; }
        [DataMember]
        public string AcmFrom { get; set; }
        [DataMember]
        public string AcmId { get; set; }
        [DataMember]
        public string AcmMessage { get; set; }
        /// <summary>
        /// Nullable int, not a bool, so null stays distinct from any number sent.
        /// </summary>
        [DataMember]
        public int? AcmReplied { get; set; }
        [DataMember]
        public string AcmTitle { get; set; }
        [DataMember]
        public string AcmTo { get; set; }
        [DataMember]
        public string AcmUpdatedBy { get; set; }
        [DataMember]
        public DateTime AcmUpdatedOn { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string MntId { get; set; }
        [DataMember]
        public string RoleIdentifier { get; set; }
        [DataMember]
        public Guid Rowguid { get; set; }
        /// <summary>
        /// The nested entities stay null when the payload leaves them out. RoleIdentifier is a
        /// separate string, and nothing keeps it in step with Role.
        /// </summary>
        [DataMember]
        public MemoNoteTypeEntity MemoNoteType { get; set; }
        [DataMember]
        public RoleEntity Role { get; set; }
        [DataMember]
        public bool ByPassAutoAuditing { get; set; }
    }
}
