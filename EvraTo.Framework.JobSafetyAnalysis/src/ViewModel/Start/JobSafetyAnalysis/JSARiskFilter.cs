namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis
{
    /// <summary>
    /// The risk filters the job safety analysis list offers.
    /// </summary>
    public enum JSARiskFilter
    {
        Red,
        Green,
        BeforeMigration,
        AfterMigration,
    }
}
