/*
 * Download request keyed by the strings EttId, CoyId, InhVoucher and IndId, each null when
 * omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentAPI
{
    [DataContract]
    public class DownloadInvoiceDocumentRequest
    {
        [DataMember]
        public string EttId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string InhVoucher { get; set; }
        [DataMember]
        public string IndId { get; set; }
    }
}
