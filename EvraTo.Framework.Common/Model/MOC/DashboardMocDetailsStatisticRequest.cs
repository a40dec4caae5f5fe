/*
 * Requests MOC dashboard detail rows filtered by a list of status ids and a vessel id, plus
 * identifier, menuType and showRatingIds. All three of these are single strings, not lists.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.MOC
{
    [DataContract]
    public class DashboardMocDetailsStatisticRequest
    {
        [DataMember]
        public List<string> statusIds { get; set; }
        [DataMember]
        public string identifier { get; set; }
        [DataMember]
        public string menuType { get; set; }
        [DataMember]
        public string showRatingIds { get; set; }
        [DataMember]
        public string vesselId { get; set; }
    }
}
