namespace EvraTo.Framework.Common.Services
{
    /// <summary>
    /// Gives inspection analysis figures.
    /// </summary>
    public partial interface IAnalysisInfoService
    {
    }
}
