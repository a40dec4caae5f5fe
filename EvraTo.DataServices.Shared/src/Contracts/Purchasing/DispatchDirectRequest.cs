using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    /// <summary>
    /// Request to dispatch an order directly, with a port, an agent and an expected delivery
    /// address. DeliverToCompanyType is a non-nullable enum, so an unset request carries
    /// default(CompanyTypeEnum) rather than nothing. ExpectedDeliveryDate keeps its DateTime Kind
    /// through the serializer, so a local time can be converted when read in another time zone.
    /// DipatchDirectEmailRequest and IsEmailCommunicate are independent members. The flag defaults
    /// to false, the request object may be null, and nothing in this class ties one to the other.
    /// </summary>
    [DataContract]
    public class DispatchDirectRequest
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
        /// Gets or sets the account id.
        /// </summary>
        /// <value>
        /// The account id.
        /// </value>
        [DataMember]
        public string AccountId { get; set; }

        /// <summary>
        /// Gets or sets the port id.
        /// </summary>
        /// <value>
        /// The port id.
        /// </value>
        [DataMember]
        public string PortId { get; set; }

        /// <summary>
        /// Gets or sets the agent id.
        /// </summary>
        /// <value>
        /// The agent id.
        /// </value>
        [DataMember]
        public string AgentId { get; set; }

        /// <summary>
        /// Gets or sets the type of the deliver to company.
        /// </summary>
        /// <value>
        /// The type of the deliver to company.
        /// </value>
        [DataMember]
        public CompanyTypeEnum DeliverToCompanyType { get; set; }

        /// <summary>
        /// Gets or sets the expected delivery address id.
        /// </summary>
        /// <value>
        /// The expected delivery address id.
        /// </value>
        [DataMember]
        public string ExpectedDeliveryAddressId { get; set; }

        /// <summary>
        /// Gets or sets the expected delivery date.
        /// </summary>
        /// <value>
        /// The expected delivery date.
        /// </value>
        [DataMember]
        public DateTime? ExpectedDeliveryDate { get; set; }

        /// <summary>
        /// Gets or sets the notes.
        /// </summary>
        /// <value>
        /// The notes.
        /// </value>
        [DataMember]
        public string Notes { get; set; }

        /// <summary>
        /// Gets or sets the dipatch direct email request.
        /// </summary>
        /// <value>
        /// The dipatch direct email request.
        /// </value>
        [DataMember]
        public IssueOrderEmailRequest DipatchDirectEmailRequest { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is email communicate.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is email communicate; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool IsEmailCommunicate { get; set; }

        #endregion properties
    }
}
