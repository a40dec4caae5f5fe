/*
 * Names a WrkId and an optional SelectedDate; RemoveDrillHoursResponse describes the drill entries
 * returned for such a request.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.WorkAndRestHours
{
    [DataContract]
    public class RemoveDrillHoursRequest
    {
        [DataMember]
        public string WrkId { get; set; }
        [DataMember]
        public DateTime? SelectedDate { get; set; }
    }
}
