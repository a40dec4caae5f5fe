/*
 * Six states declared without explicit values, so Complete is 0 and the default, and NeedsRefresh
 * is 5; reordering the members changes these numbers.
 */
namespace EvraTo.Framework.Common.Model.Purchasing
{
    public enum DataState
    {
        Complete,
        InProgress,
        Loaded,
        Loading,
        Error,
        NeedsRefresh,
    }
}
