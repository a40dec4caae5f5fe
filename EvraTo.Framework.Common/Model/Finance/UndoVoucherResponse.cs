using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class UndoVoucherResponse
    {
        [DataMember]
        public int? VoucherNumber { get; set; }
    }
}
