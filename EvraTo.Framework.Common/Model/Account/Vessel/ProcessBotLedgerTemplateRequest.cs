using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Account.Vessel
{
    [DataContract]
    public class ProcessBotLedgerTemplateRequest
    {
        [DataMember]
        public string FileName { get; set; }
        [DataMember]
        public List<object> TransactionList { get; set; }
    }
}
