/*
 * One mapped row pairing a GcmId with a customer company's id, Coy id and description, and with a
 * company's id, name and accounting company id; all seven members are strings and any may be null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class CustGroupMappedResponse
    {
        [DataMember]
        public string GcmId { get; set; }
        [DataMember]
        public string CustCmpId { get; set; }
        [DataMember]
        public string CustCmpCoyId { get; set; }
        [DataMember]
        public string CustCmpDesc { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
    }
}
