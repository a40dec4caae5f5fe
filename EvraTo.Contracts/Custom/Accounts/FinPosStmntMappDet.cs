/*
 * Pairs a group id and name with a statement id and name for financial position statement mapping.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class FinPosStmntMappDet
    {
        [DataMember]
        public string FgsId { get; set; }
        [DataMember]
        public string GrpName { get; set; }
        [DataMember]
        public string FsmId { get; set; }
        [DataMember]
        public string StmntName { get; set; }
    }
}
