/*
 * Wraps a single warning priority value from the shared Accounts enumerations namespace so it can
 * be returned as a data contract.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntityComparatorWarning
    {
        [DataMember]
        public EntityComparatorWarningPriority ComparatorWarningPriority { get; set; }
    }
}
