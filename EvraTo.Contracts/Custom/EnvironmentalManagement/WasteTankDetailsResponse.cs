/*
 * One tank row in a waste tank detail result, tied to a source by SourceId and SourceType. Each
 * tank field (type id, type, id, name, capacity) has a To-prefixed counterpart, so one row names
 * two tanks. It also carries previous and current ROB plus initial, discharge and final
 * quantities, all as nullable decimals.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class WasteTankDetailsResponse
    {
        [DataMember]
        public string EidId { get; set; }
        [DataMember]
        public string TankId { get; set; }
        [DataMember]
        public string TankName { get; set; }
        [DataMember]
        public string EnhId { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string SourceType { get; set; }
        [DataMember]
        public string TankTypeId { get; set; }
        /// <summary>
        /// The To-prefixed members mirror the tank members above them and are set independently of
        /// them.
        /// </summary>
        [DataMember]
        public string ToTankTypeId { get; set; }
        [DataMember]
        public string TankType { get; set; }
        [DataMember]
        public string ToTankType { get; set; }
        [DataMember]
        public string ToTankId { get; set; }
        [DataMember]
        public string ToTankName { get; set; }
        [DataMember]
        public decimal? PreviousROB { get; set; }
        [DataMember]
        public decimal? CurrentROB { get; set; }
        /// <summary>
        /// Initial, discharge and final quantities are independent nullable values, and none of
        /// them is computed from the others in this type.
        /// </summary>
        [DataMember]
        public decimal? InitialQty { get; set; }
        [DataMember]
        public decimal? DischargeQty { get; set; }
        [DataMember]
        public decimal? FinalQty { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public decimal? TankCapacity { get; set; }
        [DataMember]
        public decimal? ToTankCapacity { get; set; }
        /// <summary>
        /// Nullable, unlike IsDeleted, so it can report true, false or no value at all.
        /// </summary>
        [DataMember]
        public bool? VtaDeleted { get; set; }
        [DataMember]
        public string EalIdMethodType { get; set; }
        [DataMember]
        public bool IsCleanedTank { get; set; }
    }
}
