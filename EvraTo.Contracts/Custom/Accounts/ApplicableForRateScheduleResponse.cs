/*
 * Describes one company pairing returned for rate-schedule applicability. It holds customer,
 * supplier and client company identifiers and names, IsrId, InvConfigId and an integer Attribute.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class ApplicableForRateScheduleResponse
    {
        [DataMember]
        public string CustomerCompanyId { get; set; }
        [DataMember]
        public string CompanyCmpId { get; set; }
        [DataMember]
        public string CustomerCompanyName { get; set; }
        [DataMember]
        public string CustomerCoyId { get; set; }
        [DataMember]
        public string SourceCoyId { get; set; }
        [DataMember]
        public string SupplierCompanyName { get; set; }
        [DataMember]
        public string IsrId { get; set; }
        [DataMember]
        public string InvConfigId { get; set; }
        [DataMember]
        public string ClientCoyId { get; set; }
        [DataMember]
        public string ClientCompanyName { get; set; }
        /// <summary>
        /// Non-nullable int, so it reads 0 when the sender sets nothing; its meaning is not defined
        /// in this type.
        /// </summary>
        [DataMember]
        public int Attribute { get; set; }
    }
}
