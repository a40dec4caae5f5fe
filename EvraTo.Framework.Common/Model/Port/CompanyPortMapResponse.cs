/*
 * One result row of company data for a port, all held as strings; its YrdId and CpoId use the same
 * key names as the yard and berth contracts in this namespace.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Port
{
    [DataContract]
    public class CompanyPortMapResponse
    {
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string CmpName { get; set; }
        [DataMember]
        public string CmpWww { get; set; }
        [DataMember]
        public string CpoId { get; set; }
        [DataMember]
        public string YrdId { get; set; }
        [DataMember]
        public string PortId { get; set; }
    }
}
