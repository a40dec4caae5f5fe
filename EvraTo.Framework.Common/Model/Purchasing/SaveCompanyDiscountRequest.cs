/*
 * Wraps a list of CompanyEarlyPaymentDiscountDetail entries under the member name Request, plus a
 * RefetchAfterSave flag that defaults to false.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.Purchasing;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class SaveCompanyDiscountRequest
    {
        [DataMember]
        public List<CompanyEarlyPaymentDiscountDetail> Request { get; set; }
        [DataMember]
        public bool RefetchAfterSave { get; set; }
    }
}
