/*
 * Request data contract identifying a statement group by id and description within an accounting
 * company, for one customer. All four values are strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Input
{
    [DataContract]
    public class StatementGroupRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string StatementGroupId { get; set; }
        [DataMember]
        public string CustomerId { get; set; }
        [DataMember]
        public string StatementGroupDescription { get; set; }
    }
}
