/*
 * Carries an accounting company id and DetailAccountRequest; DetailAccountRequest is a single
 * string rather than a typed list.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Accounts
{
    [DataContract]
    public class ValidateVesselVoucherDetailsRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string DetailAccountRequest { get; set; }
    }
}
