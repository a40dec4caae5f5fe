/*
 * Filters departments with nine flags. Every flag is a plain bool, so an omitted flag arrives as
 * false and a caller cannot leave one unset. Nothing here enforces how the flags combine.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class DepartmentFilter
    {
        [DataMember]
        public bool IsUsedInMarine { get; set; }
        [DataMember]
        public bool IsValidAPInvoice { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public bool IsHotelMaintenance { get; set; }
        [DataMember]
        public bool ExcludeDeleted { get; set; }
        [DataMember]
        public bool IsValidForEntity { get; set; }
        [DataMember]
        public bool IsValidPO { get; set; }
        [DataMember]
        public bool IsValidSupern { get; set; }
        [DataMember]
        public bool IsVessel { get; set; }
    }
}
