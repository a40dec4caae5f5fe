/*
 * Carries a search text and a view id as two serializable strings, each null when not sent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Accounts
{
    [DataContract]
    public class GetBudgetCrewTrainingCostItemsRequest
    {
        [DataMember]
        public string SearchText { get; set; }
        [DataMember]
        public string ViewId { get; set; }
    }
}
