/*
 * Data contract naming a set of expense headers by integer id, along with one PayRunId string.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Common
{
    [DataContract]
    public class PaidExpenseHeaderRequest
    {
        [DataMember]
        public List<int> HeaderIds { get; set; }
        [DataMember]
        public string PayRunId { get; set; }
    }
}
