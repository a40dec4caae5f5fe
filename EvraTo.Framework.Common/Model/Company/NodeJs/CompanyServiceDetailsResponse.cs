/*
 * Pairs a CmtId with its CmpId in a serializable response.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Company.NodeJs
{
    [DataContract]
    public class CompanyServiceDetailsResponse
    {
        [DataMember]
        public string CmtId { get; set; }
        [DataMember]
        public string CmpId { get; set; }
    }
}
