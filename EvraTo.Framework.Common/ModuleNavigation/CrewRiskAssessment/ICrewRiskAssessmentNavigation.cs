namespace EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment
{
    /// <summary>
    /// Opens the views of the CrewRiskAssessment area.
    /// </summary>
    public partial interface ICrewRiskAssessmentNavigation
    {
    }
}
