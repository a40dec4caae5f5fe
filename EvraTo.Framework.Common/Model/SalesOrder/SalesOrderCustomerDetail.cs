/*
 * Data contract with the four customer reference fields that also appear, under the same names, in
 * the copy and quote requests.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.SalesOrder
{
    [DataContract]
    public class SalesOrderCustomerDetail
    {
        [DataMember]
        public string CustReference { get; set; }
        [DataMember]
        public string CustCmpId { get; set; }
        [DataMember]
        public string CustCoyId { get; set; }
        [DataMember]
        public string CustOrderNumber { get; set; }
    }
}
