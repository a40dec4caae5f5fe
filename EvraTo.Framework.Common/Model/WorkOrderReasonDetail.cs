/*
 * Serializable reason entry with an id and a description, plus a nullable flag on overriding
 * reschedule rules that stays null when unset.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model
{
    [DataContract]
    public class WorkOrderReasonDetail
    {
        [DataMember]
        public bool? OverwriteRescheduleRules { get; set; }
        [DataMember]
        public string PwrDescription { get; set; }
        [DataMember]
        public string PwrId { get; set; }
    }
}
