/*
 * One row of account payable group data for a company, with its descriptions, its priority and
 * whether it is assigned to the company. SaveCompanyAccountPayableRequest sends a list of these.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer
{
    [DataContract]
    public class AccountPayableGroupDetails
    {
        [DataMember]
        public bool IsAssignedToCompany { get; set; }
        [DataMember]
        public string SubPayGroupId { get; set; }
        [DataMember]
        public string SubPayGroupDescription { get; set; }
        [DataMember]
        public string PayGroupDescription { get; set; }
        [DataMember]
        public int Priority { get; set; }
        [DataMember]
        public string ApplicableToDescription { get; set; }
        [DataMember]
        public string CompanyAccountPayableGroupMapId { get; set; }
    }
}
