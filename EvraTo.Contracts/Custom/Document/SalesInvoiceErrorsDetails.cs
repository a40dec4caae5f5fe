/*
 * Error details for one identifier, with the errors given both as a single string and as a list;
 * the two are set independently.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Document
{
    [DataContract]
    public class SalesInvoiceErrorsDetails
    {
        [DataMember]
        public string ErrorMessagesCsv { get; set; }
        [DataMember]
        public List<string> ErrorsList { get; set; }
        [DataMember]
        public string Identifier { get; set; }
    }
}
