using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    /// <summary>
    /// Pairs invoice and order data with their warnings. ComparatorWarningPriority is not nullable,
    /// so an omitted value reads as the enum's zero member. The warning list may be null.
    /// </summary>
    [DataContract]
    public class OrderInvoiceComparatorDetail
    {
        /// <summary>
        /// Gets or Sets Comparator Invoice Detail
        /// </summary>
        [DataMember] public ComparatorInvoiceDetail ComparatorInvoiceDetail { get; set; }
        /// <summary>
        /// Gets or Sets Comparator Order Detail
        /// </summary>
        [DataMember] public ComparatorOrderDetail ComparatorOrderDetail { get; set; }
        /// <summary>
        /// Gets or Sets List Of Comparator Warning Details
        /// </summary>
        [DataMember] public List<ComparatorWarning> ComparatorWarningDetails { get; set; }
        /// <summary>
        /// Gets or Sets Comparator Warning Priority
        /// </summary>
        [DataMember] public WarningPriority ComparatorWarningPriority { get; set; }
    }
}
