namespace EvraTo.Framework.Common.Model.ReportMaintainer
{
    /// <summary>
    /// Where a report file is picked from: the old or the new report folder of the site, or the user's computer.
    /// </summary>
    public enum ReportLocationFolderType
    {
        OldShipsure,
        NewShipsure,
        MyComputer
    }
}
