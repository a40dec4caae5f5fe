/*
 * Pairs one reason id and remark with a whole list of expense detail ids, so a single request
 * covers many lines.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts
{
    [DataContract]
    public class LineDetailActionReasonRequest
    {
        [DataMember]
        public List<int> ExpenseDetailIds { get; set; }
        [DataMember]
        public string ReasonId { get; set; }
        [DataMember]
        public string Remark { get; set; }
    }
}
