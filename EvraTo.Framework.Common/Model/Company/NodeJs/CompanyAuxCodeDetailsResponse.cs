/*
 * Maps a CmpId and a CoyId to the company's auxiliary code in a serializable response.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Company.NodeJs
{
    [DataContract]
    public class CompanyAuxCodeDetailsResponse
    {
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string AuxiliaryCode { get; set; }
        [DataMember]
        public string CoyId { get; set; }
    }
}
