/*
 * A serializable data contract carrying one user's identity, contact and role fields, plus the
 * user's accounting company id.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts
{
    [DataContract]
    public class EntityUserDetailResponse
    {
        [DataMember]
        public string UserAccCompanyId { get; set; }
        /// <summary>
        /// ValidFrom and ValidTo are both nullable, so either end of the range may be absent.
        /// </summary>
        [DataMember]
        public DateTime? UserAccCompanyValidFrom { get; set; }
        [DataMember]
        public DateTime? UserAccCompanyValidTo { get; set; }
        [DataMember]
        public string UserEmail { get; set; }
        [DataMember]
        public string UserId { get; set; }
        [DataMember]
        public string UserLocation { get; set; }
        [DataMember]
        public string UserMobile { get; set; }
        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public string UserRole { get; set; }
    }
}
