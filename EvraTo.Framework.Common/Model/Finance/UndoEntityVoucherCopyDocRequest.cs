/*
 * Identifies a voucher copy to undo by accounting company, document category, and original and new
 * voucher ids.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Document;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class UndoEntityVoucherCopyDocRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public DocumentCategory DocumentCategory { get; set; }
        /// <summary>
        /// NewVoucherId is a nullable int while OrgiVoucherId is a string, so the two ids have
        /// different types.
        /// </summary>
        [DataMember]
        public int? NewVoucherId { get; set; }
        [DataMember]
        public string OrgiVoucherId { get; set; }
    }
}
