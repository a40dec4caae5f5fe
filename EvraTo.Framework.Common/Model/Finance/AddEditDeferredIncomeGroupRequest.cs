/*
 * Serializable add-or-edit request that ties a company id, a DigId and a DgcId to one account
 * code, all held as strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class AddEditDeferredIncomeGroupRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string DigId { get; set; }
        [DataMember]
        public string DgcId { get; set; }
        [DataMember]
        public string AccountCode { get; set; }
    }
}
