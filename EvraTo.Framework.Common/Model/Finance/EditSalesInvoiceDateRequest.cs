/*
 * Pairs a list of sales invoice ids with the single NewInvoiceDate requested for them. The date is
 * non-nullable and defaults to DateTime.MinValue if never set.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class EditSalesInvoiceDateRequest
    {
        [DataMember]
        public List<string> ListOfInvoiceIds { get; set; }
        [DataMember]
        public DateTime NewInvoiceDate { get; set; }
    }
}
