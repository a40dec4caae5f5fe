using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class PromiseDateRequest
    {
        [DataMember]
        public List<object> InvoiceCoyVoucherIds { get; set; }
    }
}
