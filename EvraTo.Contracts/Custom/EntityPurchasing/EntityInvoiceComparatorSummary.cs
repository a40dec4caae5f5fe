/*
 * Carries a UserMenuItemType and an int limit as a two-member data contract, each serialized under
 * its property name.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntityInvoiceComparatorSummary
    {
        [DataMember]
        public UserMenuItemType ComparatorSummaryListType { get; set; }
        [DataMember]
        public int ComparatorAgedLimit { get; set; }
    }
}
