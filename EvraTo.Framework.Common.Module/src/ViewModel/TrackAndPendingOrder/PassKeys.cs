namespace EvraTo.Framework.Common.Module.ViewModel.TrackAndPendingOrder
{
    /// <summary>
    /// Keys of the navigation parameters the tracked and pending order views read; the names are
    /// the dictionary keys.
    /// </summary>
    public enum PassKeys
    {
        CoyId,
        VesselId,
        IsTrackedOrder,
        SelectedUserId
    }
}
