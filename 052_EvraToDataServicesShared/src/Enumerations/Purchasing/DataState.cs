namespace EvraTo.DataServices.Shared.Enumerations.Purchasing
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
