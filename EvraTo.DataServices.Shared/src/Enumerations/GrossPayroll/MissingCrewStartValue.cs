namespace EvraTo.DataServices.Shared.Enumerations.GrossPayroll
{
    /// <summary>
    /// First data row of the missing crew sheet of the timesheet import template.
    /// </summary>
    public enum MissingCrewStartValue
    {
        StartValue,
    }
}
