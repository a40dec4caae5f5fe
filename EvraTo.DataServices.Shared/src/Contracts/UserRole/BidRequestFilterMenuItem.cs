/*
 * One entry in a bid request filter menu: display text, identifier, count, a HasChildren flag and
 * its menu item type.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.UserRole
{
    [DataContract]
    public class BidRequestFilterMenuItem
    {
        [DataMember]
        public string DisplayText { get; set; }
        [DataMember]
        public bool HasChildren { get; set; }
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public int Count { get; set; }
        /// <summary>
        /// Fully qualified enum type; an omitted value reads as its zero member.
        /// </summary>
        [DataMember]
        public EvraTo.DataServices.Shared.Enumerations.Accounts.BidRequestFilterMenuItemType MenuItemType { get; set; }
    }
}
