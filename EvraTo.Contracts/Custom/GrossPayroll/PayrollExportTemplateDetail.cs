/*
 * Carries only a nullable decimal TemplateVersion for a payroll export template.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PayrollExportTemplateDetail
    {
        [DataMember]
        public decimal? TemplateVersion { get; set; }
    }
}
