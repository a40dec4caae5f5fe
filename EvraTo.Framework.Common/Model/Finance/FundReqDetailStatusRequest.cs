/*
 * Request contract naming a fund request by its FnlId and an optional issue date.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class FundReqDetailStatusRequest
    {
        [DataMember]
        public DateTime? IssueDate { get; set; }
        [DataMember]
        public string FnlId { get; set; }
    }
}
