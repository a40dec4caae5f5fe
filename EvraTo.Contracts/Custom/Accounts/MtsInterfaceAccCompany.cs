/*
 * Links an accounting company to a user, with an enabled value.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class MtsInterfaceAccCompany
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string AccCompanyName { get; set; }
        [DataMember]
        public string UserId { get; set; }
        [DataMember]
        public string UserName { get; set; }
        /// <summary>
        /// Enabled is a nullable int, not a bool, so null stays distinct from any number.
        /// </summary>
        [DataMember]
        public int? Enabled { get; set; }
    }
}
