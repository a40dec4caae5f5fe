/*
 * Serializable request tying one TaskId to a list of DwoIds. Its RefetchAfterSave flag reads false
 * when omitted.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DefectManager
{
    [DataContract]
    public class MapTaskWorkOrderRequest
    {
        [DataMember]
        public string TaskId { get; set; }
        [DataMember]
        public List<string> DwoIds { get; set; }
        [DataMember]
        public bool RefetchAfterSave { get; set; }
    }
}
