/*
 * Catalogue origins. Belvito/BELVITO and MarketPlace/Marketplace differ only by letter case, and
 * each is a separate value.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum CatalogSource
    {
        Belvito,
        MarketPlace,
        BELVITO,
        CertMate,
        Marketplace,
        Shipsure,
        Catalog,
        Internal,
        Marcus,
        VesselKeeper,
    }
}
