namespace EvraTo.Framework.Common
{
    /// <summary>
    /// The standard actions a button can show; each has an icon geometry named "&lt;Option&gt;Geometry".
    /// </summary>
    public enum ButtonOptions
    {
        Information,
        Edit,
        LinkTo,
        Add,
        Delete,
        SaveAs
    }
}
