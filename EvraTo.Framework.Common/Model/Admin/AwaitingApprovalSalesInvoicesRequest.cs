/*
 * Carries a CoyId and a user identifier as two serializable strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Admin
{
    [DataContract]
    public class AwaitingApprovalSalesInvoicesRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string UserIdentifier { get; set; }
    }
}
