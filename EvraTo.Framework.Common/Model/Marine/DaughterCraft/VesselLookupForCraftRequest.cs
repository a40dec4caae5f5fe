/*
 * Search filter for looking up vessels by name, accounting company id and assignment type id.
 * IsQuickSearch is false unless set.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.DaughterCraft
{
    [DataContract]
    public class VesselLookupForCraftRequest
    {
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string AssignmentTypeId { get; set; }
        [DataMember]
        public bool IsQuickSearch { get; set; }
    }
}
