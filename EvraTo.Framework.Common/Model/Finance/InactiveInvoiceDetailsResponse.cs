/*
 * Inactive invoice row: id, amount, currency, date and source company.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class InactiveInvoiceDetailsResponse
    {
        [DataMember]
        public string INV_ID { get; set; }
        /// <summary>
        /// Unlike the decimal amounts elsewhere here, this is a double, so a value such as 0.1 is
        /// held as the nearest binary fraction.
        /// </summary>
        [DataMember]
        public double? Amount { get; set; }
        [DataMember]
        public string CUR_ID { get; set; }
        [DataMember]
        public DateTime? INH_InvoiceDate { get; set; }
        [DataMember]
        public string SRC_COY_ID { get; set; }
    }
}
