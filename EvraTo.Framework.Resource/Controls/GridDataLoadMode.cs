namespace EvraTo.Framework.Resource.Controls
{
    /// <summary>
    /// How a grid loads its rows: at once, or in the background after it is shown.
    /// </summary>
    public enum GridDataLoadMode
    {
        Synchronous,
        Asynchronous
    }
}
