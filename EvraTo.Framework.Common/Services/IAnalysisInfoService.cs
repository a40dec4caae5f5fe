namespace EvraTo.Framework.Common.Services
{
    /// <summary>
    /// Gives inspection analysis figures.
    /// </summary>
    public interface IAnalysisInfoService
    {
    }
}
