/*
 * Serializable component entry with id, name and a LinkedPMSComponentId string that stays null
 * when no link is set.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.HDM
{
    [DataContract]
    public class HotelDefectComponentDetailResponse
    {
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string LinkedPMSComponentId { get; set; }
    }
}
