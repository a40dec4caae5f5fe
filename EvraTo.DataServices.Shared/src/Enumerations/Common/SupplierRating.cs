/*
 * Supplier rating states; the default value 0 is Blank, and NotRated is 1.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Common
{
    public enum SupplierRating
    {
        Blank,
        NotRated
    }
}
