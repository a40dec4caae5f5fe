/*
 * Success flag with a validation error text; IsSuccess defaults to false when omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class HOBInvoiceGroupPeriodDescResponse
    {
        [DataMember]
        public bool IsSuccess { get; set; }
        [DataMember]
        public string ValidationError { get; set; }
    }
}
