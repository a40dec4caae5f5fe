/*
 * Carries one service entry for an entity as a serializable data contract. Every member is a
 * nullable string or a nullable date, so a sender can leave any of them unset.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.ContractBase
{
    [DataContract]
    public class EntityServiceRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string EpiId { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string ServiceName { get; set; }
        [DataMember]
        public string ServiceMakerRefNo { get; set; }
        [DataMember]
        public string ServiceUnit { get; set; }
        [DataMember]
        public string ServiceDescription { get; set; }
        /// <summary>
        /// Nullable, so a missing date stays null instead of arriving as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? LastServiceDate { get; set; }
    }
}
