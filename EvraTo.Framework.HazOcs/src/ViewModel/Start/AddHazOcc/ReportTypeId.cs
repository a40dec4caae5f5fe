namespace EvraTo.Framework.HazOcs.ViewModel.Start.AddHazOcc
{
    /// <summary>
    /// The report types the add screens give their new report.
    /// </summary>
    public enum ReportTypeId
    {
        SafeConditions
    }
}
