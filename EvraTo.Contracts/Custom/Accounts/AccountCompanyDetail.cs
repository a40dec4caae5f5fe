/*
 * Company record keyed by CmpId and linked to CmpCoyId and CntId, with nested payment entity and
 * country contracts; CompanyPaymentEntityDetail comes from the Admin namespace.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.Admin;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class AccountCompanyDetail
    {
        [DataMember]
        public string CmpName { get; set; }
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string CmpCoyId { get; set; }
        /// <summary>
        /// Null unless set.
        /// </summary>
        [DataMember]
        public List<CompanyPaymentEntityDetail> CompanyPayments { get; set; }
        [DataMember]
        public string CntId { get; set; }
        [DataMember]
        public string CmpSuptype { get; set; }
        /// <summary>
        /// Non-nullable DateTime, so it reads as DateTime.MinValue when unset.
        /// </summary>
        [DataMember]
        public DateTime CmpUpdatedOn { get; set; }
        [DataMember]
        public string CmpUpdatedBy { get; set; }
        /// <summary>
        /// CmpIso9000 is a byte while CmpDeleted and CmpBelvito are bools, so it can hold values
        /// other than 0 and 1.
        /// </summary>
        [DataMember]
        public byte CmpIso9000 { get; set; }
        [DataMember]
        public bool CmpDeleted { get; set; }
        [DataMember]
        public bool CmpBelvito { get; set; }
        [DataMember]
        public string CmpAlternateCode { get; set; }
        [DataMember]
        public AccountCountryDetail Country { get; set; }
        [DataMember]
        public string CmpRatingId { get; set; }
    }
}
