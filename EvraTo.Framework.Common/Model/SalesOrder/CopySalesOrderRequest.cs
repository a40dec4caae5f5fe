/*
 * Request data contract for copying a sales order from SourceCoyId and SourceOrderNo into
 * DestinationCoyId. It carries the quote, customer, date and note values for the copy, along with
 * any lines to add.
 */
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.SalesOrder
{
    [DataContract]
    public class CopySalesOrderRequest
    {
        [DataMember]
        public string ReqDeliveryLocation { get; set; }
        [DataMember]
        public string SourceCoyId { get; set; }
        [DataMember]
        public string SourceOrderNo { get; set; }
        [DataMember]
        public string DestinationCoyId { get; set; }
        [DataMember]
        public string QuoteName { get; set; }
        [DataMember]
        public string CurId { get; set; }
        [DataMember]
        public string ProjectId { get; set; }
        [DataMember]
        public string CustCmpId { get; set; }
        [DataMember]
        public string CustReference { get; set; }
        [DataMember]
        public string CustCoyId { get; set; }
        [DataMember]
        public string CustOrderNumber { get; set; }
        [DataMember]
        public DateTime? ReqDeliveryDate { get; set; }
        [DataMember]
        public DateTime? ReqShipDate { get; set; }
        [DataMember]
        public DateTime? ExpiryDate { get; set; }
        [DataMember]
        public string Note { get; set; }
        /// <summary>
        /// RefetchAfterSave is a plain bool, so it deserializes as false when the sender leaves it
        /// out.
        /// </summary>
        [DataMember]
        public bool RefetchAfterSave { get; set; }
        /// <summary>
        /// Uses the same line type as AddSalesOrderLinesRequest, and the list stays null if none is
        /// sent.
        /// </summary>
        [DataMember]
        public List<AddSalesOrderLineDetail> AddSalesOrderLineDetails { get; set; }
    }
}
