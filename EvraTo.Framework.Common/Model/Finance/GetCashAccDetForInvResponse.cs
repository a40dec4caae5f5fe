using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    /// <summary>
    /// The vessel cash account details an invoice is drafted from: its header and its account lines.
    /// </summary>
    [DataContract]
    public class GetCashAccDetForInvResponse
    {
        [DataMember]
        public GetCashAccDetForInvHeaderDetail HeaderDetails { get; set; }
        [DataMember]
        public List<GetCashAccDetForInvLineDetail> LineDetails { get; set; }
    }
}
