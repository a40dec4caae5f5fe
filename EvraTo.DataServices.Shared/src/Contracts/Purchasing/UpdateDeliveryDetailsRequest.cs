using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    /// <summary>
    /// Updates the confirmation and expected delivery data of one order. Both dates are nullable
    /// and keep their DateTime Kind through the serializer. A local time may therefore be converted
    /// when read in another time zone.
    /// </summary>
    [DataContract]
    public class UpdateDeliveryDetailsRequest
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
        /// Gets or sets the confirmation date.
        /// </summary>
        /// <value>
        /// The confirmation date.
        /// </value>
        [DataMember]
        public DateTime? ConfirmationDate { get; set; }

        /// <summary>
        /// Gets or sets the expected delivery date.
        /// </summary>
        /// <value>
        /// The expected delivery date.
        /// </value>
        [DataMember]
        public DateTime? ExpectedDeliveryDate { get; set; }

        /// <summary>
        /// Gets or sets the expected delivery port identifier.
        /// </summary>
        /// <value>
        /// The expected delivery port identifier.
        /// </value>
        [DataMember]
        public string ExpectedDeliveryPortId { get; set; }

        /// <summary>
        /// Gets or sets the po sup confirmation reference.
        /// </summary>
        /// <value>
        /// The po sup confirmation reference.
        /// </value>
        [DataMember]
        public string PoSupConfirmationRef { get; set; }

        #endregion
    }
}
