/*
 * A serializable set of search filters for expense headers. The list and nullable members can be
 * left null, while AwaitingApprovalsOnly is a plain bool that arrives as false when omitted.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts
{
    [DataContract]
    public class HeaderItemSearchParameters
    {
        /// <summary>
        /// Header ids are ints here, while the other id filters, such as CoyId and CrewId, are
        /// strings.
        /// </summary>
        [DataMember]
        public List<int> ExpenseHeaderIds { get; set; }
        [DataMember]
        public int? StatusId { get; set; }
        [DataMember]
        public int? ActivityId { get; set; }
        [DataMember]
        public List<string> ApproverCoyIds { get; set; }
        [DataMember]
        public bool AwaitingApprovalsOnly { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public int? CrewExpenseId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string CategoryId { get; set; }
        [DataMember]
        public string CrewPoolId { get; set; }
    }
}
