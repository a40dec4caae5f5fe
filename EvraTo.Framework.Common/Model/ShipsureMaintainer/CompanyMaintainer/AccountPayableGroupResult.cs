/*
 * Outcome of an account payable group action: a boolean result plus an error message string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer
{
    [DataContract]
    public class AccountPayableGroupResult
    {
        [DataMember]
        public bool ActionResult { get; set; }
        [DataMember]
        public string ErrorMessage { get; set; }
    }
}
