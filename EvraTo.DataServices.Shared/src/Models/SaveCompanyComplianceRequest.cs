/*
 * Batches CompanyComplianceDetail items for saving, with a RefetchAfterSave flag that is false
 * when omitted.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Models
{
    [DataContract]
    public class SaveCompanyComplianceRequest
    {
        [DataMember]
        public List<CompanyComplianceDetail> Items { get; set; }
        [DataMember]
        public bool RefetchAfterSave { get; set; }
    }
}
