/*
 * Gives sort directions. ASC is value 2, a separate member from Ascending at 0.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Common
{
    public enum SortDirection
    {
        Ascending,
        Descending,
        ASC = 2,
    }
}
