namespace EvraTo.Framework.Common.Services.Default
{
    /// <summary>
    /// Gives inspection analysis figures; its calls come with the data-service clients.
    /// </summary>
    public class AnalysisInfoService : IAnalysisInfoService
    {
    }
}
