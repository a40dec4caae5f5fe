/*
 * Groups invoice comparator summary items into one list, tagged with a menu item type and carrying
 * an aged limit as an int. The list is null unless it is set or sent.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class InvoiceComparatorSummary
    {
        [DataMember]
        public UserMenuItemType ComparatorSummaryListType { get; set; }

        [DataMember]
        public List<InvoiceComparatorSummaryItem> ComparatorSummaryList { get; set; }

        [DataMember]
        public int ComparatorAgedLimit { get; set; }
    }
}
