using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    /// <summary>
    /// Per-user counts of overdue and non-confirmed orders, each given as a total and an urgent
    /// figure. The counts are non-nullable int. A user with nothing outstanding and a count that
    /// was never filled in both read as 0.
    /// </summary>
    [DataContract]
    public class OverdueOrderSummary
    {
        #region Properties

        /// <summary>
        /// Gets or sets the user id.
        /// </summary>
        /// <value>
        /// The user id.
        /// </value>
        [DataMember]
        public string UserId { get; set; }

        /// <summary>
        /// Gets or sets the display name.
        /// </summary>
        /// <value>
        /// The display name.
        /// </value>
        [DataMember]
        public string UserDisplayName { get; set; }

        /// <summary>
        /// Gets or sets the orders overdue.
        /// </summary>
        /// <value>
        /// The orders overdue.
        /// </value>
        [DataMember]
        public int TotalOrdersOverdue { get; set; }

        /// <summary>
        /// Gets or sets the urgent orders overdue.
        /// </summary>
        /// <value>
        /// The urgent orders overdue.
        /// </value>
        [DataMember]
        public int UrgentOrdersOverdue { get; set; }

        /// <summary>
        /// Gets or sets the orders non confirmed.
        /// </summary>
        /// <value>
        /// The orders non confirmed.
        /// </value>
        [DataMember]
        public int TotalOrdersNonConfirmed { get; set; }

        /// <summary>
        /// Gets or sets the urgent orders non confirmed.
        /// </summary>
        /// <value>
        /// The urgent orders non confirmed.
        /// </value>
        [DataMember]
        public int UrgentOrdersNonConfirmed { get; set; }

        #endregion Properties
    }
}
