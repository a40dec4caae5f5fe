/*
 * Audit system identifiers, 14 members numbered 0 to 13 in declaration order. Only KeyValue is
 * set, with no Name. Each member identifier is its KeyValue with the spaces removed, so the
 * KeyValue text, spaces included, is the exact string to compare.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{

    public enum AuditSystemType
    {
        /// <summary>
        /// No KeyValue here is longer than 16 characters, and six reach exactly 16, this one among
        /// them. Its spelling must be matched as written.
        /// </summary>
        [EnumValueData(KeyValue = "Crew Docuement M")]
        CrewDocuementM,
        [EnumValueData(KeyValue = "Crew Login Teste")]
        CrewLoginTeste,
        [EnumValueData(KeyValue = "Crew Matrix Refr")]
        CrewMatrixRefr,
        [EnumValueData(KeyValue = "Crew Matrix Ribb")]
        CrewMatrixRibb,
        [EnumValueData(KeyValue = "Crew Payroll")]
        CrewPayroll,
        [EnumValueData(KeyValue = "Crew Planning To")]
        CrewPlanningTo,
        [EnumValueData(KeyValue = "InvoiceApproval")]
        InvoiceApproval,
        [EnumValueData(KeyValue = "Invoicing")]
        Invoicing,
        [EnumValueData(KeyValue = "Manpower Number")]
        ManpowerNumber,
        [EnumValueData(KeyValue = "OCIMF")]
        OCIMF,
        [EnumValueData(KeyValue = "PerformanceAppra")]
        PerformanceAppra,
        [EnumValueData(KeyValue = "POSCS")]
        POSCS,
        [EnumValueData(KeyValue = "Report Pack")]
        ReportPack,
        /// <summary>
        /// Last member, integer value 13, with a KeyValue equal to the identifier.
        /// </summary>
        [EnumValueData(KeyValue = "VSB")]
        VSB
    }
}
