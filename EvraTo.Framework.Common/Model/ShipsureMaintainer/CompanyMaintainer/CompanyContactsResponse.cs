/*
 * Pairs a company id with one e-mail address; a company with several addresses needs several
 * instances.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer
{
    [DataContract]
    public class CompanyContactsResponse
    {
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string Email { get; set; }
    }
}
