/*
 * Returns one MOC dashboard detail row: its modId, the vessel id and name, and a status id, all
 * serialized under their camelCase names.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.MOC
{
    [DataContract]
    public class DashboardMocDetailStatisticResponse
    {
        [DataMember]
        public string modId { get; set; }
        [DataMember]
        public string vesId { get; set; }
        [DataMember]
        public string vesselName { get; set; }
        [DataMember]
        public string statusId { get; set; }
    }
}
