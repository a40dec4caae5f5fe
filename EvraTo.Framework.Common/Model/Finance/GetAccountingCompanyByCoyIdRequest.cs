/*
 * Looks up an accounting company by id, with a flag marking calls from AP.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class GetAccountingCompanyByCoyIdRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public bool IsCalledFromAP { get; set; }
    }
}
