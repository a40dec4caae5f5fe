/*
 * Serializable request setting oil-related flags for a component identified by PtrId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.PMSComponent
{
    [DataContract]
    public class SaveVesParticularExtraInfoRequest
    {
        [DataMember]
        public string PtrId { get; set; }
        /// <summary>
        /// This flag is the only plain bool; the other three are nullable and can be left unset,
        /// while this one defaults to false.
        /// </summary>
        [DataMember]
        public bool EquipmentUsesLubeOil { get; set; }
        [DataMember]
        public bool? EquipmentUsesSystemOil { get; set; }
        [DataMember]
        public bool? IsAvgBHPApplicable { get; set; }
        [DataMember]
        public bool? IsCLOFeedRateApplicable { get; set; }
    }
}
