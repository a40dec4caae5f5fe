/*
 * A serializable error entry for one invoice. These entries form
 * ProcessBotNonPoInvoiceResponse.InvoiceErrorList.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts
{
    [DataContract]
    public class ProcessBotNonPoInvoiceList
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        /// <summary>
        /// This holds one string per error and starts null.
        /// </summary>
        [DataMember]
        public List<string> ErrorList { get; set; }
        [DataMember]
        public string InvoiceNumber { get; set; }
        [DataMember]
        public string SupplierId { get; set; }
    }
}
