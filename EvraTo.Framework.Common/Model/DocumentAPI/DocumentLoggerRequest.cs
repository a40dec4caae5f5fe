/*
 * Request carrying a list of file names, an invoice id and an IsDeleted flag that defaults to
 * false.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentAPI
{
    [DataContract]
    public class DocumentLoggerRequest
    {
        [DataMember]
        public List<string> FileName { get; set; }
        [DataMember]
        public string InvoiceId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
