/*
 * Lists the invoices for one aux code within one company.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class GetInvoiceListByAuxAndCoyRequest
    {
        [DataMember]
        public string AuxCode { get; set; }
        [DataMember]
        public string CoyId { get; set; }
    }
}
