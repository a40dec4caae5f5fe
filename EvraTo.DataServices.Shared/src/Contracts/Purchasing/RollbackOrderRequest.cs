using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    /// <summary>
    /// Identifies the order to roll back by company and order number. IsEmailCommunication is a
    /// plain bool, so a caller that omits it sends false.
    /// </summary>
    [DataContract]
    public class RollbackOrderRequest
    {
        #region properties

        /// <summary>
        /// Gets or sets the accounting company id.
        /// </summary>
        /// <value>
        /// The accounting company id.
        /// </value>
        [DataMember]
        public string AccountingCompanyId { get; set; }

        /// <summary>
        /// Gets or sets the order number.
        /// </summary>
        /// <value>
        /// The order number.
        /// </value>
        [DataMember]
        public string OrderNumber { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is email communication.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is email communication; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool IsEmailCommunication { get; set; }

        #endregion
    }
}
