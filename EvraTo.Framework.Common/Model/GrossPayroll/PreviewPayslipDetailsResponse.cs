/*
 * Data contract for one row of a payslip preview. It identifies the crew member, rank, nationality
 * and vessel, and reports error or warning state with a remark.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.GrossPayroll
{
    [DataContract]
    public class PreviewPayslipDetailsResponse
    {
        [DataMember]
        public string PpcId { get; set; }
        [DataMember]
        public string CrwId { get; set; }
        [DataMember]
        public string CrwPcn { get; set; }
        [DataMember]
        public string CrwForeName { get; set; }
        [DataMember]
        public string CrwLastName { get; set; }
        [DataMember]
        public string RnkShortCode { get; set; }
        [DataMember]
        public string RnkDescription { get; set; }
        [DataMember]
        public string NatId { get; set; }
        [DataMember]
        public string NatDescription { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VesName { get; set; }
        /// <summary>
        /// CrewPrimaryEmail travels with the two nullable send flags. A null flag is distinct from
        /// false.
        /// </summary>
        [DataMember]
        public string CrewPrimaryEmail { get; set; }
        [DataMember]
        public bool? SendPayslipToVesselMaster { get; set; }
        [DataMember]
        public bool? SendPayslipToSeafarer { get; set; }
        /// <summary>
        /// IsError and IsWarning are independent bools, so a row may carry both, either or neither.
        /// Remark is a free string beside them.
        /// </summary>
        [DataMember]
        public bool IsError { get; set; }
        [DataMember]
        public bool IsWarning { get; set; }
        [DataMember]
        public string Remark { get; set; }
        /// <summary>
        /// SerialNumber is a non-nullable int, 0 when omitted.
        /// </summary>
        [DataMember]
        public int SerialNumber { get; set; }
    }
}
