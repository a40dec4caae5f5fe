/*
 * Audit event kinds. The implicit underlying values follow declaration order, 0 then 1, so
 * reordering the members changes them.
 */
namespace EvraTo.Framework.Common.DataServiceContracts.Custom.JobSafetyAnalysis
{
    public enum JSAAuditEventType
    {
        ResponsibilityAcknowledge,
        Version,
    }
}
