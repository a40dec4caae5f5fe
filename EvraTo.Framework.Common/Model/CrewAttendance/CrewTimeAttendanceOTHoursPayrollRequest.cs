/*
 * One crew line for the overtime payroll sync: an ASTS_ID, a status id, two payroll ids and a
 * decimal value.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewAttendance
{
    [DataContract]
    public class CrewTimeAttendanceOTHoursPayrollRequest
    {
        /// <summary>
        /// The underscored property names become the wire member names, so renaming them changes
        /// the contract.
        /// </summary>
        [DataMember]
        public string ASTS_ID { get; set; }
        [DataMember]
        public string PAL_ID_Status { get; set; }
        [DataMember]
        public string PPC_ID { get; set; }
        [DataMember]
        public string PPI_ID { get; set; }
        [DataMember]
        public decimal PPI_Value { get; set; }
    }
}
