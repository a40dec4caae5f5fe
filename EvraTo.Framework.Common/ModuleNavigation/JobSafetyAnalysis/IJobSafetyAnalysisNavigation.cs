namespace EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis
{
    /// <summary>
    /// Opens the views of the JobSafetyAnalysis area.
    /// </summary>
    public partial interface IJobSafetyAnalysisNavigation
    {
    }
}
