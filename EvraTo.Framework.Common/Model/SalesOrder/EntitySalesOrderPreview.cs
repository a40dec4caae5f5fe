/*
 * Data contract for one row of a sales order preview. It covers company, order, dates, account,
 * title, stage and status in several forms, customer, currency and close reason.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.SalesOrder
{
    [DataContract]
    public class EntitySalesOrderPreview
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        /// <summary>
        /// Both dates are nullable, so a preview row can lack a created date or an order date.
        /// </summary>
        [DataMember]
        public DateTime? CreatedDate { get; set; }
        [DataMember]
        public DateTime? OrderDate { get; set; }
        [DataMember]
        public string SloId { get; set; }
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public string OrderTitle { get; set; }
        [DataMember]
        public string AccountingCompanyName { get; set; }
        [DataMember]
        public string StageId { get; set; }
        [DataMember]
        public string StageDescription { get; set; }
        [DataMember]
        public string StageShortCode { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string StatusName { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public string CmpIdCustomer { get; set; }
        [DataMember]
        public string CurrencyId { get; set; }
        /// <summary>
        /// CloseReason and CloseReasonDesc are independent strings, and this type does not look one
        /// up from the other.
        /// </summary>
        [DataMember]
        public string CloseReason { get; set; }
        [DataMember]
        public string CloseReasonDesc { get; set; }
    }
}
