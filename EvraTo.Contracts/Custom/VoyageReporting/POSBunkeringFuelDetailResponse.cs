/*
 * Response contract for one tank in a bunkering record: its ids, name, type and capacity, initial,
 * bunkered and final quantities, and an IsDeleted flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class POSBunkeringFuelDetailResponse
    {
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string PbtId { get; set; }
        [DataMember]
        public string PbnId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string TankId { get; set; }
        [DataMember]
        public string TankType { get; set; }
        /// <summary>
        /// The quantities are decimal?, so null stays distinct from zero. The class does not
        /// compute FinalQuantity from the other two values.
        /// </summary>
        [DataMember]
        public decimal? InitialQuantity { get; set; }
        [DataMember]
        public decimal? BunkeredQuantity { get; set; }
        [DataMember]
        public decimal? FinalQuantity { get; set; }
        [DataMember]
        public string TankName { get; set; }
        [DataMember]
        public decimal? TankCapacity { get; set; }
    }
}
