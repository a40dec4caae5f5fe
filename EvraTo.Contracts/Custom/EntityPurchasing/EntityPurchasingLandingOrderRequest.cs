/*
 * Carries the filter for a purchasing landing-page order list: an accounting company, an EosId,
 * independent order-state flags, and an optional priority, menu item type and office.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntityPurchasingLandingOrderRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string EosId { get; set; }
        /// <summary>
        /// Each Is...Orders flag is a separate bool that is not nullable and reads as false when
        /// omitted. Nothing in this type stops several of them from being true together.
        /// </summary>
        [DataMember]
        public bool IsConfirmedOrders { get; set; }
        [DataMember]
        public bool IsNonConfirmedOrders { get; set; }
        [DataMember]
        public bool IsOverdueOrders { get; set; }
        [DataMember]
        public bool IsOpenOrders { get; set; }
        [DataMember]
        public bool IsHoldOrders { get; set; }
        [DataMember]
        public bool IsCancelOrders { get; set; }
        [DataMember]
        public string PatIdOrderPriority { get; set; }
        [DataMember]
        public bool IsCloseOrders { get; set; }
        /// <summary>
        /// Nullable, unlike SummaryListType on the landing page item, so a request may leave it
        /// out.
        /// </summary>
        [DataMember]
        public UserMenuItemType? UserMenuItemType { get; set; }
        [DataMember]
        public string OfficeIdentifier { get; set; }
    }
}
