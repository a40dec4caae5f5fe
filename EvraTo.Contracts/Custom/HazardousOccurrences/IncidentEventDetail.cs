/*
 * Event details for one record: ship operation, and pollution on deck and at sea with litres of
 * oil and details. It also holds damage and third-party texts, the immediate action taken, four
 * yes/no flags and a list of hierarchy explorer mappings.
 */
using System.Collections.Generic;
using EvraTo.Contracts.Custom.Common;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class IncidentEventDetail
    {
        [DataMember]
        public string ImrId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string IdiId { get; set; }
        [DataMember]
        public string ShipOperationId { get; set; }
        [DataMember]
        public string PollutionDeckId { get; set; }
        /// <summary>
        /// float?, so an unknown oil quantity stays null rather than 0; a float holds about seven
        /// significant digits.
        /// </summary>
        [DataMember]
        public float? OilLtrsDeck { get; set; }
        [DataMember]
        public string DeckDetails { get; set; }
        [DataMember]
        public string PollutionSeaId { get; set; }
        [DataMember]
        public float? OilLtrsSea { get; set; }
        [DataMember]
        public string SeaDetails { get; set; }
        [DataMember]
        public string DamageToThirdPartyDesc { get; set; }
        [DataMember]
        public string ImmediateActionTaken { get; set; }
        [DataMember]
        public string DamageDescription { get; set; }
        /// <summary>
        /// These four flags are plain bools, so an omitted flag reads as false.
        /// </summary>
        [DataMember]
        public bool DamageToVesselOrEquip { get; set; }
        [DataMember]
        public bool IsDrugOrAlcoholFactor { get; set; }
        [DataMember]
        public bool IsProtestNoteIssued { get; set; }
        [DataMember]
        public bool DamageToThirdParty { get; set; }
        /// <summary>
        /// Has no initializer, so the list is null unless it is assigned or deserialized.
        /// </summary>
        [DataMember]
        public List<HierarchyExplorerMappingDetail> HierarchyExplorerMapping { get; set; }
    }
}
