namespace EvraTo.DataServices.Shared.Enumerations.GrossPayroll
{
    /// <summary>
    /// Column of the missing crew sheet of the timesheet import template.
    /// </summary>
    public enum MissingCrewColumn
    {
        CrwName,
        CrwCode,
        CrwRank,
        CrwWagerate,
    }
}
