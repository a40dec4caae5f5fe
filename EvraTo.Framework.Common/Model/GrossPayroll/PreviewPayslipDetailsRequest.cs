/*
 * Request data contract for previewing the payslips of several payroll periods, with flags for
 * additional details and for off-signers.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;

namespace EvraTo.Framework.Common.Model.GrossPayroll
{
    [DataContract]
    public class PreviewPayslipDetailsRequest
    {
        [DataMember]
        public bool FetchAdditionalDetails { get; set; }
        [DataMember]
        public bool IsForOffsigners { get; set; }
        /// <summary>
        /// PayslipGenerationFlag is a non-nullable enum, so an omitted value becomes the enum's
        /// zero value.
        /// </summary>
        [DataMember]
        public PayslipGenerationStage PayslipGenerationFlag { get; set; }
        [DataMember]
        public List<PayrollPeriodRequest> PreviewPayslipRequest { get; set; }
    }
}
