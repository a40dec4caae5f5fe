namespace EvraTo.Framework.Resource.Controls
{
    /// <summary>
    /// Side of a callout bubble its arrow points from.
    /// </summary>
    public enum CallOutArrowPosition
    {
        Top,
        Bottom,
        Left,
        Right
    }
}
