namespace EvraTo.DataServices.Shared.Enumerations.GrossPayroll
{
    /// <summary>
    /// Column of the timesheet import template.
    /// </summary>
    public enum TimesheetTemplateColumn
    {
        Crewid,
        Serviceid,
        StationArrivedDate,
        ActingDate,
    }
}
