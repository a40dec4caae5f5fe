/*
 * Holds the voucher to save as a single string, plus a list of LedgerUploadDocRequest documents to
 * upload with it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class SaveLedgerVoucherBatchRequest
    {
        [DataMember]
        public List<LedgerUploadDocRequest> DocsToUpload { get; set; }
        [DataMember]
        public string VoucherToSave { get; set; }
    }
}
