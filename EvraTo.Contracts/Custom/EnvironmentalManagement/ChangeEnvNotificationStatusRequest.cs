/*
 * Asks to move one environmental notification record to a new EnvironmentalStatus, naming its kind
 * by DischargeTypeMaster and carrying a remark for reopening.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class ChangeEnvNotificationStatusRequest
    {
        [DataMember]
        public DischargeTypeMaster NotificationType { get; set; }
        [DataMember]
        public string RecordId { get; set; }
        [DataMember]
        public EnvironmentalStatus Status { get; set; }
        [DataMember]
        public string ReopenRemark { get; set; }
    }
}
