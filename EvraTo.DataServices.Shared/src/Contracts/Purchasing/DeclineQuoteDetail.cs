using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    /// <summary>
    /// Declines a quote for one supplier order, with a reason id and free comments. ResponseDate is
    /// nullable and may be left out. RefetchAfterSave defaults to false when the caller does not
    /// set it.
    /// </summary>
    [DataContract]
    public class DeclineQuoteDetail
    {
        #region properties
        /// <summary>
        /// Gets or sets the supplier order identifier.
        /// </summary>
        /// <value>
        /// The supplier order identifier.
        /// </value>
        [DataMember]
        public string SupplierOrderId { get; set; }

        /// <summary>
        /// Gets or sets the reason identifier.
        /// </summary>
        /// <value>
        /// The reason identifier.
        /// </value>
        [DataMember]
        public string ReasonId { get; set; }

        /// <summary>
        /// Gets or sets the comments.
        /// </summary>
        /// <value>
        /// The comments.
        /// </value>
        [DataMember]
        public string Comments { get; set; }

        /// <summary>
        /// Gets or sets the response date.
        /// </summary>
        /// <value>
        /// The response date.
        /// </value>
        [DataMember]
        public DateTime? ResponseDate { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [refetch after save].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [refetch after save]; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool RefetchAfterSave { get; set; }

        #endregion properties
    }
}
