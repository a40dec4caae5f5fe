/*
 * Request contract with the same four members as LinkedDefectCorrectiveActionRequest: link table,
 * id list, vessel and association type.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.DrillCampaignMaintainer
{
    [DataContract]
    public class LinkedDrillCampaignRequest
    {
        /// <summary>
        /// A null list and an empty list serialize differently.
        /// </summary>
        [DataMember]
        public List<string> LinkedPkIds { get; set; }
        [DataMember]
        public string LinkedTable { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VlkIdAssociationType { get; set; }
    }
}
