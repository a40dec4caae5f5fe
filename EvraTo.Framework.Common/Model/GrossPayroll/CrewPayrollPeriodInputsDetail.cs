/*
 * Data contract exposing only a nullable cancelled flag for a crew payroll period input.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.GrossPayroll
{
    [DataContract]
    public class CrewPayrollPeriodInputsDetail
    {
        [DataMember]
        public bool? IsCancelled { get; set; }
    }
}
