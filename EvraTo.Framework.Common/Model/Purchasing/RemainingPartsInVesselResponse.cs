/*
 * Describes one part row with company, part, maker-reference and vessel identifiers and names,
 * stock counts and two marketplace-related flags, all exposed as data members.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class RemainingPartsInVesselResponse
    {
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public string DrawingPosition { get; set; }
        /// <summary>
        /// This flag is nullable, so an absent value stays distinct from false. ShowMarketPlaceIcon
        /// is a separate member and is not derived from it here.
        /// </summary>
        [DataMember]
        public bool? IsMarketPlacePart { get; set; }
        [DataMember]
        public string MakerReferenceNumber { get; set; }
        /// <summary>
        /// OprMin, PendingSparesCount, RemainingOnBoard and TechMin are plain ints, so when unset
        /// they serialize as 0, unlike the nullable flags.
        /// </summary>
        [DataMember]
        public int OprMin { get; set; }
        [DataMember]
        public string PartId { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public int PendingSparesCount { get; set; }
        [DataMember]
        public int RemainingOnBoard { get; set; }
        [DataMember]
        public bool? ShowMarketPlaceIcon { get; set; }
        [DataMember]
        public int TechMin { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VesselOwnerId { get; set; }
        [DataMember]
        public string VesselPartId { get; set; }
    }
}
