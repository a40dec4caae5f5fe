/*
 * Data contract describing a checklist update for a set of crew ids, identified by subtype, source
 * and vessel ids, with three flags.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class UpdateChecklistItemDetail
    {
        [DataMember]
        public List<string> CrewIds { get; set; }
        [DataMember]
        public string SubTypeId { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        /// <summary>
        /// These three flags default to false when omitted, so an absent value reads as false.
        /// </summary>
        [DataMember]
        public bool IsVesselInShipMoney { get; set; }
        [DataMember]
        public bool IsOnlyAmountDetailsChanged { get; set; }
        [DataMember]
        public bool IsPaymentCardDeclined { get; set; }
    }
}
