/*
 * Describes the status of one onboard account for a vessel over a date range. It carries the
 * status and type both as enums from the shared enumerations and as id and description strings.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.CrewOnBoard
{
    [DataContract]
    public class AccountStatusDetail
    {
        /// <summary>
        /// AccountStatus and IsAccountOpen are nullable, while AccountType, FromDate and ToDate are
        /// not, so those three default to enum value zero or DateTime.MinValue when unset.
        /// </summary>
        [DataMember]
        public OBAccountStatus? AccountStatus { get; set; }
        [DataMember]
        public DateTime FromDate { get; set; }
        [DataMember]
        public string AccountCurrency { get; set; }
        [DataMember]
        public OBAccountType AccountType { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public DateTime ToDate { get; set; }
        [DataMember]
        public string AccountStatusId { get; set; }
        [DataMember]
        public string OahId { get; set; }
        [DataMember]
        public bool? IsAccountOpen { get; set; }
        [DataMember]
        public string AccountStatusDescription { get; set; }
        [DataMember]
        public string AccountTypeId { get; set; }
        [DataMember]
        public string AccountTypeDescription { get; set; }
    }
}
