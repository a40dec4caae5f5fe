using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    /// <summary>
    /// Class OrderLineUsageDetails.
    /// </summary>
    [DataContract]
    public class OrderLineUsageDetails
    {
        /// <summary>
        /// Gets or sets the usage date.
        /// </summary>
        /// <value>The usage date.</value>
        [DataMember]
        public DateTime UsageDate { get; set; }

        /// <summary>
        /// Gets or sets the usage in out.
        /// </summary>
        /// <value>The usage in out.</value>
        [DataMember]
        public string UsageInOut { get; set; }

        /// <summary>
        /// Gets or sets the usage in out quantity.
        /// </summary>
        /// <value>The usage in out quantity.</value>
        [DataMember]
        public int UsageInOutQuantity { get; set; }

        /// <summary>
        /// Gets or sets the usage description.
        /// </summary>
        /// <value>The usage description.</value>
        [DataMember]
        public string UsageDescription { get; set; }

        /// <summary>
        /// Gets or sets the quantity remaining on board after usage.
        /// </summary>
        /// <value>The quantity remaining on board after usage.</value>
        [DataMember]
        public int QuantityRemainingOnBoardAfterUsage { get; set; }

        /// <summary>
        /// Gets or sets the updated on.
        /// </summary>
        /// <value>The updated on.</value>
        [DataMember]
        public DateTime UpdatedOn { get; set; }

        /// <summary>
        /// Gets or sets the adjustment reason.
        /// </summary>
        /// <value>The adjustment reason.</value>
        [DataMember]
        public string AdjustmentReason { get; set; }
    }
}
