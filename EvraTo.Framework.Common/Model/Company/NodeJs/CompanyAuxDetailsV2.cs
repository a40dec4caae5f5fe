/*
 * Holds a CoyId with its CmpId and company name as a serializable record.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Company.NodeJs
{
    [DataContract]
    public class CompanyAuxDetailsV2
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string CmpName { get; set; }
    }
}
