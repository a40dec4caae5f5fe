/*
 * Returns one row of a bid request search with its number, status, client, vessel type and
 * subtype, owner, dates, display colours and currency. Every member is serialized, including the
 * string copies of the dates.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class SearchBidRequestOutput
    {
        [DataMember]
        public string BidRequestId { get; set; }
        [DataMember]
        public string BidRequestNumber { get; set; }
        /// <summary>
        /// Status is nullable, so a row may carry no BidRequestStatus. With DataContractSerializer,
        /// an enum value is written by its member name.
        /// </summary>
        [DataMember]
        public BidRequestStatus? Status { get; set; }
        [DataMember]
        public string ClientName { get; set; }
        [DataMember]
        public string ManagementType { get; set; }
        [DataMember]
        public string VesselType { get; set; }
        [DataMember]
        public string VesselSubType { get; set; }
        /// <summary>
        /// SalesForceLink is a string, not a Uri, so it is not validated as a link.
        /// </summary>
        [DataMember]
        public string SalesForceLinkDisplayText { get; set; }
        [DataMember]
        public string SalesForceLink { get; set; }
        [DataMember]
        public string OwnerName { get; set; }
        /// <summary>
        /// CreatedDate and DueDate each have a string twin, StrCreatedDate and StrDueDate. Both
        /// forms are serialized, and nothing here keeps them in step.
        /// </summary>
        [DataMember]
        public DateTime? CreatedDate { get; set; }
        [DataMember]
        public string StrCreatedDate { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public string StrDueDate { get; set; }
        [DataMember]
        public string VesselSubTypeId { get; set; }
        [DataMember]
        public int BidBudgetYear { get; set; }
        [DataMember]
        public string VesselTypeId { get; set; }
        /// <summary>
        /// StatusBackColor and StatusForeColor are plain strings whose format is not checked here.
        /// </summary>
        [DataMember]
        public string StatusBackColor { get; set; }
        [DataMember]
        public string StatusForeColor { get; set; }
        [DataMember]
        public string BudgetTypeSource { get; set; }
        [DataMember]
        public string Currency { get; set; }
    }
}
