/*
 * One accounting company in a tax certificate list, with a flag saying whether it is selected.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class GenerateTaxCertificateCoyListResponse
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public bool IsSelected { get; set; }
    }
}
