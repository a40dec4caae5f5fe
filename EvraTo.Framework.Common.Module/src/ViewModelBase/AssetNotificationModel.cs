namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Names the record a notification speaks of, e.g. "Interview saved sucessfully."
    /// </summary>
    public class AssetNotificationModel
    {
        public string AssetName { get; set; }
    }
}
