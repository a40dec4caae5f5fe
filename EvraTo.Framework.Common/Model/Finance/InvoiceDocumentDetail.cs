using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class InvoiceDocumentDetail
    {
        [DataMember]
        public string IndId { get; set; }
        [DataMember]
        public DateTime CreatedOn { get; set; }
        [DataMember]
        public int FileSize { get; set; }
        [DataMember]
        public string IncId { get; set; }
    }
}
