namespace EvraTo.Framework.Common.DataServices
{
    /// <summary>
    /// Gives the web-API clients of the data services (the clients are added with the data-service work).
    /// </summary>
    public partial interface IDataService
    {
    }
}
