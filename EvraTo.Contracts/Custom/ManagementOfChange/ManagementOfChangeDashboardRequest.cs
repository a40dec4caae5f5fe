/*
 * Dashboard request carrying the selected UserMenuItem, a menu type, fleet and vessel Ids, and
 * flags for showing expired permits and open or approved escalations.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Contracts.Custom.ManagementOfChange
{
    [DataContract]
    public class ManagementOfChangeDashboardRequest
    {
        /// <summary>
        /// UserMenuItem comes from EvraTo.DataServices.Shared.Contracts.Common and must itself be
        /// serializable by the data contract serializer.
        /// </summary>
        [DataMember]
        public UserMenuItem Item { get; set; }
        [DataMember]
        public string MenuType { get; set; }
        [DataMember]
        public string FleetId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        /// <summary>
        /// The three display flags are plain bools and read false when a sender omits them.
        /// </summary>
        [DataMember]
        public bool IsShowExpiredPermit { get; set; }
        [DataMember]
        public bool IsShowOpenEscalation { get; set; }
        [DataMember]
        public bool IsShowApprovedEscalation { get; set; }
    }
}
