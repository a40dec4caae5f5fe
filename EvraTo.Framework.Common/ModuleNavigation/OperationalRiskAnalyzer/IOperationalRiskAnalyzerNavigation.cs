namespace EvraTo.Framework.Common.ModuleNavigation.OperationalRiskAnalyzer
{
    /// <summary>
    /// Opens the views of the OperationalRiskAnalyzer area.
    /// </summary>
    public partial interface IOperationalRiskAnalyzerNavigation
    {
    }
}
