/*
 * Returns a voucher undo result: a success flag, validation error text, a web worker request id,
 * and VoucherNumber as a nullable int, where the request sends it as a string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class UndoVoucherResponse
    {
        [DataMember]
        public int? VoucherNumber { get; set; }
        [DataMember]
        public bool IsSuccess { get; set; }
        [DataMember]
        public string ValidationError { get; set; }
        [DataMember]
        public string WebWorkerRequestID { get; set; }
    }
}
