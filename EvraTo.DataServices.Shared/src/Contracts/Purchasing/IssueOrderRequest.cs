/*
 * Request contract that issues a purchase order, named by accounting company id and order number,
 * with a delivery target, an optional date, a port, a transport mode and notes. Flags set direct
 * dispatch, price inclusion and email communication.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class IssueOrderRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }

        [DataMember]
        public string OrderNumber { get; set; }

        [DataMember]
        public CompanyTypeEnum DeliverToCompanyType { get; set; }

        [DataMember]
        public string DeliveryAddressId { get; set; }

        /// <summary>
        /// Nullable, so a request can omit the delivery date, and null stays distinct from any real
        /// date.
        /// </summary>
        [DataMember]
        public DateTime? DeliveryDate { get; set; }

        [DataMember]
        public string Notes { get; set; }

        [DataMember]
        public string PortIdentifier { get; set; }

        [DataMember]
        public string CompanyId { get; set; }

        [DataMember]
        public string TransportMode { get; set; }

        [DataMember]
        public bool IsDispatchDirect { get; set; }

        [DataMember]
        public bool IsIncludePrice { get; set; }

        [DataMember]
        public bool IsEmailCommunication { get; set; }
    }
}
