/*
 * Response for one CoyId with two flags: the company-level one is nullable, and the other is a
 * plain bool that defaults to false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Accounts
{
    [DataContract]
    public class AccCompanyApplicableRateRes
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public bool? IsAccCompanyRateApplicable { get; set; }
        [DataMember]
        public bool IsAccRateApplicable { get; set; }
    }
}
