/*
 * Wraps a single description string as a data contract nested inside CompanyPaymentDetail.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Accounts
{
    [DataContract]
    public class PurchattributeLookupEntityDetails
    {
        [DataMember]
        public string PatDescription { get; set; }
    }
}
