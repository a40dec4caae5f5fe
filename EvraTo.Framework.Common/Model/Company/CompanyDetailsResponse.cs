/*
 * Returns one company's CmpId, name and CoyId as a serializable contract.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Company
{
    [DataContract]
    public class CompanyDetailsResponse
    {
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string CoyId { get; set; }
    }
}
