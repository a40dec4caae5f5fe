/*
 * Contract of nullable condition flags about port and sea-passage events. Examples are an EOSP not
 * yet completed, and an anchorage, canal, river or shore power event left incomplete. It also
 * carries an optional ActivityDate.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class PortEventConditionResponse
    {
        /// <summary>
        /// Each flag is bool?, which cannot be used directly in an if. Test it with == true or
        /// GetValueOrDefault().
        /// </summary>
        [DataMember]
        public bool? FutureActivityAlreadyStarted { get; set; }
        [DataMember]
        public bool? SeaPassageEospNotCompleted { get; set; }
        [DataMember]
        public bool? IsEospRequired { get; set; }
        [DataMember]
        public bool? PortActivityWithoutFaop { get; set; }
        [DataMember]
        public bool? CreatePortActivity { get; set; }
        [DataMember]
        public DateTime? ActivityDate { get; set; }
        [DataMember]
        public bool? IncompleteAnchorageEvent { get; set; }
        [DataMember]
        public bool? IncompleteRiverOnPassageEvent { get; set; }
        [DataMember]
        public bool? IncompleteCanalTransitEvent { get; set; }
        [DataMember]
        public bool? IsIncompletePortNoon { get; set; }
        [DataMember]
        public bool? IncompleteShorePowerEvent { get; set; }
    }
}
