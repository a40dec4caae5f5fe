/*
 * Carries the supplier and recharge company keys sent when asking for recharge recovery lines, and
 * is serialized through its data contract attributes.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class EntityRechargeRecoveryLinesRequest
    {
        [DataMember]
        public string SupplierCoy { get; set; }
        [DataMember]
        public string RechargeCompanyId { get; set; }
        [DataMember]
        public string RechargeCoyId { get; set; }
    }
}
