/*
 * Sends a file name with its transaction rows, typed only as object. Any non-primitive row type
 * must be a known type to the serializer.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Fleet
{
    [DataContract]
    public class ProcessBotLedgerTemplateRequest
    {
        [DataMember]
        public string FileName { get; set; }
        [DataMember]
        public IEnumerable<object> TransactionList { get; set; }
    }
}
