/*
 * Requests history for one vessel over InLastDays, an int that is 0 when omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselHDM
{
    [DataContract]
    public class RescheduleHMMWOHistoryRequest
    {
        [DataMember]
        public int InLastDays { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
