using System.Linq;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    /// <summary>
    /// Class is used to find order accrual detail
    /// </summary>
    [DataContract]
    public class OrderAccrualDetail
    {
        /// <summary>
        /// Gets or sets the accounting company Identifier
        /// </summary>
        [DataMember]
        public string AccountingCompanyId { get; set; }

        /// <summary>
        /// Gets or sets the order number
        /// </summary>
        [DataMember]
        public string OrderNumber { get; set; }

        /// <summary>
        /// Gets or sets the outstanding freight delivery amount
        /// </summary>
        [DataMember]
        public decimal FreightBalance { get; set; }

        /// <summary>
        /// Gets or sets the outstanding goods or services amount
        /// </summary>
        [DataMember]
        public decimal GoodsServiceBalance { get; set; }

        /// <summary>
        /// Gets or sets whether the accrual calculation proposes a value that is different from the system calculation
        /// </summary>
        [DataMember]
        public bool IsProposedAccrual { get; set; }

        /// <summary>
        /// Gets or sets the outstanding goods service amount
        /// </summary>
        [DataMember]
        public decimal OutstandingGoodsServiceAmount { get; set; }

        /// <summary>
        /// Gets or sets the outstanding freight delivery amount
        /// </summary>
        [DataMember]
        public decimal OutstandingFreightDeliveryAmount { get; set; }

        /// <summary>
        /// Gets or sets the recipient email address
        /// </summary>
        [DataMember]
        public string RecipientEmailAddress { get; set; }

        /// <summary>
        /// Gets or sets the recipient user Identifier
        /// </summary>
        [DataMember]
        public string RecipientUserId { get; set; }

        /// <summary>
        /// Gets or sets the recipient user
        /// </summary>
        [DataMember]
        public string RecipientUser { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether top level authorisation required
        /// </summary>
        [DataMember]
        public bool IsTopLevelAuthorisationRequired { get; set; }

        /// <summary>
        /// Gets or sets the outstanding packaging accrual amount.
        /// </summary>
        [DataMember]
        public decimal PackagingBalance { get; set; }

        /// <summary>
        /// Gets or sets the total of invoice packaging amount added to non void outstanding invoice lines packaging amounts.
        /// </summary>
        [DataMember]
        public decimal OutstandingPackagingAmount { get; set; }
    }
}
