/*
 * Holds an accommodation category with its cabin and berth numbers and two ids.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Vessel
{
    [DataContract]
    public class VesselAccomodationAndCategory
    {
        [DataMember]
        public string VacId { get; set; }
        [DataMember]
        public string VamId { get; set; }
        [DataMember]
        public string AccomodationCategory { get; set; }
        /// <summary>
        /// Both counts are int?, so null stays distinct from 0.
        /// </summary>
        [DataMember]
        public int? NumberofCabins { get; set; }
        [DataMember]
        public int? NumberofBerths { get; set; }
    }
}
