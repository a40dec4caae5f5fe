/*
 * One movement type with id, description, active flag, client movement id and a nullable PayRatio
 * that stays null rather than 0 when not supplied.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class MovementTypeDetail
    {
        [DataMember]
        public string MovementTypeId { get; set; }
        [DataMember]
        public string MovementTypeDescription { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public string ClientMovementId { get; set; }
        [DataMember]
        public decimal? PayRatio { get; set; }
    }
}
