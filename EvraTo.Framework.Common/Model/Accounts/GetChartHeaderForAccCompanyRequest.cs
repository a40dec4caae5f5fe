/*
 * Carries one accounting company id string as a serializable request.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Accounts
{
    [DataContract]
    public class GetChartHeaderForAccCompanyRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
    }
}
