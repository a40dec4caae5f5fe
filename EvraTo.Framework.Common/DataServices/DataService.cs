namespace EvraTo.Framework.Common.DataServices
{
    /// <summary>
    /// The default <see cref="IDataService"/>: holds the web-API clients.
    /// </summary>
    public partial class DataService : IDataService
    {
    }
}
