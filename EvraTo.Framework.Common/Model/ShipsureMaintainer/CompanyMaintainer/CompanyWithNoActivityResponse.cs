/*
 * Describes one company with its id, name and e-mail plus several other string ids. CmtIds is a
 * single string here, unlike the CmtIds list in RelatedCompanySearchRequest.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer
{
    [DataContract]
    public class CompanyWithNoActivityResponse
    {
        [DataMember]
        public string CmpEmail { get; set; }
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string CmpName { get; set; }
        [DataMember]
        public string CmtIds { get; set; }
        [DataMember]
        public string CntDesc { get; set; }
        [DataMember]
        public string CntId { get; set; }
        [DataMember]
        public string PsuppCmsId { get; set; }
    }
}
