/*
 * An entity type with no data, only a default constructor; ClientPortfolioViewModel wraps it.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class ClientPortfolio
    {
        public ClientPortfolio()
        {
        }
    }
}
