/*
 * Serializable list entry for one account id and its auxiliary settings: Aux7 plus the department,
 * employee, expense, group company, project and vessel auxiliaries, each held as a string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class AccountingCompanyAuxListResponse
    {
        [DataMember]
        public string AccId { get; set; }
        [DataMember]
        public string Aux7 { get; set; }
        [DataMember]
        public string DeptAux { get; set; }
        [DataMember]
        public string EmpAux { get; set; }
        [DataMember]
        public string ExpenseAux { get; set; }
        [DataMember]
        public string GroupCompanyAux { get; set; }
        [DataMember]
        public string ProjectAux { get; set; }
        [DataMember]
        public string VesselAux { get; set; }
    }
}
