/*
 * A serializable request carrying a single string id, IndId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts
{
    [DataContract]
    public class MappedPrepaymentGLVoucherRequest
    {
        [DataMember]
        public string IndId { get; set; }
    }
}
