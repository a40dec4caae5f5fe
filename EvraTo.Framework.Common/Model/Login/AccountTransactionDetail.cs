using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Login
{
    [DataContract]
    public class AccountTransactionDetail
    {
        [DataMember]
        public List<object> ListDetails { get; set; }
        [DataMember]
        public List<object> SummaryDetails { get; set; }
    }
}
