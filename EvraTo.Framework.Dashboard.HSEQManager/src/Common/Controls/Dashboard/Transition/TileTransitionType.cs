namespace EvraTo.Framework.Dashboard.HSEQManager.Common.Controls.Dashboard.Transition
{
    /// <summary>
    /// The values are set explicitly to 0 and 1, so default(TileTransitionType) is Maximize.
    /// </summary>
    public enum TileTransitionType
    {
        Maximize = 0, //Maximize tile
        Minimize = 1  //Minimize tile
    }
}
