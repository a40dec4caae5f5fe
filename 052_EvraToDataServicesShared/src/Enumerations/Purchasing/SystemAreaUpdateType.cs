namespace EvraTo.DataServices.Shared.Enumerations.Purchasing
{
    /// <summary>
    /// No key attributes; the enum numbers alone select which fields an update touches.
    /// </summary>
    public enum SystemAreaUpdateType
    {
        UpdateType = 0,
        UpdateCategory = 1,
        UpdateTypeAndCategory = 2,
    }
}
