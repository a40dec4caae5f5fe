namespace EvraTo.Framework.Common.DataServices
{
    /// <summary>
    /// Gives the web-API clients of the data services.
    /// </summary>
    public partial interface IDataService
    {
    }
}
