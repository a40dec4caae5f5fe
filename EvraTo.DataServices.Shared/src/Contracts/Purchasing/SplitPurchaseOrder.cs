/*
 * Carries the order line identifiers to move into a split order, together with notes for it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class  SplitPurchaseOrder
    {
        #region Public Properties

        [DataMember]
        public List<string> OrderLineIdentifiers { get; set; }

        [DataMember]
        public string OrderNotes { get; set; }

        #endregion
    }
}
