/*
 * Describes one payroll menu item: its UserMenuItemType, identifier, description and search text,
 * plus the HasChildren and FetchDirectCrewClients flags, both false unless set.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PayrollMenuHierarchyItem
    {
        [DataMember]
        public UserMenuItemType MenuItemType { get; set; }
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string SearchText { get; set; }
        [DataMember]
        public bool HasChildren { get; set; }
        [DataMember]
        public bool FetchDirectCrewClients { get; set; }
    }
}
