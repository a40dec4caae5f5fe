/*
 * Groups seven serialized text values, one per auxiliary dimension, in a plain data contract with
 * no logic.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class AuxiliaryDescription
    {
        [DataMember]
        public string ClaimsAuxiliary { get; set; }

        [DataMember]
        public string SeasonalAuxiliary { get; set; }

        [DataMember]
        public string CrewRankAuxiliary { get; set; }

        [DataMember]
        public string NationalityAuxiliary { get; set; }

        [DataMember]
        public string VesselAuxiliary { get; set; }

        /// <summary>
        /// Only general auxiliaries 1 and 3 are carried, so there is no member here for a second
        /// general value.
        /// </summary>
        [DataMember]
        public string General1Auxiliary { get; set; }

        [DataMember]
        public string General3Auxiliary { get; set; }
    }
}
