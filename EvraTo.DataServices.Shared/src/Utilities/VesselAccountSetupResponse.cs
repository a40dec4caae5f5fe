/*
 * Describes one vessel account for a transaction month as a data contract. It carries the account
 * type and status both as string ids and as OBAccountType and OBAccountStatus enums, with their
 * descriptions, a currency id and a nullable opening balance.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.DataServices.Shared.Utilities
{
    [DataContract]
    public class VesselAccountSetupResponse
    {
        [DataMember]
        public string OahId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        /// <summary>
        /// Not nullable, so an omitted month arrives as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime TransactionMonth { get; set; }
        [DataMember]
        public string AccountTypeId { get; set; }
        /// <summary>
        /// Non-nullable enum, so an omitted value deserializes as the enum's zero value, while
        /// AccountStatus below is nullable and stays null.
        /// </summary>
        [DataMember]
        public OBAccountType AccountType { get; set; }
        [DataMember]
        public string CurId { get; set; }
        [DataMember]
        public string AccountStatusId { get; set; }
        [DataMember]
        public OBAccountStatus? AccountStatus { get; set; }
        [DataMember]
        public decimal? OpeningBalance { get; set; }
        [DataMember]
        public string AccountStatusDescription { get; set; }
        [DataMember]
        public string AccountTypeDescription { get; set; }
    }
}
