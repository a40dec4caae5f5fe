/*
 * Column references used in gross payroll; ExtraColumnIdentifierColumn is 0, the default.
 */
namespace EvraTo.DataServices.Shared.Enumerations.GrossPayroll
{
    public enum Reference
    {
        ExtraColumnIdentifierColumn,
        PayscaleCodeColumn,
        PayscaleNameColumn,
        PayscaleTemplateColumn,
    }
}
