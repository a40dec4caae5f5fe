/*
 * Invoice document record with document, IncId, company and order ids, a creation time and a file
 * size.
 */
using System.Runtime.Serialization;
using System;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class InvoiceDocumentDetail
    {
        [DataMember]
        public string IndId { get; set; }
        [DataMember]
        public string IncId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string OrdOrderno { get; set; }
        [DataMember]
        public DateTime CreatedOn { get; set; }
        /// <summary>
        /// An int caps the size at 2,147,483,647, so a larger value cannot be represented.
        /// </summary>
        [DataMember]
        public int FileSize { get; set; }
    }
}
