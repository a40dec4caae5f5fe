/*
 * Requests bank details for an accounting company and an invoice payment type, with account code
 * and description search filters.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.Common.Model.Common
{
    [DataContract]
    public class GetBankDetailByCoyIdAndPayTypeRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        /// <summary>
        /// A non-nullable enum; an unset value is the enum's default member.
        /// </summary>
        [DataMember]
        public InvoicePaymentTypeEnum PaymentType { get; set; }
        [DataMember]
        public string SearchAccountCode { get; set; }
        [DataMember]
        public string SearchAccountDescription { get; set; }
    }
}
