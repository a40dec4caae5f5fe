/*
 * Carries the criteria for listing client set-ups as a data contract for DataContractSerializer.
 * IsActive is nullable, so an unset value stays distinct from false, while the other flags default
 * to false and PayCentreIds is null when the sender omits it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class ClientSetUpListFilter
    {
        [DataMember]
        public bool? IsActive { get; set; }
        [DataMember]
        public bool IncludeVessel { get; set; }
        [DataMember]
        public string SearchText { get; set; }
        [DataMember]
        public bool IsBankChargeAllowed { get; set; }
        [DataMember]
        public bool IsTimesheetApplicable { get; set; }
        [DataMember]
        public List<string> PayCentreIds { get; set; }
    }
}
