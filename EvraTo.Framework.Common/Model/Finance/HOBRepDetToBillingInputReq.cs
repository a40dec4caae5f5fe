/*
 * List of Hvs ids plus a recalculate flag that stays false unless the sender sets it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class HOBRepDetToBillingInputReq
    {
        [DataMember]
        public List<string> Hvs_Ids { get; set; }
        [DataMember]
        public bool IsRecalculate { get; set; }
    }
}
